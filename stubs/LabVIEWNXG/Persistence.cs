// Stand-in for LabVIEW NXG's persistence: namespace schemas, NI version strings and the forward mutations that
// migrate files. LabVIEW NXG is the host and is not rebuilt; this keeps only what the USRP Host plug-in and the host's part call.
// Rule of this stand-in: a project file is one whose root element is Project in the PlatformFramework namespace
// (http://www.ni.com/PlatformFramework), the namespace that also holds the file's ParsableNamespace declarations.
namespace NationalInstruments.SourceModel.Persistence
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    /// <summary>
    /// Describes a namespace that files may declare, and the mutations that bring older files of it forward.
    /// </summary>
    public abstract class NamespaceSchema
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NamespaceSchema"/> class for the assembly that holds it.
        /// </summary>
        protected NamespaceSchema(Assembly assembly)
        {
        }

        /// <summary>Gets or sets the namespace's current version.</summary>
        public Version Version { get; protected set; }

        /// <summary>Gets or sets the oldest version that opens without migration, or null.</summary>
        public Version OldestCompatibleVersion { get; protected set; }

        /// <summary>Gets the name of the feature set the namespace belongs to.</summary>
        public abstract string FeatureSetName { get; }

        /// <summary>Gets the namespace's name.</summary>
        public abstract string NamespaceName { get; }

        /// <summary>Gets the mutations of the namespace; none unless a schema gives some.</summary>
        public virtual IEnumerable<IXmlMutation> Mutations => Enumerable.Empty<IXmlMutation>();
    }

    /// <summary>
    /// Exports the namespace schema it is on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ParsableNamespaceSchemaAttribute : ExportAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParsableNamespaceSchemaAttribute"/> class.
        /// </summary>
        public ParsableNamespaceSchemaAttribute(string namespaceName, string version)
            : base(typeof(NamespaceSchema))
        {
        }
    }

    /// <summary>
    /// A change to a file's XML.
    /// </summary>
    public interface IXmlMutation
    {
        /// <summary>
        /// Brings the file forward; tells whether it changed anything, and which namespaces it added, with their versions.
        /// </summary>
        bool MutateForward(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces);
    }
}

namespace NationalInstruments.DynamicProperties
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Reads NI version strings.
    /// </summary>
    public static class VersionExtensions
    {
        private static readonly Regex NiVersion = new Regex(@"^(\d+)\.(\d+)\.(\d+)[a-z](\d+)$");

        /// <summary>
        /// Parses an NI version string such as <c>5.1.0f0</c> (major, minor, fix, phase letter, build) into
        /// major.minor.fix.build; the phase letter is not kept.
        /// </summary>
        public static Version Parse(string version)
        {
            var match = NiVersion.Match(version);
            if (!match.Success)
            {
                throw new FormatException($"'{version}' is not an NI version string.");
            }

            int Part(int group) => int.Parse(match.Groups[group].Value, CultureInfo.InvariantCulture);
            return new Version(Part(1), Part(2), Part(3), Part(4));
        }
    }
}

namespace NationalInstruments.SourceModel.Mutation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using NationalInstruments.SourceModel.Persistence;

    /// <summary>
    /// A mutation that brings files forward to the version it names, written on the date it names.
    /// </summary>
    public abstract class ForwardMutation : IXmlMutation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ForwardMutation"/> class.
        /// </summary>
        protected ForwardMutation(string version, DateTime date)
        {
        }

        /// <inheritdoc />
        public abstract bool MutateForward(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces);
    }

    /// <summary>
    /// Tells what a file is.
    /// </summary>
    public static class MutationHelpers
    {
        private static readonly XName ProjectName = XName.Get("Project", "http://www.ni.com/PlatformFramework");

        /// <summary>
        /// Tells whether the root element is a project file's: a Project element in the PlatformFramework namespace.
        /// </summary>
        public static bool IsProjectFile(XElement rootElement) => rootElement.Name == ProjectName;
    }

    /// <summary>
    /// Renames processes in a file.
    /// </summary>
    public static class MutateProcessNameChangeUtilities
    {
        /// <summary>
        /// Replaces <paramref name="oldName"/> by <paramref name="newName"/> in every attribute value of the file that holds it,
        /// references included, and tells whether it changed anything.
        /// </summary>
        public static bool MutateProcessName(XElement rootElement, string oldName, string newName, bool mutateReferences)
        {
            bool mutated = false;
            foreach (var attribute in rootElement.DescendantsAndSelf().Attributes().Where(a => a.Value.Contains(oldName)))
            {
                attribute.Value = attribute.Value.Replace(oldName, newName);
                mutated = true;
            }

            return mutated;
        }
    }
}

namespace NationalInstruments.PlatformFramework.Persistence
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// The ParsableNamespace elements by which a file declares the namespaces it uses.
    /// </summary>
    public static class ParsableNamespaces
    {
        private static readonly XName ElementName = XName.Get("ParsableNamespace", "http://www.ni.com/PlatformFramework");

        /// <summary>
        /// Reads the names of the namespaces the file declares.
        /// </summary>
        public static IEnumerable<string> Read(XElement rootElement)
        {
            return rootElement.Descendants(ElementName).Select(e => (string)e.Attribute("Name")).ToList();
        }
    }
}

namespace Foundation
{
    using System;

    /// <summary>
    /// Asks the linker to keep the members of what it is on.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        /// <summary>Gets or sets whether all members are kept.</summary>
        public bool AllMembers { get; set; }
    }
}
