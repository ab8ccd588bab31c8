/*
 * Each test loads the plug-in assembly into a PluginHost, looks up a catalog entry by local name,
 * and either builds it with host.Build and checks the resulting process, or reads the catalog
 * metadata attributes exported on the entry. Built devices are checked for kind, names, discovery
 * values, kind hierarchy, USB connectors and network interfaces. The last test also asks the
 * host's services for the hardware-driver service that is registered for the built device.
 */
namespace NationalInstruments.UsrpHost.Tests
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using NationalInstruments.Composition;
    using NationalInstruments.MetaDiagram.SourceModel;
    using NationalInstruments.Pxi.SystemModel;
    using NationalInstruments.SourceModel;
    using NationalInstruments.SystemManagement;
    using NationalInstruments.SystemModel;
    using NationalInstruments.UsrpHost.SystemDesign.plugin;
    using NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel;
    using Xunit;

    public class CatalogTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test gets its own
        /// host.
        /// </summary>
        private readonly PluginHost host = new PluginHost(typeof(LocalizedStrings).Assembly);

        [Fact]
        public void UsbModelBuildsItsDeviceWithAUsbConnector()
        {
            var device = host.Build(Entry("NIUSRP2900"));

            Assert.Equal(UsrpHostDeviceModuleUsrpHostKind.Name, device.Kind);
            Assert.Equal(("USRP", "NIUSRP2900"), (device.DisplayName, device.Name));
            // The keys are sorted so that the check does not depend on the order of the
            // dictionary; the device carries exactly the two DiscoverySymbols values.
            Assert.Equal(new[] { "SupportedResetModes", "SupportedSelfTestModes" }, device.Values.Keys.OrderBy(k => k));
            // The kind checks walk the hierarchy: a USB model is a USRP Host device module and a
            // DeviceKind, but it is not a PXI module kind.
            Assert.True(device.IsKind<UsrpHostDeviceModuleKind>());
            Assert.True(device.IsKind<DeviceKind>());
            Assert.False(device.IsKind<UsrpHostPxiModuleKind>());
            Assert.False(device.IsKind<PxiModuleKind>());
            // Assert.Single fails on zero or several connectors and returns the only one.
            var usb = Assert.Single(device.Connectors);
            // The connector is an instance of the common USB catalog item, named in the System
            // Designer Common namespace.
            Assert.Equal(XName.Get("UsbConnector", "http://www.ni.com/SystemDesigner/Common/SystemModel"), usb.Source);
            Assert.Equal(("USB", "USB", ConnectorDirection.Unknown), (usb.DisplayName, usb.Name, usb.Direction));
            Assert.Empty(device.NetworkInterfaces);
        }

        [Fact]
        public void EthernetModelBuildsItsDeviceWithANetworkInterfaceAndCarriesItsCatalogMetadata()
        {
            var entry = Entry("NIUSRP2920");
            var device = host.Build(entry);

            Assert.Equal(("USRP", "NIUSRP2920"), (device.DisplayName, device.Name));
            // An Ethernet model gets one network interface in place of the USB connector.
            Assert.Equal(ConnectorDirection.Unknown, Assert.Single(device.NetworkInterfaces).Direction);
            Assert.Empty(device.Connectors);
            var hardware = entry.GetMetadata<WithHardwareIdentifierMetadataAttribute>();
            // These values are compared exactly as the entry exports them.
            Assert.Equal(
                ("National Instruments", "NI USRP-2920", 6, 14627, 30194),
                (hardware.VendorName, hardware.ModelName, hardware.BusType, hardware.VendorId, hardware.ProductId));
            Assert.Equal(HardwareDetection.Disabled, entry.GetMetadata<WithHardwareDetectionMetadataAttribute>().Detection);
            // The entry is exported to the catalog with a private access modifier.
            Assert.Equal(CatalogAccessModifier.Private, entry.GetMetadata<ExportItemToCatalogAttribute>().AccessModifier);
        }

        [Fact]
        public void DesktopConnectorDefinitionBuildsItsConnector()
        {
            var entry = Entry("desktopConnectorDefinition");
            var connector = host.Build(entry);

            Assert.Equal(UsrpHostDesktopKind.Name, connector.Kind);
            Assert.Equal("desktopConnectorDefinition", connector.Name);
            // The connector definition names its kind type through WithConnectorMetadataAttribute.
            Assert.Equal(typeof(UsrpHostDesktopKind), entry.GetMetadata<WithConnectorMetadataAttribute>().ConnectorKind);
        }

        [Fact]
        public void PaletteEntryResolvesToItsLocalizedNameAndCategory()
        {
            var palette = Entry("NIUSRP2922").GetMetadata<WithPaletteDisplayInfoMetadataAttribute>();

            // The palette's display name and category come back resolved from the localized
            // strings.
            Assert.Equal(("NI USRP-2922", "USRP", 0.4), (palette.DisplayName, palette.ParentCategoryDisplayName, palette.Weight));
        }

        [Fact]
        public void DeviceKindNeedsTheNiUsrpDriverPackages()
        {
            var device = host.Build(Entry("NIUSRP2932"));

            // The service is looked up for the built device, not for the catalog entry.
            var packages = host.Services.GetService<IHardwareDriverService>(device).DriverPackages
                .Select(p => (p.Id, p.IsRequired, p.MinimumRequiredVersion));
            // Assert.Equal compares the sequences in order, so the package order matters; "18.5"
            // parsed by Version.Parse equals new Version(18, 5) because both leave Build and
            // Revision undefined.
            Assert.Equal(
                new[]
                {
                    ("ni-usrp", true, new Version(18, 5)),
                    ("ni-usrp-labview-nxg-3.0.0-support", true, new Version(18, 5)),
                    ("ni-usrp-runtime-core", true, new Version(18, 1)),
                },
                packages);
        }

        /// <summary>
        /// Single throws when no entry or several entries share the local name, and the namespace
        /// is ignored.
        /// </summary>
        private CatalogEntry Entry(string name) => host.Catalog.Single(e => e.Name.LocalName == name);
    }
}
