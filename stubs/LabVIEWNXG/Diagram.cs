// Stand-in for LabVIEW NXG's diagrams: palette and help metadata of catalog items, and the system diagram's selection.
// LabVIEW NXG is the host and is not rebuilt; this keeps only what the USRP Host plug-in and the host's part call.
// A display name key is looked up in the resources <assembly name>.LocalizedStrings of the assembly that holds the class it is on.
namespace NationalInstruments.MetaDiagram.SourceModel
{
    using System;
    using System.Reflection;
    using System.Resources;

    /// <summary>
    /// How a catalog item or a palette category shows in the palette.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WithPaletteDisplayInfoMetadataAttribute : Attribute
    {
        private readonly Type owner;
        private readonly string displayNameKey;

        /// <summary>
        /// Initializes a new instance of the <see cref="WithPaletteDisplayInfoMetadataAttribute"/> class for the class it is on,
        /// with the key of its display name.
        /// </summary>
        public WithPaletteDisplayInfoMetadataAttribute(Type owner, string displayNameKey)
        {
            this.owner = owner;
            this.displayNameKey = displayNameKey;
        }

        /// <summary>Gets or sets the small icon.</summary>
        public string SmallIconPath { get; set; }

        /// <summary>Gets or sets the palette icon.</summary>
        public string PaletteIconPath { get; set; }

        /// <summary>Gets or sets the category the entry sits under.</summary>
        public Type ParentCategory { get; set; }

        /// <summary>Gets or sets the entry's place in its category.</summary>
        public double Weight { get; set; }

        /// <summary>
        /// Gets the display name, localized through the owner's assembly.
        /// </summary>
        public string DisplayName => new ResourceManager(owner.Assembly.GetName().Name + ".LocalizedStrings", owner.Assembly).GetString(displayNameKey);

        /// <summary>
        /// Gets the display name of <see cref="ParentCategory"/>.
        /// </summary>
        public string ParentCategoryDisplayName => ParentCategory.GetCustomAttribute<WithPaletteDisplayInfoMetadataAttribute>().DisplayName;
    }

    /// <summary>
    /// The icons of a catalog item on the diagram.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WithDiagramIconsMetadataAttribute : Attribute
    {
        /// <summary>Gets or sets the search icon.</summary>
        public string SearchIconPath { get; set; }

        /// <summary>Gets or sets the parts-view icon.</summary>
        public string PartsViewIconPath { get; set; }

        /// <summary>Gets or sets the icon-view icon.</summary>
        public string IconViewIconPath { get; set; }
    }
}

namespace NationalInstruments.SystemDiagram.SourceModel
{
    using System;

    /// <summary>
    /// The help topic of a catalog item.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WithContextHelpMetadataAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WithContextHelpMetadataAttribute"/> class.
        /// </summary>
        public WithContextHelpMetadataAttribute(string symbolicModel, string symbolicHelpTopicType)
        {
            SymbolicModel = symbolicModel;
            SymbolicHelpTopicType = symbolicHelpTopicType;
        }

        /// <summary>Gets the model the topic is about.</summary>
        public string SymbolicModel { get; }

        /// <summary>Gets the kind of topic.</summary>
        public string SymbolicHelpTopicType { get; }
    }

    /// <summary>
    /// The examples of a catalog item.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WithExampleIdentifierMetadataAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WithExampleIdentifierMetadataAttribute"/> class.
        /// </summary>
        public WithExampleIdentifierMetadataAttribute(string exampleIdentifier)
        {
            ExampleIdentifier = exampleIdentifier;
        }

        /// <summary>Gets the examples' id.</summary>
        public string ExampleIdentifier { get; }
    }
}

namespace NationalInstruments.SystemDiagram.Design
{
    using System.Collections.Generic;
    using System.Linq;
    using NationalInstruments.Model;
    using NationalInstruments.SourceModel;

    /// <summary>
    /// Something selected that holds a system-model process.
    /// </summary>
    public interface IProvideSystemDocumentContent
    {
        /// <summary>Gets the process.</summary>
        IProcess SystemModelContent { get; }
    }

    /// <summary>
    /// The view model of a process placed on a system diagram.
    /// </summary>
    public interface ISystemDocumentContentViewModel : IProvideSystemDocumentContent, IViewModel
    {
    }

    /// <summary>
    /// A process placed on a system diagram.
    /// </summary>
    public sealed class SystemDocumentContentViewModel : ISystemDocumentContentViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemDocumentContentViewModel"/> class.
        /// </summary>
        public SystemDocumentContentViewModel(IProcess systemModelContent)
        {
            SystemModelContent = systemModelContent;
        }

        /// <inheritdoc />
        public IProcess SystemModelContent { get; }
    }

    /// <summary>
    /// Reads the system diagram's selection.
    /// </summary>
    public static class SystemDiagramCommandHelpers
    {
        /// <summary>
        /// Gets the system-model processes that the selection holds.
        /// </summary>
        public static IEnumerable<IProcess> GetSelectedSystemModelContents(IEnumerable<IViewModel> selection)
        {
            return selection.OfType<IProvideSystemDocumentContent>().Select(x => x.SystemModelContent).ToList();
        }
    }
}

namespace NationalInstruments.MetaDiagram.Design
{
    /// <summary>
    /// The advanced commands' group.
    /// </summary>
    public static class AdvancedCommands
    {
        /// <summary>The group.</summary>
        public static readonly string Group = "Advanced";
    }
}
