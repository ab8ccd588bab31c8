using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel
{
    using NationalInstruments.PlatformFramework.Persistence;
    /// <summary>
    ///  AccessoryKind containing information about UsrpHostAccessoryModule elements.
    /// </summary>
    [ExportKind(typeof(UsrpHostAccessoryModuleKind))]
    public class UsrpHostAccessoryModuleKind : AccessoryKind
    {
        /// <summary>
        ///  KindName.Name for UsrpHostAccessoryModule.
        /// </summary>
        public static readonly KindName Name = KindName.Get("UsrpHost.UsrpHostAccessoryModule", "http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel");
    }
}
