using NationalInstruments.DynamicProperties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Mutation;
using NationalInstruments.SourceModel.Persistence;

namespace NationalInstruments.UsrpHost.SystemDesign.plugin
{
    /// <summary>
    /// This mutation is applied to 4.5-and-earlier projects that used the old UsrpHost namespace.
    /// It renames UsrpHost namespaces to a new name and also mutates some elements.
    /// </summary>
    internal class UsrpHostObsoleteSystemDesignerNamespaceMutation : ForwardMutation
    {
        // Supported NI-USRP model names that are parsed from the SystemModel:Source element
        private static readonly Dictionary<string, string> ModelMap = new Dictionary<string, string>
        {
            {"USRP-2900", "NIUSRP2900"},
            {"USRP-2901", "NIUSRP2901"},
            {"USRP-2920", "NIUSRP2920"},
            {"USRP-2921", "NIUSRP2921"},
            {"USRP-2922", "NIUSRP2922"},
            {"USRP-2930", "NIUSRP2930"},
            {"USRP-2932", "NIUSRP2932"}
        };

        private static readonly Version Comms2Version = VersionExtensions.Parse("4.5.0f0");
        /// <summary>
        /// Version reported in addedNamespaces for each renamed namespace; the same string as the
        /// schema's CurrentVersion.
        /// </summary>
        private static readonly Version PostComms2Version = VersionExtensions.Parse("18.0.0d0");
        private static readonly DateTime Date = new DateTime(2018, 1, 19);

        /// <summary>
        /// Contains a mapping of the old namespace names to the new ones
        /// </summary>
        public static Dictionary<string, string> UsrpHostNamespaceRenames
        {
            get;
        } = new Dictionary<string, string>()
        {
            {"http://www.ni.com/SystemDesigner/UsrpHost/SystemModel", "http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel"}
        };

        /// <inheritdoc />
        public UsrpHostObsoleteSystemDesignerNamespaceMutation() : base(Comms2Version.ToString(), Date)
        {
        }

        /// <inheritdoc />
        public override bool MutateForward(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces)
        {
            bool mutated = false;
            // Stays null unless a ParsableNamespace is renamed, so true can come back with a null
            // dictionary when only USRP models changed; callers must allow for that.
            addedNamespaces = null;

            // Only run on project-related files
            if(!MutationHelpers.IsProjectFile(rootElement))
            {
                return false;
            }

            // |= rather than || so the model pass still runs after the namespace pass reports a
            // change.
            mutated |= UpdateParseableNamespace(ref rootElement, UsrpHostNamespaceRenames, PostComms2Version, ref addedNamespaces);
            mutated |= MutateUSRPModels(ref rootElement);

            return mutated;
        }

        /// <summary>
        /// Updates the ParsableNamespaces to new values.
        /// </summary>
        /// <param name="root">The root element to mutate</param>
        /// <param name="usrpHostNamespaceRenames">Dictionary containing names to update from and to</param>
        /// <param name="version">The version of the update namespaces</param>
        private static bool UpdateParseableNamespace(ref XElement root, IDictionary<string, string> usrpHostNamespaceRenames, Version version, ref IDictionary<string, Version> addedNamespaces)
        {
            bool mutated = false;
            foreach (var ns in usrpHostNamespaceRenames)
            {
                // Matches the whole Name value, so a namespace that only starts with the old URI
                // is left alone.
                foreach (var e in root.Descendants(XName.Get(@"ParsableNamespace", "http://www.ni.com/PlatformFramework")))
                {
                    var nameAttribute = e.Attribute("Name");
                    if (nameAttribute != null && nameAttribute.Value == ns.Key)
                    {
                        nameAttribute.Value = ns.Value;
                        // Created only on the first rename, which keeps the null result for files
                        // with nothing to rename.
                        if (addedNamespaces == null)
                        {
                            addedNamespaces = new Dictionary<string, Version>();
                        }
                        addedNamespaces.Add(ns.Value, version);
                        mutated = true;
                    }
                }
            }
            return mutated;
        }

        /// <summary>
        /// Resets names of the USRP Processes where were named 'USRP-XXXX'.
        /// This is not a valid NameScopeIdentifier.
        /// </summary>
        /// <param name="rootElement">The root-level element to mutate</param>
        /// <returns>True if a mutation was made</returns>
        private static bool MutateUSRPModels(ref XElement rootElement)
        {
            bool FileWasMutated = false;
            var oldSchemaLayer = @"{http://www.ni.com/SystemDesigner/UsrpHost/SystemModel}";
            var newSchemaLayer = @"{http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel}";

            var instanceName = XName.Get(@"Instance", "http://www.ni.com/SystemDesigner/SystemModelCore");

            foreach (var spec in ModelMap)
            {
                // mutates empty processes
                string oldString = oldSchemaLayer + spec.Key + "]" + spec.Key;
                string newString = newSchemaLayer + spec.Value + "]" + spec.Value;
                FileWasMutated |= MutateProcessNameChangeUtilities.MutateProcessName(
                    rootElement, oldString, newString, true);

                // mutates instances
                oldString = oldSchemaLayer + spec.Key;
                // Runs after the process pass for the same model. Done first, it would turn an
                // Instance Source of "{old layer}USRP-2920]USRP-2920" into "{new
                // layer}NIUSRP2920]USRP-2920", which the process pass no longer matches.
                newString = newSchemaLayer + spec.Value;
                FileWasMutated |= MutateElement(ref rootElement, instanceName, "Source", oldString, newString);
            }
            return FileWasMutated;
        }

        /// <summary>
        /// Finds the specified element and string inside the root. If the attribute value matches the old string, it is replaced by the new one.
        /// </summary>
        private static bool MutateElement(ref XElement root, XName elementName, XName attributeName, string oldString, string newString)
        {
            bool elementMutated = false;
            // Only the named attribute of elements with the given name is read; elements lacking
            // the attribute are skipped.
            var properties = root.Descendants(elementName)
                .Select(e => new { Element = e, Attr = e.Attribute(attributeName) })
                .Where(t => t.Attr != null);

            foreach (var element in properties)
            {
                var attribute = element.Attr;
                var originalValue = attribute.Value;
                // String.Replace changes every occurrence and returns an equal string when there
                // is none, so the comparison below tells whether anything matched.
                var newValue = originalValue.Replace(oldString, newString);
                if (originalValue != newValue)
                {
                    // Written only on change, so the return value means the file really changed.
                    attribute.SetValue(newValue);
                    elementMutated = true;
                }
            }

            return elementMutated;
        }
    }
}
