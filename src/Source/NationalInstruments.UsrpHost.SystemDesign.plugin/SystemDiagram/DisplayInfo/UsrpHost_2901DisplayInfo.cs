/*
 * Supplies palette, diagram-icon, context-help and example metadata for NIUSRP2901CatalogItem. An
 * empty class carries it all as attributes and implements ICatalogMetadataAddendum for that item.
 * AddMetadataToCatalog points back at the class itself.
 */
namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemDiagram
{
	using NationalInstruments.SystemDiagram.SourceModel;
	using NationalInstruments.SystemDiagram.Design;
	using NationalInstruments.SourceModel;
	using NationalInstruments.MetaDiagram.SourceModel;
	using NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel;

	/// <summary>
	/// Apart from the model number in the palette key, help model and type names, this matches the
	/// 2900 entry. The one other difference is Weight 0.1, which places it second among the seven
	/// desktop weights. The icon paths and example identifier string are the same as in the other
	/// six display-info classes, so a change to them has to be copied to each.
	/// </summary>
	[AddMetadataToCatalog(typeof(NIUSRP2901DisplayInfo))]
	[WithPaletteDisplayInfoMetadata(typeof(NIUSRP2901DisplayInfo), "NI_USRP_2901", SmallIconPath = "pack://application:,,,/NationalInstruments.UsrpHost.SystemDesign.plugin;component/UsrpModule_16x16.xml",
																					PaletteIconPath = "pack://application:,,,/NationalInstruments.UsrpHost.SystemDesign.plugin;component/UsrpModule_40x40.xml",
																					ParentCategory = typeof(DesktopUsrpPaletteCategory), 
																					Weight = 0.1)]
	[WithDiagramIconsMetadata(SearchIconPath = "pack://application:,,,/NationalInstruments.UsrpHost.SystemDesign.plugin;component/UsrpModule_40x40.xml",
							  PartsViewIconPath = "pack://application:,,,/NationalInstruments.UsrpHost.SystemDesign.plugin;component/UsrpModule_24x24.xml",
							  IconViewIconPath = "pack://application:,,,/NationalInstruments.UsrpHost.SystemDesign.plugin;component/UsrpHostUSB_40x40.xml")]
	[WithContextHelpMetadata(symbolicModel: "USRP-2901", symbolicHelpTopicType: "Model")]
    [WithExampleIdentifierMetadata("{AA4CF9AB-1D4D-4CBF-BFF6-0209CFB58F03}")]
    public class NIUSRP2901DisplayInfo : ICatalogMetadataAddendum<NIUSRP2901CatalogItem>
	{

	}
}
