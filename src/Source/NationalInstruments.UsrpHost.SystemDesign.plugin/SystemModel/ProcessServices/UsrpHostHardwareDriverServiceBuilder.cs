/*
 * Registers one hardware driver service for the Pxi, Desktop and Device module kinds of this
 * plugin's system-model namespace. The service lists three required driver packages, each with a
 * minimum version. The builder is a shared MEF part keyed to that namespace by
 * ProcessServiceBuilder.
 */
namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel
{
    using System.ComponentModel.Composition;

    using NationalInstruments.SystemManagement; 
    using NationalInstruments.SourceModel;
    using NationalInstruments.SystemModel;

    [PartCreationPolicy(CreationPolicy.Shared)]
    [ProcessServiceBuilder("http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel")]
    public class UsrpHostHardwareDriverServiceBuilder : IProcessServiceBuilder
    {
        public void Build(IProcessServiceBuilderHelper helper)
        {
            // All three packages are marked required. The runtime package's minimum version, 18.1,
            // is lower than the 18.5 required by the other two.
            var drivers = new[]
            {
                HardwareDriverPackageInfo.CreateBuilder("ni-usrp", "NI-USRP").AsRequired().WithMinimumRequiredVersion("18.5").Build(),
                HardwareDriverPackageInfo.CreateBuilder("ni-usrp-labview-nxg-3.0.0-support", "NI-USRP Support for LabVIEW NXG 3.0").AsRequired().WithMinimumRequiredVersion("18.5").Build(),
                HardwareDriverPackageInfo.CreateBuilder("ni-usrp-runtime-core", "NI-USRP Runtime").AsRequired().WithMinimumRequiredVersion("18.1").Build()
            };

            // One service instance is shared by the three registrations below, so all three kinds
            // report the same package list.
            var runtimeService = new SimpleHardwareDriverService(drivers);

            helper.RegisterService<IHardwareDriverService, UsrpHostPxiModuleUsrpHostKind>(runtimeService);
            helper.RegisterService<IHardwareDriverService, UsrpHostDesktopModuleUsrpHostKind>(runtimeService);
            helper.RegisterService<IHardwareDriverService, UsrpHostDeviceModuleUsrpHostKind>(runtimeService);
        }
    }
}
