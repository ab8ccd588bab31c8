using NationalInstruments.Desktop.SystemModel;
using NationalInstruments.SourceModel;

namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel
{
    using NationalInstruments.PlatformFramework.Persistence;
    /// <summary>
    ///  DesktopModuleKind containing information about UsrpHostDesktopModule elements.
    /// </summary>
    [ExportKind(typeof(UsrpHostDesktopModuleKind))]
    public class UsrpHostDesktopModuleKind : DesktopModuleKind
    {
        /// <summary>
        ///  KindName.Name for UsrpHostDesktopModule.
        /// </summary>
        public static readonly KindName Name = KindName.Get("UsrpHost.UsrpHostDesktopModule", "http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel");
    }
}
