/*
 * Exports a private catalog item that builds a connector definition linked to UsrpHostDesktopKind.
 * It does so through the connector high-level helper supplied by the catalog builder.
 */
namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel
{
    using System.Xml.Linq;

    using NationalInstruments.SourceModel; 

    using NationalInstruments.SystemModel;

    [ExportItemToCatalog(typeof(desktopConnectorDefinitionCatalogItem), AccessModifier=CatalogAccessModifier.Private)]
    [WithConnectorMetadata(typeof(UsrpHostDesktopKind))]
    public class desktopConnectorDefinitionCatalogItem : ICatalogItemExport<ConnectorKind>
    {
        public static readonly XName Name = XName.Get("desktopConnectorDefinition", "http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel");

        public void Build(ICatalogItemBuilder builder)
        {
            var helper = builder.GetHighLevelHelper<IConnectorHighLevelHelper>();
            // The local name given here matches the one in the Name field, so the two strings must
            // change together.
            helper.CreateRoot(UsrpHostDesktopKind.Name, "desktopConnectorDefinition");
        }
    }
}
