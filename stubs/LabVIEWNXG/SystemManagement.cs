// Stand-in for LabVIEW NXG's system management: hardware metadata of catalog items, discovery values and
// hardware-driver services. LabVIEW NXG is the host and is not rebuilt; this keeps only what the USRP Host plug-in calls.
namespace NationalInstruments.SystemManagement
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Identifies the hardware a catalog item stands for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WithHardwareIdentifierMetadataAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WithHardwareIdentifierMetadataAttribute"/> class.
        /// </summary>
        public WithHardwareIdentifierMetadataAttribute(string vendorName, string modelName, int busType, int vendorId, int productId)
        {
            VendorName = vendorName;
            ModelName = modelName;
            BusType = busType;
            VendorId = vendorId;
            ProductId = productId;
        }

        /// <summary>Gets the vendor's name.</summary>
        public string VendorName { get; }

        /// <summary>Gets the model's name.</summary>
        public string ModelName { get; }

        /// <summary>Gets the bus the hardware is on.</summary>
        public int BusType { get; }

        /// <summary>Gets the vendor's id.</summary>
        public int VendorId { get; }

        /// <summary>Gets the product's id.</summary>
        public int ProductId { get; }
    }

    /// <summary>
    /// Whether the host detects the hardware.
    /// </summary>
    public enum HardwareDetection
    {
        Enabled,
        Disabled
    }

    /// <summary>
    /// Tells whether the host detects the hardware a catalog item stands for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WithHardwareDetectionMetadataAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WithHardwareDetectionMetadataAttribute"/> class.
        /// </summary>
        public WithHardwareDetectionMetadataAttribute(HardwareDetection detection)
        {
            Detection = detection;
        }

        /// <summary>Gets whether the hardware is detected.</summary>
        public HardwareDetection Detection { get; }
    }

    /// <summary>
    /// The symbols of the discovery values of a device.
    /// </summary>
    public static class DiscoverySymbols
    {
        /// <summary>The reset modes the device supports.</summary>
        public static readonly string SupportedResetModes = "SupportedResetModes";

        /// <summary>The self-test modes the device supports.</summary>
        public static readonly string SupportedSelfTestModes = "SupportedSelfTestModes";
    }

    /// <summary>
    /// The ways a device can be reset.
    /// </summary>
    public enum DeviceResetModes
    {
        Default
    }

    /// <summary>
    /// The ways a device can be tested and repaired.
    /// </summary>
    public enum HardwareRepairModes
    {
        Default
    }

    /// <summary>
    /// A driver package that hardware needs.
    /// </summary>
    public sealed class HardwareDriverPackageInfo
    {
        private HardwareDriverPackageInfo(string id, string name, bool isRequired, Version minimumRequiredVersion)
        {
            Id = id;
            Name = name;
            IsRequired = isRequired;
            MinimumRequiredVersion = minimumRequiredVersion;
        }

        /// <summary>Gets the package's id.</summary>
        public string Id { get; }

        /// <summary>Gets the package's name.</summary>
        public string Name { get; }

        /// <summary>Gets whether the package is required.</summary>
        public bool IsRequired { get; }

        /// <summary>Gets the oldest version that serves, or null.</summary>
        public Version MinimumRequiredVersion { get; }

        /// <summary>
        /// Starts describing the package with the id and name.
        /// </summary>
        public static Builder CreateBuilder(string id, string name) => new Builder(id, name);

        /// <summary>
        /// Describes a package.
        /// </summary>
        public sealed class Builder
        {
            private readonly string id;
            private readonly string name;
            private bool isRequired;
            private Version minimumRequiredVersion;

            internal Builder(string id, string name)
            {
                this.id = id;
                this.name = name;
            }

            /// <summary>Marks the package as required.</summary>
            public Builder AsRequired()
            {
                isRequired = true;
                return this;
            }

            /// <summary>Sets the oldest version that serves.</summary>
            public Builder WithMinimumRequiredVersion(string version)
            {
                minimumRequiredVersion = Version.Parse(version);
                return this;
            }

            /// <summary>Builds the package info.</summary>
            public HardwareDriverPackageInfo Build() => new HardwareDriverPackageInfo(id, name, isRequired, minimumRequiredVersion);
        }
    }

    /// <summary>
    /// Tells which driver packages the processes it is registered for need.
    /// </summary>
    public interface IHardwareDriverService
    {
        /// <summary>Gets the driver packages.</summary>
        IEnumerable<HardwareDriverPackageInfo> DriverPackages { get; }
    }

    /// <summary>
    /// A hardware-driver service over a fixed list of packages.
    /// </summary>
    public sealed class SimpleHardwareDriverService : IHardwareDriverService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleHardwareDriverService"/> class.
        /// </summary>
        public SimpleHardwareDriverService(HardwareDriverPackageInfo[] driverPackages)
        {
            DriverPackages = driverPackages;
        }

        /// <inheritdoc />
        public IEnumerable<HardwareDriverPackageInfo> DriverPackages { get; }
    }
}
