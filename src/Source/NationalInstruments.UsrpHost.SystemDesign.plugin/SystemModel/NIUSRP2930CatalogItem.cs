/*
 * Adds the network-attached 2930 model to the catalog. Build creates the
 * UsrpHostDeviceModuleUsrpHost root process and records the Default reset and self-test modes on
 * it as integers. It then adds one network interface to the root with its direction left as
 * Unknown. The attributes supply the hardware identifier, disable detection and make the export
 * private. The name literal NIUSRP2930 appears in CreateRoot, in Name and in the mutation's
 * ModelMap, and all three must agree.
 */
using System.Xml.Linq;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;
using NationalInstruments.SystemManagement;

namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel
{
    /// <summary>
    /// Represents the export of the NI USRP-2930 device.
    /// </summary>
    [WithHardwareIdentifierMetadata("National Instruments", "NI USRP-2930", 6, 14627, 30397)]
    [WithHardwareDetectionMetadata(HardwareDetection.Disabled)]
    [ExportItemToCatalog(typeof(NIUSRP2930CatalogItem), AccessModifier = CatalogAccessModifier.Private)]
    public class NIUSRP2930CatalogItem : ICatalogItemExport<UsrpHostDeviceModuleUsrpHostKind>
    {
        /// <summary>
        ///  The ProcessModel.Name for the NI USRP-2930.
        /// </summary>
        public static readonly XName Name =
            System.Xml.Linq.XName.Get("NIUSRP2930", @"http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel");

        /// <summary>
        /// Defines the device details.
        /// </summary>
        public void Build(ICatalogItemBuilder builder)
        {
            IDeviceHighLevelHelper helper = builder.GetHighLevelHelper<IDeviceHighLevelHelper>();
            IProcess process = helper.CreateRoot(UsrpHostDeviceModuleUsrpHostKind.Name,
                LocalizedStrings.USRP,
                 "NIUSRP2930");

            // The casts store each enum as its integer value on the root created above.
            builder.SetValue(process, DiscoverySymbols.SupportedResetModes, (int)DeviceResetModes.Default);
            builder.SetValue(process, DiscoverySymbols.SupportedSelfTestModes, (int)HardwareRepairModes.Default);

            INetworkInterfaceHighLevelHelper networkInterfaceHelper = builder.GetHighLevelHelper<INetworkInterfaceHighLevelHelper>();
            // The helper takes the root itself, so the interface is attached at the same moment it
            // is added.
            networkInterfaceHelper.AddNetworkInterface(process, null, ConnectorDirection.Unknown);
        }
    }
}
