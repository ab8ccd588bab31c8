/*
 * Exports a concrete module kind derived from UsrpHostDeviceModuleKind. Its new static Name hides
 * the base field, so it must be read through this type.
 */
namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel
{
    using NationalInstruments.SourceModel;

    using NationalInstruments.SystemModel;

    [ExportKind(typeof(UsrpHostDeviceModuleUsrpHostKind))]
    public class UsrpHostDeviceModuleUsrpHostKind : UsrpHostDeviceModuleKind
    {
        public new static readonly KindName Name = KindName.Get("UsrpHost.UsrpHostDeviceModuleUsrpHost", "http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel");
    }
}
