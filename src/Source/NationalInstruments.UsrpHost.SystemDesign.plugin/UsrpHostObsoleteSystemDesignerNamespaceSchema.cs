using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reflection;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel.Persistence;

namespace NationalInstruments.UsrpHost.SystemDesign.plugin
{
    /// <summary>
    /// The Namespace schema for the old, non-layered UsrpHost namespace for SD files.
    /// This is to support mutations to the new namespace.
    /// </summary>
    [Obsolete]
    [PartCreationPolicy(CreationPolicy.Shared)]
    [ParsableNamespaceSchema(ParsableNamespaceName, CurrentVersion)]
    public sealed class UsrpHostObsoleteSystemDesignerNamespaceSchema : NamespaceSchema
    {
        /// <summary>
        /// The name space name of the schema.
        /// </summary>
        public const string ParsableNamespaceName = @"http://www.ni.com/SystemDesigner/UsrpHost/SystemModel";

        /// <summary>
        /// Current namespace version.
        /// </summary>
        public const string CurrentVersion = "18.0.0d0";

        private const string FeatureSet = @"USRP Host Support for System Designer";

        private readonly IXmlMutation[] statelessMutations;

        /// <summary>
        /// Initializes a new instance of the <see cref="UsrpHostObsoleteSystemDesignerNamespaceSchema" /> class.
        /// </summary>
        public UsrpHostObsoleteSystemDesignerNamespaceSchema() : base(Assembly.GetExecutingAssembly()) //Schema is automatically discovered only if the schema is in same assembly as the mutation.
        {
            // Parsed from the same constant the export attribute gets, so the schema's Version and
            // its declared version agree; PostComms2Version in the mutation uses the same string.
            Version = VersionExtensions.Parse(CurrentVersion);
            // One instance serves every read of Mutations; it can be shared because MutateForward
            // keeps nothing between calls beyond the static tables.
            statelessMutations = new IXmlMutation[] { new UsrpHostObsoleteSystemDesignerNamespaceMutation() };
        }

        /// <summary>
        /// The Feature set name of the schema.
        /// </summary>
        public override string FeatureSetName => FeatureSet;

        /// <summary>
        /// The namespace name of the ns schema.
        /// </summary>
        public override string NamespaceName => ParsableNamespaceName;

        /// <summary>
        /// Mutations added by this plugin.
        /// </summary>
        public override IEnumerable<IXmlMutation> Mutations
        {
            // Yielding hands out an iterator, not the array, so callers cannot replace its
            // entries.
            get
            {
                foreach (var mutation in statelessMutations)
                    yield return mutation;
            }
        }
    }
}
