namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemDiagram
{
    using NationalInstruments.MetaDiagram.SourceModel;

    /// <summary>
    /// The palette category that the desktop USRP devices sit under.
    /// </summary>
    [WithPaletteDisplayInfoMetadata(typeof(DesktopUsrpPaletteCategory), "USRP")]
    public class DesktopUsrpPaletteCategory
    {
    }
}
