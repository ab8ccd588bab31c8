// Stand-in for LabVIEW NXG's source model: kinds, catalog items, the processes they build and the process services.
// LabVIEW NXG is the host and is not rebuilt; this keeps only what the USRP Host plug-in and the host's part call.
namespace NationalInstruments.SourceModel
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Xml.Linq;
    using NationalInstruments.SystemModel;

    /// <summary>
    /// The name of a kind: one instance for each name and namespace.
    /// </summary>
    public sealed class KindName
    {
        private static readonly ConcurrentDictionary<XName, KindName> Names = new ConcurrentDictionary<XName, KindName>();

        private readonly XName name;

        private KindName(XName name)
        {
            this.name = name;
        }

        /// <summary>
        /// Gets the kind name for the name in the namespace.
        /// </summary>
        public static KindName Get(string name, string namespaceName)
        {
            return Names.GetOrAdd(XName.Get(name, namespaceName), n => new KindName(n));
        }

        /// <inheritdoc />
        public override string ToString() => name.ToString();
    }

    /// <summary>
    /// Exports the kind class it is on; the class's static <c>Name</c> field holds its <see cref="KindName"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportKindAttribute : ExportAttribute
    {
        /// <summary>
        /// The contract under which kinds are exported.
        /// </summary>
        public const string KindContractName = "NationalInstruments.SourceModel.Kind";

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportKindAttribute"/> class for the kind class it is on.
        /// </summary>
        public ExportKindAttribute(Type kindType)
            : base(KindContractName, typeof(object))
        {
        }
    }

    /// <summary>
    /// Who may see a catalog item.
    /// </summary>
    public enum CatalogAccessModifier
    {
        Public,
        Private
    }

    /// <summary>
    /// Exports the catalog item class it is on; the class's static <c>Name</c> field holds the item's name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportItemToCatalogAttribute : ExportAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportItemToCatalogAttribute"/> class for the catalog item class it is on.
        /// </summary>
        public ExportItemToCatalogAttribute(Type itemType)
            : base(typeof(ICatalogItemExport))
        {
        }

        /// <summary>
        /// Gets or sets who may see the item.
        /// </summary>
        public CatalogAccessModifier AccessModifier { get; set; }
    }

    /// <summary>
    /// A catalog item: it builds its process when the host asks.
    /// </summary>
    public interface ICatalogItemExport
    {
        /// <summary>
        /// Builds the item through the builder's helpers.
        /// </summary>
        void Build(ICatalogItemBuilder builder);
    }

    /// <summary>
    /// A catalog item whose root is of kind <typeparamref name="TKind"/>.
    /// </summary>
    public interface ICatalogItemExport<TKind> : ICatalogItemExport
    {
    }

    /// <summary>
    /// Exports the class it is on as metadata added to a catalog item (<see cref="ICatalogMetadataAddendum{TItem}"/>).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddMetadataToCatalogAttribute : ExportAttribute
    {
        /// <summary>
        /// The contract under which metadata addenda are exported.
        /// </summary>
        public const string AddendumContractName = "NationalInstruments.SourceModel.CatalogMetadataAddendum";

        /// <summary>
        /// Initializes a new instance of the <see cref="AddMetadataToCatalogAttribute"/> class for the class it is on.
        /// </summary>
        public AddMetadataToCatalogAttribute(Type addendumType)
            : base(AddendumContractName, typeof(object))
        {
        }
    }

    /// <summary>
    /// A class whose metadata attributes are added to catalog item <typeparamref name="TItem"/>.
    /// </summary>
    public interface ICatalogMetadataAddendum<TItem>
    {
    }

    /// <summary>
    /// The element a catalog item builds.
    /// </summary>
    public interface IProcess
    {
        /// <summary>
        /// Tells whether the process's kind is <typeparamref name="TKind"/> or derives from it.
        /// </summary>
        bool IsKind<TKind>();
    }

    /// <summary>
    /// Hands a catalog item the helpers that build its process.
    /// </summary>
    public interface ICatalogItemBuilder
    {
        /// <summary>
        /// Gets the high-level helper of type <typeparamref name="T"/>.
        /// </summary>
        T GetHighLevelHelper<T>();

        /// <summary>
        /// Sets a value of the process.
        /// </summary>
        void SetValue(IProcess process, string symbol, int value);
    }

    /// <summary>
    /// Exports a builder of process services for the namespace it names.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ProcessServiceBuilderAttribute : ExportAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessServiceBuilderAttribute"/> class.
        /// </summary>
        public ProcessServiceBuilderAttribute(string namespaceName)
            : base(typeof(IProcessServiceBuilder))
        {
        }
    }

    /// <summary>
    /// Registers services for kinds.
    /// </summary>
    public interface IProcessServiceBuilder
    {
        /// <summary>
        /// Registers the builder's services with the helper.
        /// </summary>
        void Build(IProcessServiceBuilderHelper helper);
    }

    /// <summary>
    /// Takes the services a builder registers.
    /// </summary>
    public interface IProcessServiceBuilderHelper
    {
        /// <summary>
        /// Registers <paramref name="service"/> as the <typeparamref name="TService"/> of processes of kind <typeparamref name="TKind"/>.
        /// </summary>
        void RegisterService<TService, TKind>(TService service);
    }

    /// <summary>
    /// A process as the host builds it from a catalog item, keeping what the item gave it.
    /// </summary>
    public sealed class ProcessElement : IProcess
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessElement"/> class.
        /// </summary>
        public ProcessElement(KindName kind, Type kindType, string displayName, string name)
        {
            Kind = kind;
            KindType = kindType;
            DisplayName = displayName;
            Name = name;
        }

        /// <summary>
        /// Gets the kind name, or null for an instance of another catalog item.
        /// </summary>
        public KindName Kind { get; }

        /// <summary>
        /// Gets the exported kind class of <see cref="Kind"/>, or null when the host knows no such kind.
        /// </summary>
        public Type KindType { get; }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets or sets the catalog item this process is an instance of.
        /// </summary>
        public XName Source { get; set; }

        /// <summary>
        /// Gets or sets the connector direction, null when none was set.
        /// </summary>
        public ConnectorDirection? Direction { get; set; }

        /// <summary>
        /// Gets the values set on the process, by symbol.
        /// </summary>
        public IDictionary<string, int> Values { get; } = new Dictionary<string, int>();

        /// <summary>
        /// Gets the connectors added to the process.
        /// </summary>
        public IList<ProcessElement> Connectors { get; } = new List<ProcessElement>();

        /// <summary>
        /// Gets the network interfaces added to the process.
        /// </summary>
        public IList<ProcessElement> NetworkInterfaces { get; } = new List<ProcessElement>();

        /// <inheritdoc />
        public bool IsKind<TKind>() => KindType != null && typeof(TKind).IsAssignableFrom(KindType);
    }

    /// <summary>
    /// Builds a catalog item into processes; it is every high-level helper that an item asks for.
    /// </summary>
    public sealed class CatalogItemBuilder : ICatalogItemBuilder, IDeviceHighLevelHelper, IConnectorHighLevelHelper, INetworkInterfaceHighLevelHelper
    {
        private readonly IReadOnlyDictionary<KindName, Type> kinds;

        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogItemBuilder"/> class over the kinds the host knows.
        /// </summary>
        public CatalogItemBuilder(IReadOnlyDictionary<KindName, Type> kinds)
        {
            this.kinds = kinds;
        }

        /// <summary>
        /// Gets the root process the item created.
        /// </summary>
        public ProcessElement Root { get; private set; }

        /// <inheritdoc />
        public T GetHighLevelHelper<T>() => (T)(object)this;

        /// <inheritdoc />
        public void SetValue(IProcess process, string symbol, int value) => ((ProcessElement)process).Values[symbol] = value;

        /// <inheritdoc />
        public IProcess CreateRoot(KindName kind, string displayName, string name) => Root = CreateProcess(kind, displayName, name);

        /// <inheritdoc />
        public IProcess CreateRoot(KindName kind, string name) => Root = CreateProcess(kind, null, name);

        /// <inheritdoc />
        public void AddConnector(IProcess process, IProcess connector) => ((ProcessElement)process).Connectors.Add((ProcessElement)connector);

        /// <inheritdoc />
        public IProcess CreateInstance(XName catalogItemName, string displayName, string name) => new ProcessElement(null, null, displayName, name) { Source = catalogItemName };

        /// <inheritdoc />
        public void SetConnectorDirection(IProcess connector, ConnectorDirection direction) => ((ProcessElement)connector).Direction = direction;

        /// <inheritdoc />
        public void AddNetworkInterface(IProcess process, string name, ConnectorDirection direction)
        {
            ((ProcessElement)process).NetworkInterfaces.Add(new ProcessElement(null, null, null, name) { Direction = direction });
        }

        private ProcessElement CreateProcess(KindName kind, string displayName, string name)
        {
            kinds.TryGetValue(kind, out var kindType);
            return new ProcessElement(kind, kindType, displayName, name);
        }
    }

    /// <summary>
    /// The process services that the builders registered, by service and kind.
    /// </summary>
    public sealed class ProcessServiceRegistry : IProcessServiceBuilderHelper
    {
        private readonly Dictionary<(Type Service, Type Kind), object> services = new Dictionary<(Type Service, Type Kind), object>();

        /// <inheritdoc />
        public void RegisterService<TService, TKind>(TService service) => services[(typeof(TService), typeof(TKind))] = service;

        /// <summary>
        /// Gets the <typeparamref name="TService"/> registered for the process's kind, or null.
        /// </summary>
        public TService GetService<TService>(ProcessElement process) where TService : class
        {
            return process.KindType != null && services.TryGetValue((typeof(TService), process.KindType), out var service) ? (TService)service : null;
        }
    }
}
