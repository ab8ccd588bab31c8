using NationalInstruments.Pxi.SystemModel;
using NationalInstruments.SourceModel;

namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel
{
    using NationalInstruments.PlatformFramework.Persistence;
    /// <summary>
    ///  PxiModuleKind containing information about UsrpHostPxiModule elements.
    /// </summary>
    [ExportKind(typeof(UsrpHostPxiModuleKind))]
    public class UsrpHostPxiModuleKind : PxiModuleKind
    {
        /// <summary>
        ///  KindName.Name for UsrpHostPxiModule.
        /// </summary>
        public static readonly KindName Name = KindName.Get("UsrpHost.UsrpHostPxiModule", "http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel");
    }
}
