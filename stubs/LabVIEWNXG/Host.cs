// Stand-in for LabVIEW NXG itself, the host: it composes plug-in assemblies with MEF, as LabVIEW NXG does, and holds
// what they export: kinds, catalog items with their metadata, namespace schemas, process services and push command content.
// LabVIEW NXG is not rebuilt; this keeps only what the example and the tests call to play the host's part.
namespace NationalInstruments.Composition
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using NationalInstruments.PlatformFramework.Persistence;
    using NationalInstruments.Shell;
    using NationalInstruments.SourceModel;
    using NationalInstruments.SourceModel.Persistence;

    /// <summary>
    /// The host of the composed plug-ins.
    /// </summary>
    public sealed class PluginHost : ICompositionHost, IDisposable
    {
        private readonly CompositionContainer container;

        static PluginHost()
        {
            // The host registers the pack scheme at start-up, as WPF does, so that pack URIs parse.
            if (!UriParser.IsKnownScheme("pack"))
            {
                UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginHost"/> class: composes the plug-ins and runs their process-service builders.
        /// </summary>
        public PluginHost(params Assembly[] plugins)
        {
            container = new CompositionContainer(new AggregateCatalog(plugins.Select(p => new AssemblyCatalog(p))));
            Kinds = container.GetExportedValues<object>(ExportKindAttribute.KindContractName)
                .Select(kind => kind.GetType())
                .ToDictionary(kindType => (KindName)StaticName(kindType));
            var addenda = container.GetExportedValues<object>(AddMetadataToCatalogAttribute.AddendumContractName).Select(a => a.GetType()).ToList();
            Catalog = container.GetExportedValues<ICatalogItemExport>().Select(item => new CatalogEntry(item, addenda)).ToList();
            Schemas = container.GetExportedValues<NamespaceSchema>().ToList();
            PushCommandContents = container.GetExportedValues<PushCommandContent>().ToList();
            foreach (var builder in container.GetExportedValues<IProcessServiceBuilder>())
            {
                builder.Build(Services);
            }
        }

        /// <summary>Gets the exported kind classes, by kind name.</summary>
        public IReadOnlyDictionary<KindName, Type> Kinds { get; }

        /// <summary>Gets the exported catalog items.</summary>
        public IReadOnlyList<CatalogEntry> Catalog { get; }

        /// <summary>Gets the exported namespace schemas.</summary>
        public IReadOnlyList<NamespaceSchema> Schemas { get; }

        /// <summary>Gets the exported push command content.</summary>
        public IReadOnlyList<PushCommandContent> PushCommandContents { get; }

        /// <summary>Gets the services the process-service builders registered.</summary>
        public ProcessServiceRegistry Services { get; } = new ProcessServiceRegistry();

        /// <summary>
        /// Builds the catalog item and returns its root process.
        /// </summary>
        public ProcessElement Build(CatalogEntry entry)
        {
            var builder = new CatalogItemBuilder(Kinds);
            entry.Item.Build(builder);
            return builder.Root;
        }

        /// <summary>
        /// Gets the schema of the namespace, or null when no plug-in declares it.
        /// </summary>
        public NamespaceSchema FindSchema(string namespaceName) => Schemas.FirstOrDefault(schema => schema.NamespaceName == namespaceName);

        /// <summary>
        /// Opens a file as LabVIEW NXG does: runs the mutations of the schema of every namespace the file declares.
        /// Tells whether any changed the file, and which namespaces they added, with their versions.
        /// </summary>
        public bool Migrate(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces)
        {
            bool mutated = false;
            addedNamespaces = new Dictionary<string, Version>();
            var mutations = ParsableNamespaces.Read(rootElement)
                .Select(FindSchema)
                .Where(schema => schema != null)
                .SelectMany(schema => schema.Mutations)
                .ToList();
            foreach (var mutation in mutations)
            {
                if (mutation.MutateForward(ref rootElement, out var added))
                {
                    mutated = true;
                    foreach (var pair in added ?? new Dictionary<string, Version>())
                    {
                        addedNamespaces[pair.Key] = pair.Value;
                    }
                }
            }

            return mutated;
        }

        /// <inheritdoc />
        public void Dispose() => container.Dispose();

        internal static object StaticName(Type type)
        {
            return type.GetField("Name", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly).GetValue(null);
        }
    }

    /// <summary>
    /// A catalog item as the host holds it: its name, the item and its metadata, the item's own and that its addenda add.
    /// </summary>
    public sealed class CatalogEntry
    {
        internal CatalogEntry(ICatalogItemExport item, IEnumerable<Type> addenda)
        {
            var itemType = item.GetType();
            var addendumType = typeof(ICatalogMetadataAddendum<>).MakeGenericType(itemType);
            Item = item;
            Name = (XName)PluginHost.StaticName(itemType);
            Metadata = itemType.GetCustomAttributes()
                .Concat(addenda.Where(addendumType.IsAssignableFrom).SelectMany(a => a.GetCustomAttributes()))
                .ToList();
        }

        /// <summary>Gets the item's name, from its static <c>Name</c> field.</summary>
        public XName Name { get; }

        /// <summary>Gets the item.</summary>
        public ICatalogItemExport Item { get; }

        /// <summary>Gets the item's metadata attributes.</summary>
        public IReadOnlyList<Attribute> Metadata { get; }

        /// <summary>Gets the metadata attribute of type <typeparamref name="T"/>, or null.</summary>
        public T GetMetadata<T>() where T : Attribute => Metadata.OfType<T>().SingleOrDefault();
    }
}
