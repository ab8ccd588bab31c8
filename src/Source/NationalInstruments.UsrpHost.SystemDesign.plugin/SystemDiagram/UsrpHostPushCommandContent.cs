/*
 * Adds a button to the configuration pane that starts an external configuration tool. The button
 * appears when every selected system-model item is of one single kind among the three USRP host
 * module kinds checked. The element, selection and context-menu overrides all run their base
 * behaviour first and then call CreateCommandContent, which filters the selection. The shared
 * static command finds the tool's executable through the registry. It enables itself only when
 * that file exists, and starts the tool maximized, ignoring a Win32Exception.
 */
namespace NationalInstruments.UsrpHost.SystemDesign.plugin.SystemDiagram
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using Microsoft.Win32;

    using NationalInstruments;
    using NationalInstruments.Composition;
    using NationalInstruments.Controls.Shell;
    using NationalInstruments.Core;
    using NationalInstruments.Core.IO;
    using NationalInstruments.Design;
    using NationalInstruments.MetaDiagram.Design;
    using NationalInstruments.MetaDiagram.SourceModel;
    using NationalInstruments.Model;
    using NationalInstruments.Shell;
    using NationalInstruments.SourceModel;
    using NationalInstruments.SystemDiagram.Design;
    using NationalInstruments.UsrpHost.SystemDesign.plugin.SystemModel;

    [ExportPushCommandContent]
    [BindsToKeyword("StudioWindow")]
    internal class UsrpHostPushCommandContent : PushCommandContent
    {
        /// <summary>
        /// Weight passed to SetWeight for the launch button in each of the three kind branches.
        /// </summary>
        private const double ConfigurationCommandWeight = 0.06;

        #region Implement default push command behavior
        public override void CreateCommandContentForElement(ICommandPresentationContext context)
        {
            base.CreateCommandContentForElement(context);

            this.CreateCommandContent(context, forContextMenu: false);
        }

        public override void CreateCommandContentForSelection(ICommandPresentationContext context)
        {
            base.CreateCommandContentForSelection(context);

            this.CreateCommandContent(context, forContextMenu: false);
        }

        public override void CreateContextMenuContent(ICommandPresentationContext context, PlatformVisual sourceVisual)
        {
            base.CreateContextMenuContent(context, sourceVisual);

            // A context menu gets plugin content only when it comes from
            // CreateContextMenuRoutedEventArgs whose view model is a system document view model.
            // Other sources get just the base content.
            var routedEventArgs = context as CreateContextMenuRoutedEventArgs;
            if (routedEventArgs != null && routedEventArgs.ViewModelSource is ISystemDocumentContentViewModel)
            {
                this.CreateCommandContent(context, forContextMenu: true);
            }
        }

        private void CreateCommandContent(ICommandPresentationContext context, bool forContextMenu)
        {
            var selectedContents = SystemDiagramCommandHelpers.GetSelectedSystemModelContents(context.Selection);
            // This early return matters because All() on an empty sequence is true. Without it, an
            // empty selection would pass all three kind checks below and add the button three
            // times.
            if (!selectedContents.Any())
            {
                return;
            }

            if (forContextMenu)
            {
                // There are currently no commands on the Usrp contextmenu.
                return;
            }

            // Each branch needs every selected item to be the same kind. A mixed selection, for
            // example one Pxi and one Desktop module, fails all three tests and gets no button.
            if (selectedContents.All(sc => sc.IsKind<UsrpHostPxiModuleKind>()))
            {
                // OfType drops items that do not provide system-document content. A selection with
                // none of them passes, and otherwise each provider must also be a system document
                // view model.
                if (context.Selection.OfType<IProvideSystemDocumentContent>().All(x => x is ISystemDocumentContentViewModel))
                {
                    // The nested using blocks place the button inside the AdvancedCommands group
                    // of the configuration pane content, laid out by the configuration-pane wrap
                    // panel factory.
                    using (context.AddConfigurationPaneContent())
                    {
                        using (context.AddGroup(AdvancedCommands.Group, WrapPanelLayoutFactory.ForConfigurationPane))
                        {
                            context.Add(LaunchLaunchCfgToolCommand.SetWeight(ConfigurationCommandWeight));
                        }
                    }
                }
            }

            if (selectedContents.All(sc => sc.IsKind<UsrpHostDeviceModuleKind>()))
            {
                if (context.Selection.OfType<IProvideSystemDocumentContent>().All(x => x is ISystemDocumentContentViewModel))
                {
                    using (context.AddConfigurationPaneContent())
                    {
                        using (context.AddGroup(AdvancedCommands.Group, WrapPanelLayoutFactory.ForConfigurationPane))
                        {
                            context.Add(LaunchLaunchCfgToolCommand.SetWeight(ConfigurationCommandWeight));
                        }
                    }
                }
            }

            if (selectedContents.All(sc => sc.IsKind<UsrpHostDesktopModuleKind>()))
            {
                if (context.Selection.OfType<IProvideSystemDocumentContent>().All(x => x is ISystemDocumentContentViewModel))
                {
                    using (context.AddConfigurationPaneContent())
                    {
                        using (context.AddGroup(AdvancedCommands.Group, WrapPanelLayoutFactory.ForConfigurationPane))
                        {
                            context.Add(LaunchLaunchCfgToolCommand.SetWeight(ConfigurationCommandWeight));
                        }
                    }
                }
            }
        }

        // The method will return the LaunchCfgTool's executable path, built from the installation path read from the registry.
        private static string GetLaunchCfgToolExecutablePath()
        {
            // The 32-bit registry view is read under the local machine hive. The Path value gives
            // the install folder, and ResolveExecutable joins it with the executable file name.
            return ResolveExecutable(RegistryHive.LocalMachine, RegistryView.Registry32,
                                 @"SOFTWARE\National Instruments\NI-USRP\utilities", @"Path", @"USRP-utils.exe");
        }

        /// <summary>
        /// Static, so one command object serves every instance of this content class.
        /// CanLaunchLaunchCfgTool decides whether it is enabled, and it does not accept a multiple
        /// selection.
        /// </summary>
        internal static readonly ShellSelectionRelayCommand LaunchLaunchCfgToolCommand = new ShellSelectionRelayCommand(LaunchLaunchCfgTool, CanLaunchLaunchCfgTool)
        {
            UniqueId = "UsrpHost:LaunchLaunchCfgToolCommand",
            LargeImageSource = ResourceHelpers.LoadBitmapImage(new Uri("pack://application:,,,/NationalInstruments.UsrpHost.SystemDesign.plugin;component/LaunchCfgTool_32x32.png")),
            LabelTitle = LocalizedStrings.Launch_Cfg_Tool,
            UIType = "button",
            SupportsMultipleSelection = false
        };

        private static void LaunchLaunchCfgTool(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
        {            
            // The path is resolved again at launch time rather than cached. With UseShellExecute
            // false, FileName is started directly as an executable.
            LaunchProcess(new ProcessStartInfo()
            {
                FileName = GetLaunchCfgToolExecutablePath(),
                WindowStyle = ProcessWindowStyle.Maximized,
                UseShellExecute = false
            });
        }

        private static bool CanLaunchLaunchCfgTool(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
        {
            // This reads the registry on every query and enables the button only if a file exists
            // at the resolved path.
            return LongPathFile.Exists(GetLaunchCfgToolExecutablePath());
        }

        private static string ResolveExecutable(RegistryHive hive, RegistryView view, string key, string value, string executable)
        {
            // OpenSubKey returns null when the key is absent, and installationPath is then empty.
            var root = RegistryKey.OpenBaseKey(hive, view).OpenSubKey(key);
            string installationPath = root != null ? (string)root.GetValue(value) : string.Empty;
            // A null or empty installationPath comes back unchanged: null when the Path value is
            // missing, empty when the key is missing. An empty executable also returns just the
            // folder. For example, a Path of installDir with executable name exe gives installDir
            // joined with exe.
            return string.IsNullOrEmpty(installationPath) || string.IsNullOrEmpty(executable) ? installationPath :
                   LongPath.Combine(installationPath, executable);
        }

        private static void LaunchProcess(ProcessStartInfo processStartInfo)
        {
            // Only Win32Exception is caught, which Process.Start throws when the operating system
            // cannot start the file. Any other exception reaches the caller.
            try
            {
                Process.Start(processStartInfo);
            }
            catch (Win32Exception)
            {
                // Suppress the exception caused by the external process
            }
        }
        #endregion
    }
}
