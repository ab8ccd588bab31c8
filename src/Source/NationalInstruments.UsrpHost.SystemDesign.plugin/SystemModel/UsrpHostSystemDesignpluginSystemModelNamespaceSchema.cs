using System;
using System.ComponentModel.Composition;
using System.Reflection;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel.Persistence;
namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel
{
    /// <summary>
    /// The Namespace schema for the http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel namespace.
    /// </summary>
    [global::Foundation.Preserve(AllMembers = true)]
    [ParsableNamespaceSchema(ParsableNamespaceName, CurrentVersion)]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public sealed class UsrpHostSystemDesignpluginSystemModelNamespaceSchema : NamespaceSchema
    {
        /// <summary>
        /// the name space name of the schema.
        /// </summary>
        public const string ParsableNamespaceName = @"http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel";
        /// <summary>
        /// the namespace layer name of the schema.
        /// </summary>
        public const string NamespaceSchemaLayerName = "http://www.ni.com/UsrpHost.SystemDesign.plugin";
        /// <summary>
        /// Current namespace version.
        /// </summary>
        public const string CurrentVersion = "5.1.0f0";

        /// <summary>
        /// Initializes a new instance of the <see cref="UsrpHostSystemDesignpluginSystemModelNamespaceSchema" /> class.
        /// </summary>
        public UsrpHostSystemDesignpluginSystemModelNamespaceSchema() :base(Assembly.GetExecutingAssembly()) //Schema is automatically discovered only if the schema is in same assembly as the mutation.
        {
            // CurrentVersion also feeds the ParsableNamespaceSchema attribute, so the attribute
            // and this property always report the same version.
            Version = VersionExtensions.Parse(CurrentVersion);
            // The oldest compatible version is parsed from the same constant as Version. Raising
            // CurrentVersion therefore raises both at once, and no earlier version stays inside
            // the compatible range unless this line is changed on its own.
            OldestCompatibleVersion = VersionExtensions.Parse(CurrentVersion);
        }
        /// <summary>
        /// the Feature set name of the schema.
        /// </summary>
        public override string FeatureSetName => LocalizedStrings.UsrpHostSystemDesignpluginSystemModelFeatureName;

        /// <summary>
        /// the namespace name of the ns schema.
        /// </summary>
        public override string NamespaceName => ParsableNamespaceName;

        /// <summary>
        /// The Name of NamespaceSchemaLayer under which the schema directly over the schema
        /// would be added during the migration.
        /// </summary>
        public string LayerName => NamespaceSchemaLayerName;
    }
}
