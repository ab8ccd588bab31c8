/*
 * Checks that the plug-in's one push-command content offers the Host Setup Tool command only for a
 * USRP device or module selection, and that the command launches the utilities named in the
 * registry. Place builds a catalog item into a view model, and Present runs
 * CreateCommandContentForSelection on a context for the selection. The last test points Mono's
 * registry at a temporary folder, then checks CanExecute and Execute step by step as the key, the
 * script and its execute bit appear.
 */
namespace NationalInstruments.UsrpHost.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Microsoft.Win32;
    using NationalInstruments.Composition;
    using NationalInstruments.Controls.Shell;
    using NationalInstruments.Design;
    using NationalInstruments.MetaDiagram.Design;
    using NationalInstruments.Model;
    using NationalInstruments.Shell;
    using NationalInstruments.SourceModel;
    using NationalInstruments.SystemDiagram.Design;
    using NationalInstruments.UsrpHost.SystemDesign.plugin;
    using Xunit;

    public class HostSetupToolTests
    {
        private readonly PluginHost host = new PluginHost(typeof(LocalizedStrings).Assembly);

        [Fact]
        public void UsrpDeviceSelectionGetsTheCommandInTheAdvancedGroup()
        {
            // A device selection yields exactly one command.
            var added = Assert.Single(Present(Place("NIUSRP2920")).Commands);

            // The command goes into the configuration pane's advanced group with weight 0.06.
            Assert.Equal(
                ("Configuration pane", AdvancedCommands.Group, WrapPanelLayoutFactory.ForConfigurationPane, 0.06),
                (added.Pane, added.Group, added.Layout, added.Weight));
            Assert.Equal(("Launch the Host Setup Tool", "UsrpHost:LaunchLaunchCfgToolCommand"), (added.Command.LabelTitle, added.Command.UniqueId));
            Assert.NotEmpty(added.Command.LargeImageSource);
        }

        [Theory]
        [InlineData("UsrpHost.UsrpHostPxiModuleUsrpHost")]
        [InlineData("UsrpHost.UsrpHostDesktopModuleUsrpHost")]
        public void PxiAndDesktopModuleSelectionsGetTheCommand(string kind)
        {
            // These modules are not built from the catalog; a ProcessElement is made directly from
            // the host's kind of that name in the plug-in's system-model namespace.
            var kindName = KindName.Get(kind, "http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel");
            var module = new SystemDocumentContentViewModel(new ProcessElement(kindName, host.Kinds[kindName], null, "module"));

            Assert.Equal("UsrpHost:LaunchLaunchCfgToolCommand", Assert.Single(Present(module).Commands).Command.UniqueId);
        }

        [Fact]
        public void ConnectorSelectionMixedSelectionEmptySelectionAndContextMenuGetNothing()
        {
            // A lone connector, a device mixed with a connector, and an empty selection each add
            // no command.
            Assert.Empty(Present(Place("desktopConnectorDefinition")).Commands);
            Assert.Empty(Present(Place("NIUSRP2920"), Place("desktopConnectorDefinition")).Commands);
            Assert.Empty(Present().Commands);

            var placed = Place("NIUSRP2900");
            // The context menu gets no command even for a device.
            var contextMenu = new CreateContextMenuRoutedEventArgs(new[] { placed }, placed);
            Content.CreateContextMenuContent(contextMenu, new PlatformVisual());
            Assert.Empty(contextMenu.Commands);
        }

        [Fact]
        public void CommandRunsTheUtilitiesThatTheRegistryNames()
        {
            // The "N" format gives 32 digits without hyphens, so each run gets its own folder.
            var folder = Path.Combine(Path.GetTempPath(), "usrp-host-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // MONO_REGISTRY_PATH moves Mono's registry emulation into the folder, so the key
            // written below stays inside the test folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));
            try
            {
                var selection = Present(Place("NIUSRP2900"));
                var command = Assert.Single(selection.Commands).Command;
                // No utilities key exists yet, so the command cannot run.
                Assert.False(command.CanExecute(null, selection.Selection, host, null));

                using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(@"SOFTWARE\National Instruments\NI-USRP\utilities"))
                {
                    key.SetValue("Path", folder);
                }

                // The key names the folder, but USRP-utils.exe is not there yet.
                Assert.False(command.CanExecute(null, selection.Selection, host, null));

                var utilities = Path.Combine(folder, "USRP-utils.exe");
                // When run, the script creates a "started" file next to itself, which is what the
                // test waits for.
                File.WriteAllText(utilities, "#!/bin/sh\ntouch \"$(dirname \"$0\")/started\"\n");
                // The file only has to exist; it is not yet executable.
                Assert.True(command.CanExecute(null, selection.Selection, host, null));
                // The test would fail here if Execute threw.
                command.Execute(null, selection.Selection, host, null); // not executable: fails to start, passed over

                // WaitForExit makes sure the execute bit is set before the command runs again.
                Process.Start("chmod", "+x \"" + utilities + "\"").WaitForExit();
                command.Execute(null, selection.Selection, host, null);
                var started = Path.Combine(folder, "started");
                // The launched process runs on its own, so the test polls at most 100 times, 100
                // ms apart, about 10 seconds in all.
                for (int wait = 0; wait < 100 && !File.Exists(started); wait++)
                {
                    Thread.Sleep(100);
                }

                Assert.True(File.Exists(started));
            }
            finally
            {
                // The recursive delete removes the registry folder, the script and the marker
                // together.
                Directory.Delete(folder, recursive: true);
            }
        }

        /// <summary>
        /// Assert.Single also checks that the plug-in exports exactly one push-command content.
        /// </summary>
        private PushCommandContent Content => Assert.Single(host.PushCommandContents);

        private SystemDocumentContentViewModel Place(string item)
        {
            return new SystemDocumentContentViewModel(host.Build(host.Catalog.Single(e => e.Name.LocalName == item)));
        }

        private CommandPresentationContext Present(params IViewModel[] selection)
        {
            // With no arguments, params gives an empty selection.
            var context = new CommandPresentationContext(selection);
            Content.CreateCommandContentForSelection(context);
            return context;
        }
    }
}
