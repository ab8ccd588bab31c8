using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel
{
    using NationalInstruments.PlatformFramework.Persistence;
    /// <summary>
    ///  DeviceKind containing information about UsrpHostDeviceModule elements.
    /// </summary>
    [ExportKind(typeof(UsrpHostDeviceModuleKind))]
    public class UsrpHostDeviceModuleKind : DeviceKind
    {
        /// <summary>
        ///  KindName.Name for UsrpHostDeviceModule.
        /// </summary>
        public static readonly KindName Name = KindName.Get("UsrpHost.UsrpHostDeviceModule", "http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel");
    }
}
