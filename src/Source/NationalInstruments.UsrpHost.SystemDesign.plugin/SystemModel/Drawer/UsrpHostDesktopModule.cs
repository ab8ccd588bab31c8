/*
 * Exports a concrete module kind derived from UsrpHostDesktopModuleKind. Its new static Name hides
 * the base field, so it must be read through this type.
 */
namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel
{
    using NationalInstruments.SourceModel;

    using NationalInstruments.SystemModel;

    [ExportKind(typeof(UsrpHostDesktopModuleUsrpHostKind))]
    public class UsrpHostDesktopModuleUsrpHostKind : UsrpHostDesktopModuleKind
    {
        public new static readonly KindName Name = KindName.Get("UsrpHost.UsrpHostDesktopModuleUsrpHost", "http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel");
    }
}
