/*
 * Declares the persistence namespace schema for this plugin's system-diagram content. It is a
 * shared MEF part registered through ParsableNamespaceSchema with the namespace name and version
 * constants below. Its base class is handed the executing assembly.
 */
using System.Reflection;

namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemDiagram
{
    using System.ComponentModel.Composition;

    using NationalInstruments.DynamicProperties;
    using NationalInstruments.SourceModel.Persistence;

    [Foundation.PreserveAttribute(AllMembers = true)]
    [PartCreationPolicy(CreationPolicy.Shared)]
    [ParsableNamespaceSchema(ParsableNamespaceName, CurrentVersion)]
    public sealed class UsrpHostSystemDesignpluginSystemDiagramNamespaceSchema : NamespaceSchema
    {
        public UsrpHostSystemDesignpluginSystemDiagramNamespaceSchema()
            : base(Assembly.GetExecutingAssembly())
        {
            // Version and OldestCompatibleVersion are both parsed from CurrentVersion. The schema
            // therefore names its own current version as the oldest compatible one, and changing
            // CurrentVersion moves both values together.
            this.Version = VersionExtensions.Parse(CurrentVersion);
            this.OldestCompatibleVersion = VersionExtensions.Parse(CurrentVersion);
        }

        public override string FeatureSetName
        {
            get { return LocalizedStrings.UsrpHostSystemDesignpluginSystemDiagramFeatureName; }
        }

        public override string NamespaceName
        {
            get { return ParsableNamespaceName; }
        }

        /// <summary>
        /// LayerName is not an override. It returns NamespaceSchemaLayerName, which is
        /// ParsableNamespaceName without its trailing SystemDiagram segment.
        /// </summary>
        public string LayerName
        {
            get { return NamespaceSchemaLayerName; }
        }

        public const string ParsableNamespaceName = "http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemDiagram";

        public const string NamespaceSchemaLayerName = "http://www.ni.com/UsrpHost.SystemDesign.plugin";

        public const string CurrentVersion = "5.1.0f0";
    }
}
