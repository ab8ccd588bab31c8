// Stand-in for LabVIEW NXG's system model: the base kinds, the high-level helpers that build devices and connectors,
// and the common USB connector. LabVIEW NXG is the host and is not rebuilt; this keeps only what the USRP Host plug-in calls.
namespace NationalInstruments.SystemModel
{
    using System;
    using System.Xml.Linq;
    using NationalInstruments.SourceModel;

    /// <summary>
    /// The base kind of connectors.
    /// </summary>
    public class ConnectorKind
    {
    }

    /// <summary>
    /// The base kind of connector ports.
    /// </summary>
    public class ConnectorPortKind : ConnectorKind
    {
    }

    /// <summary>
    /// The base kind of devices.
    /// </summary>
    public class DeviceKind
    {
    }

    /// <summary>
    /// The base kind of accessories.
    /// </summary>
    public class AccessoryKind
    {
    }

    /// <summary>
    /// The direction of a connector.
    /// </summary>
    public enum ConnectorDirection
    {
        Unknown
    }

    /// <summary>
    /// The common USB connector catalog item.
    /// </summary>
    public static class UsbConnectorCatalogItem
    {
        /// <summary>
        /// The connector's display name.
        /// </summary>
        public static readonly string DisplayName = "USB";
    }

    /// <summary>
    /// Names the connector kind that a connector catalog item defines.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WithConnectorMetadataAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WithConnectorMetadataAttribute"/> class.
        /// </summary>
        public WithConnectorMetadataAttribute(Type connectorKind)
        {
            ConnectorKind = connectorKind;
        }

        /// <summary>
        /// Gets the connector kind.
        /// </summary>
        public Type ConnectorKind { get; }
    }

    /// <summary>
    /// Builds devices.
    /// </summary>
    public interface IDeviceHighLevelHelper
    {
        /// <summary>
        /// Creates the item's root process.
        /// </summary>
        IProcess CreateRoot(KindName kind, string displayName, string name);

        /// <summary>
        /// Adds a connector to a process.
        /// </summary>
        void AddConnector(IProcess process, IProcess connector);
    }

    /// <summary>
    /// Builds connectors.
    /// </summary>
    public interface IConnectorHighLevelHelper
    {
        /// <summary>
        /// Creates an instance of the catalog item that the name names.
        /// </summary>
        IProcess CreateInstance(XName catalogItemName, string displayName, string name);

        /// <summary>
        /// Sets a connector's direction.
        /// </summary>
        void SetConnectorDirection(IProcess connector, ConnectorDirection direction);

        /// <summary>
        /// Creates the item's root process.
        /// </summary>
        IProcess CreateRoot(KindName kind, string name);
    }

    /// <summary>
    /// Builds network interfaces.
    /// </summary>
    public interface INetworkInterfaceHighLevelHelper
    {
        /// <summary>
        /// Adds a network interface to a process.
        /// </summary>
        void AddNetworkInterface(IProcess process, string name, ConnectorDirection direction);
    }
}

namespace NationalInstruments.Desktop.SystemModel
{
    /// <summary>
    /// The base kind of desktop modules.
    /// </summary>
    public class DesktopModuleKind
    {
    }
}

namespace NationalInstruments.Pxi.SystemModel
{
    /// <summary>
    /// The base kind of PXI modules.
    /// </summary>
    public class PxiModuleKind
    {
    }
}
