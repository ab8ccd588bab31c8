// The host's part: plays LabVIEW NXG, composing the USRP Host plug-in with MEF (through the stand-in in stubs/)
// and calling its parts.
namespace NationalInstruments.UsrpHost.Example
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using NationalInstruments.Composition;
    using NationalInstruments.Design;
    using NationalInstruments.MetaDiagram.SourceModel;
    using NationalInstruments.Model;
    using NationalInstruments.PlatformFramework.Persistence;
    using NationalInstruments.Shell;
    using NationalInstruments.SourceModel;
    using NationalInstruments.SystemDiagram.Design;
    using NationalInstruments.SystemDiagram.SourceModel;
    using NationalInstruments.SystemManagement;
    using NationalInstruments.SystemModel;

    /// <summary>
    /// Command-line driver that loads the plug-in assembly by name into a PluginHost and prints
    /// what the plug-in exposes: its catalog, the results of file migration, or the commands it
    /// adds for a selected item.
    /// </summary>
    internal static class Program
    {
        private const string PluginName = "NationalInstruments.UsrpHost.SystemDesign.plugin";

        /// <summary>
        /// The tuple switch matches both the verb and the exact argument count, so "catalog extra"
        /// or a bare "open" falls to the usage branch. With no arguments, FirstOrDefault gives null
        /// and Length is 0, so the result is exit code 2. Exit code 1 comes only from Select, when
        /// the item is not found.
        /// </summary>
        private static int Main(string[] args)
        {
            // The using block disposes the host on every branch, including the early returns
            // inside the switch.
            using (var host = new PluginHost(Assembly.Load(PluginName)))
            {
                switch ((args.FirstOrDefault(), args.Length))
                {
                    case ("catalog", 1):
                        PrintCatalog(host);
                        return 0;
                    case ("open", 2):
                        Open(host, args[1]);
                        return 0;
                    case ("select", 2):
                        return Select(host, args[1], launch: false);
                    case ("launch", 2):
                        return Select(host, args[1], launch: true);
                    default:
                        Console.Error.WriteLine("usage: UsrpHost.Example.exe catalog | open FILE | select ITEM | launch ITEM");
                        return 2;
                }
            }
        }

        /// <summary>
        /// Kinds are listed first, then each catalog entry in turn. Every entry is built into a
        /// root process before its metadata is printed, and that root is also the target of the
        /// driver-service lookup.
        /// </summary>
        private static void PrintCatalog(PluginHost host)
        {
            Console.WriteLine("Kinds:");
            foreach (var kind in host.Kinds)
            {
                Console.WriteLine($"  {kind.Key} : {kind.Value.BaseType.Name}");
            }

            foreach (var entry in host.Catalog)
            {
                var root = host.Build(entry);
                Console.WriteLine();
                Console.WriteLine($"{entry.Name.LocalName} ({entry.Item.GetType().Name}), {entry.GetMetadata<ExportItemToCatalogAttribute>().AccessModifier}");
                PrintProcess(root, "  process: ");
                // Hardware metadata is optional, and the detection attribute is read only when
                // hardware metadata exists.
                var hardware = entry.GetMetadata<WithHardwareIdentifierMetadataAttribute>();
                if (hardware != null)
                {
                    Console.WriteLine($"  hardware: {hardware.VendorName}, {hardware.ModelName}, bus {hardware.BusType}, vendor {hardware.VendorId}, product {hardware.ProductId}, detection {entry.GetMetadata<WithHardwareDetectionMetadataAttribute>().Detection}");
                }

                var connector = entry.GetMetadata<WithConnectorMetadataAttribute>();
                if (connector != null)
                {
                    Console.WriteLine($"  connector kind: {connector.ConnectorKind.Name}");
                }

                // Icons, help and the example identifier are read only inside the palette branch,
                // together with the palette info.
                var palette = entry.GetMetadata<WithPaletteDisplayInfoMetadataAttribute>();
                if (palette != null)
                {
                    var icons = entry.GetMetadata<WithDiagramIconsMetadataAttribute>();
                    var help = entry.GetMetadata<WithContextHelpMetadataAttribute>();
                    Console.WriteLine($"  palette: {palette.DisplayName} in {palette.ParentCategoryDisplayName}, weight {palette.Weight}");
                    Console.WriteLine($"  icons: small {palette.SmallIconPath}, palette {palette.PaletteIconPath}, search {icons.SearchIconPath}, parts view {icons.PartsViewIconPath}, icon view {icons.IconViewIconPath}");
                    Console.WriteLine($"  help: {help.SymbolicModel} ({help.SymbolicHelpTopicType}), example {entry.GetMetadata<WithExampleIdentifierMetadataAttribute>().ExampleIdentifier}");
                }

                // The null-conditional and the empty fallback make a missing service or a null
                // package list print no driver lines rather than fail.
                foreach (var package in host.Services.GetService<IHardwareDriverService>(root)?.DriverPackages ?? Enumerable.Empty<HardwareDriverPackageInfo>())
                {
                    Console.WriteLine($"  driver: {package.Id} ({package.Name}), {(package.IsRequired ? "required" : "optional")}, at least {package.MinimumRequiredVersion}");
                }
            }
        }

        /// <summary>
        /// Prints one process on a line, then recurses into its connectors and network interfaces.
        /// Children always get the same fixed labels, so indentation does not grow with depth.
        /// </summary>
        private static void PrintProcess(ProcessElement process, string label)
        {
            // Kind wins over Source, and neither gives an empty prefix. For example, if Kind is
            // null and Source is "X", the prefix is "instance of X, ".
            var kind = process.Kind != null ? $"kind {process.Kind}, " : process.Source != null ? $"instance of {process.Source}, " : string.Empty;
            var direction = process.Direction != null ? ", direction " + process.Direction : string.Empty;
            // Each value carries its own leading comma, so an empty Values collection adds nothing
            // to the line.
            var values = string.Concat(process.Values.Select(v => $", {v.Key} = {v.Value}"));
            Console.WriteLine($"{label}{kind}name {process.Name ?? "(none)"}, display name {process.DisplayName ?? "(none)"}{direction}{values}");
            foreach (var connector in process.Connectors)
            {
                PrintProcess(connector, "    connector: ");
            }

            foreach (var networkInterface in process.NetworkInterfaces)
            {
                PrintProcess(networkInterface, "    network interface: ");
            }
        }

        /// <summary>
        /// Reports each namespace the file declares, migrates the file, then prints the resulting
        /// XML.
        /// </summary>
        private static void Open(PluginHost host, string path)
        {
            var root = XElement.Load(path);
            foreach (var name in ParsableNamespaces.Read(root))
            {
                var schema = host.FindSchema(name);
                // A namespace the plug-in has no schema for is reported on its own line instead of
                // stopping the run.
                Console.WriteLine(schema == null
                    ? $"{name}: no schema of the plug-in"
                    : $"{name}: {schema.FeatureSetName}, version {schema.Version}, oldest compatible {schema.OldestCompatibleVersion?.ToString() ?? "(none)"}");
            }

            // root is passed by ref, so migration may replace the element. The final print
            // therefore shows the migrated tree, not the loaded one.
            bool changed = host.Migrate(ref root, out var addedNamespaces);
            Console.WriteLine(changed ? "The file changed." : "The file is unchanged.");
            foreach (var added in addedNamespaces)
            {
                Console.WriteLine($"added namespace: {added.Key}, version {added.Value}");
            }

            Console.WriteLine(root);
        }

        /// <summary>
        /// Finds the first catalog entry whose local name equals the argument exactly, places it as
        /// a single-item selection, and asks each push command content for both selection commands
        /// and context-menu commands.
        /// </summary>
        private static int Select(PluginHost host, string item, bool launch)
        {
            var entry = host.Catalog.FirstOrDefault(e => e.Name.LocalName == item);
            if (entry == null)
            {
                Console.Error.WriteLine($"No catalog item is named '{item}'.");
                return 1;
            }

            // The built root is wrapped in a document view model, so the command contents see the
            // same kind of selection they would see on a diagram.
            var placed = new SystemDocumentContentViewModel(host.Build(entry));
            var selection = new IViewModel[] { placed };
            foreach (var content in host.PushCommandContents)
            {
                // A fresh context is made for each content, so each report lists only the commands
                // that one content added.
                var selectionContext = new CommandPresentationContext(selection);
                content.CreateCommandContentForSelection(selectionContext);
                var contextMenu = new CreateContextMenuRoutedEventArgs(selection, placed);
                content.CreateContextMenuContent(contextMenu, new PlatformVisual());
                Report(host, content.GetType().Name + ", selection", selectionContext, launch);
                // The context-menu event arguments are passed where a CommandPresentationContext
                // is expected, so both reports read their commands the same way.
                Report(host, content.GetType().Name + ", context menu", contextMenu, launch);
            }

            return 0;
        }

        /// <summary>
        /// Each added command is printed with its placement and whether it can run. It is executed
        /// only when launch was requested and CanExecute returned true for the same selection and
        /// host.
        /// </summary>
        private static void Report(PluginHost host, string label, CommandPresentationContext context, bool launch)
        {
            // The empty case still prints a line, so a content that adds nothing stays visible in
            // the output.
            if (context.Commands.Count == 0)
            {
                Console.WriteLine($"{label}: nothing added");
            }

            foreach (var added in context.Commands)
            {
                var command = added.Command;
                bool canRun = command.CanExecute(null, context.Selection, host, null);
                Console.WriteLine($"{label}: {added.Pane}, group {added.Group} ({added.Layout}): \"{command.LabelTitle}\", id {command.UniqueId}, weight {added.Weight}, can run: {canRun}");
                if (launch && canRun)
                {
                    command.Execute(null, context.Selection, host, null);
                    Console.WriteLine($"{label}: ran \"{command.LabelTitle}\"");
                }
            }
        }
    }
}
