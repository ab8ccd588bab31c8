/*
 * Adds the USB-attached 2901 model to the catalog. Build first creates a root process of the
 * UsrpHostDeviceModuleUsrpHost kind. It then stores the default reset and self-test modes on that
 * root as ints. Finally it builds a USB connector instance, sets its direction to Unknown and adds
 * it to the root. Detection is disabled and the export is private. The CreateRoot name literal,
 * the local part of Name and the mutation's ModelMap entry for USRP-2901 hold the same string and
 * must stay in step.
 */
using System.Xml.Linq;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;
using NationalInstruments.SystemManagement;

namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel
{
    /// <summary>
    /// Represents the export of the NI USRP-2901 device.
    /// </summary>
    [WithHardwareIdentifierMetadata("National Instruments", "NI USRP-2901", 2, 14627, 30740)]
    [WithHardwareDetectionMetadata(HardwareDetection.Disabled)]
    [ExportItemToCatalog(typeof(NIUSRP2901CatalogItem), AccessModifier = CatalogAccessModifier.Private)]
    public class NIUSRP2901CatalogItem : ICatalogItemExport<UsrpHostDeviceModuleUsrpHostKind>
    {
        /// <summary>
        ///  The ProcessModel.Name for the NI USRP-2901.
        /// </summary>
        public static readonly XName Name =
            System.Xml.Linq.XName.Get("NIUSRP2901", @"http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel");

        /// <summary>
        /// Defines the device details.
        /// </summary>
        public void Build(ICatalogItemBuilder builder)
        {
            IDeviceHighLevelHelper helper = builder.GetHighLevelHelper<IDeviceHighLevelHelper>();
            // The root is created before anything else because both SetValue calls and
            // AddConnector take it as their target.
            IProcess process = helper.CreateRoot(UsrpHostDeviceModuleUsrpHostKind.Name,
                LocalizedStrings.USRP,
                 "NIUSRP2901");

            builder.SetValue(process, DiscoverySymbols.SupportedResetModes, (int)DeviceResetModes.Default);
            builder.SetValue(process, DiscoverySymbols.SupportedSelfTestModes, (int)HardwareRepairModes.Default);

            IConnectorHighLevelHelper connectorHelper = builder.GetHighLevelHelper<IConnectorHighLevelHelper>();
            // The connector kind is looked up by a fixed name and namespace; the display name
            // comes from UsbConnectorCatalogItem and the instance name is USB.
            IProcess usbConnector = connectorHelper.CreateInstance(XName.Get("UsbConnector", "http://www.ni.com/SystemDesigner/Common/SystemModel"), UsbConnectorCatalogItem.DisplayName, "USB");
            connectorHelper.SetConnectorDirection(usbConnector, ConnectorDirection.Unknown);
            helper.AddConnector(process, usbConnector);
        }
    }
}
