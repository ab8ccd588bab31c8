using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel
{
    using NationalInstruments.PlatformFramework.Persistence;
    /// <summary>
    ///  ConnectorPortKind containing information about UsrpHostDesktop elements.
    /// </summary>
    [ExportKind(typeof(UsrpHostDesktopKind))]
    public class UsrpHostDesktopKind : ConnectorPortKind
    {
        /// <summary>
        ///  KindName.Name for UsrpHostDesktop.
        /// </summary>
        public static readonly KindName Name = KindName.Get("UsrpHost.UsrpHostDesktop", "http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel");
    }
}
