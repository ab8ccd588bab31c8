using NationalInstruments.SourceModel;

namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel
{
    using NationalInstruments.PlatformFramework.Persistence;
    /// <summary>
    ///  UsrpHostPxiModuleKind containing information about UsrpHostPxiModuleUsrpHost elements.
    /// </summary>
    [ExportKind(typeof(UsrpHostPxiModuleUsrpHostKind))]
    public class UsrpHostPxiModuleUsrpHostKind : UsrpHostPxiModuleKind
    {
        /// <summary>
        ///  KindName.Name for UsrpHostPxiModuleUsrpHost.
        /// </summary>
        public new static readonly KindName Name = KindName.Get("UsrpHost.UsrpHostPxiModuleUsrpHost", "http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel");
    }
}
