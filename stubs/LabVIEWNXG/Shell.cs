// Stand-in for LabVIEW NXG's shell: push command content, the presentation contexts it adds commands to, the commands,
// and the resource and long-path helpers they use. LabVIEW NXG is the host and is not rebuilt; this keeps only what the
// USRP Host plug-in and the host's part call.
namespace NationalInstruments.Model
{
    /// <summary>
    /// Something the user can select.
    /// </summary>
    public interface IViewModel
    {
    }
}

namespace NationalInstruments.Design
{
    /// <summary>
    /// The visual a context menu was opened on.
    /// </summary>
    public class PlatformVisual
    {
    }
}

namespace NationalInstruments.Controls.Shell
{
    /// <summary>
    /// The layouts of command groups.
    /// </summary>
    public static class WrapPanelLayoutFactory
    {
        /// <summary>The wrap layout of the configuration pane.</summary>
        public static readonly string ForConfigurationPane = "WrapPanel (configuration pane)";
    }
}

namespace NationalInstruments.Composition
{
    /// <summary>
    /// The host that composed the parts.
    /// </summary>
    public interface ICompositionHost
    {
    }
}

namespace NationalInstruments.Core
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// The parameter a command runs with.
    /// </summary>
    public interface ICommandParameter
    {
    }

    /// <summary>
    /// Loads resources that pack URIs name.
    /// </summary>
    public static class ResourceHelpers
    {
        /// <summary>
        /// Loads the image that <c>pack://application:,,,/ASSEMBLY;component/PATH</c> names from that assembly's resource PATH;
        /// fails when it is missing.
        /// </summary>
        public static byte[] LoadBitmapImage(Uri uri)
        {
            var parts = uri.AbsolutePath.TrimStart('/').Split(new[] { ";component/" }, 2, StringSplitOptions.None);
            using (var stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
            {
                if (stream == null)
                {
                    throw new IOException($"Cannot locate resource '{parts[1]}'.");
                }

                var image = new MemoryStream();
                stream.CopyTo(image);
                return image.ToArray();
            }
        }
    }
}

namespace NationalInstruments.Core.IO
{
    using System.IO;

    /// <summary>
    /// Path operations on long paths.
    /// </summary>
    public static class LongPath
    {
        /// <summary>Combines two paths.</summary>
        public static string Combine(string path1, string path2) => Path.Combine(path1, path2);
    }

    /// <summary>
    /// File operations on long paths.
    /// </summary>
    public static class LongPathFile
    {
        /// <summary>Tells whether the file exists.</summary>
        public static bool Exists(string path) => File.Exists(path);
    }
}

namespace NationalInstruments.Shell
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using NationalInstruments.Composition;
    using NationalInstruments.Core;
    using NationalInstruments.Design;
    using NationalInstruments.Model;

    /// <summary>
    /// The document a command runs in.
    /// </summary>
    public class DocumentEditSite
    {
    }

    /// <summary>
    /// Exports the push command content it is on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportPushCommandContentAttribute : ExportAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportPushCommandContentAttribute"/> class.
        /// </summary>
        public ExportPushCommandContentAttribute()
            : base(typeof(PushCommandContent))
        {
        }
    }

    /// <summary>
    /// Binds a part to the window that the keyword names.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BindsToKeywordAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BindsToKeywordAttribute"/> class.
        /// </summary>
        public BindsToKeywordAttribute(string keyword)
        {
        }
    }

    /// <summary>
    /// Adds commands for the selection, the element and the context menu.
    /// </summary>
    public abstract class PushCommandContent
    {
        /// <summary>Adds the commands for the element.</summary>
        public virtual void CreateCommandContentForElement(ICommandPresentationContext context)
        {
        }

        /// <summary>Adds the commands for the selection.</summary>
        public virtual void CreateCommandContentForSelection(ICommandPresentationContext context)
        {
        }

        /// <summary>Adds the commands of the context menu opened on <paramref name="sourceVisual"/>.</summary>
        public virtual void CreateContextMenuContent(ICommandPresentationContext context, PlatformVisual sourceVisual)
        {
        }
    }

    /// <summary>
    /// Where push command content adds its commands.
    /// </summary>
    public interface ICommandPresentationContext
    {
        /// <summary>Gets the selection.</summary>
        IEnumerable<IViewModel> Selection { get; }

        /// <summary>Adds to the configuration pane until disposed.</summary>
        IDisposable AddConfigurationPaneContent();

        /// <summary>Adds to the group, laid out by the layout, until disposed.</summary>
        IDisposable AddGroup(string group, string layout);

        /// <summary>Adds a command.</summary>
        void Add(ShellSelectionRelayCommand command);
    }

    /// <summary>
    /// A command that runs on the selection.
    /// </summary>
    public sealed class ShellSelectionRelayCommand
    {
        private readonly Action<ICommandParameter, IEnumerable<IViewModel>, ICompositionHost, DocumentEditSite> execute;
        private readonly Func<ICommandParameter, IEnumerable<IViewModel>, ICompositionHost, DocumentEditSite, bool> canExecute;

        /// <summary>
        /// Initializes a new instance of the <see cref="ShellSelectionRelayCommand"/> class.
        /// </summary>
        public ShellSelectionRelayCommand(
            Action<ICommandParameter, IEnumerable<IViewModel>, ICompositionHost, DocumentEditSite> execute,
            Func<ICommandParameter, IEnumerable<IViewModel>, ICompositionHost, DocumentEditSite, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>Gets or sets the command's id.</summary>
        public string UniqueId { get; set; }

        /// <summary>Gets or sets the command's large image.</summary>
        public byte[] LargeImageSource { get; set; }

        /// <summary>Gets or sets the command's label.</summary>
        public string LabelTitle { get; set; }

        /// <summary>Gets or sets the control that shows the command.</summary>
        public string UIType { get; set; }

        /// <summary>Gets or sets whether the command runs on several selected items.</summary>
        public bool SupportsMultipleSelection { get; set; }

        /// <summary>Gets the command's place in its group.</summary>
        public double Weight { get; private set; }

        /// <summary>Sets the command's place in its group.</summary>
        public ShellSelectionRelayCommand SetWeight(double weight)
        {
            Weight = weight;
            return this;
        }

        /// <summary>Tells whether the command can run.</summary>
        public bool CanExecute(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
        {
            return canExecute(parameter, selection, host, site);
        }

        /// <summary>Runs the command.</summary>
        public void Execute(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
        {
            execute(parameter, selection, host, site);
        }
    }

    /// <summary>
    /// A presentation context that keeps what push command content adds: each command with its pane, group and layout.
    /// </summary>
    public class CommandPresentationContext : ICommandPresentationContext
    {
        private string pane;
        private string group;
        private string layout;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandPresentationContext"/> class over the selection.
        /// </summary>
        public CommandPresentationContext(IEnumerable<IViewModel> selection)
        {
            Selection = selection;
        }

        /// <inheritdoc />
        public IEnumerable<IViewModel> Selection { get; }

        /// <summary>Gets the commands added, in order, with where they were added and their weight then.</summary>
        public IList<(string Pane, string Group, string Layout, ShellSelectionRelayCommand Command, double Weight)> Commands { get; } =
            new List<(string Pane, string Group, string Layout, ShellSelectionRelayCommand Command, double Weight)>();

        /// <inheritdoc />
        public IDisposable AddConfigurationPaneContent()
        {
            pane = "Configuration pane";
            return new Scope(() => pane = null);
        }

        /// <inheritdoc />
        public IDisposable AddGroup(string group, string layout)
        {
            this.group = group;
            this.layout = layout;
            return new Scope(() => this.group = this.layout = null);
        }

        /// <inheritdoc />
        public void Add(ShellSelectionRelayCommand command) => Commands.Add((pane, group, layout, command, command.Weight));

        private sealed class Scope : IDisposable
        {
            private readonly Action end;

            public Scope(Action end)
            {
                this.end = end;
            }

            public void Dispose() => end();
        }
    }

    /// <summary>
    /// The presentation context of a context menu, opened on a view model.
    /// </summary>
    public class CreateContextMenuRoutedEventArgs : CommandPresentationContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateContextMenuRoutedEventArgs"/> class.
        /// </summary>
        public CreateContextMenuRoutedEventArgs(IEnumerable<IViewModel> selection, IViewModel viewModelSource)
            : base(selection)
        {
            ViewModelSource = viewModelSource;
        }

        /// <summary>Gets the view model the menu was opened on.</summary>
        public IViewModel ViewModelSource { get; }
    }
}
