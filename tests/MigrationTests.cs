/*
 * Runs host.Migrate on XML files that OldFile builds with the old system-model namespace, and
 * checks the schemas the plug-in declares. A Project root is rewritten to the new namespace,
 * USRP-2920 and USRP-2932 becoming NIUSRP2920 and NIUSRP2932, and the added namespace is reported.
 * A SourceFile root is left unchanged and nothing is reported.
 */
namespace NationalInstruments.UsrpHost.Tests
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using NationalInstruments.Composition;
    using NationalInstruments.UsrpHost.SystemDesign.plugin;
    using Xunit;

    public class MigrationTests
    {
        private const string OldNamespace = "http://www.ni.com/SystemDesigner/UsrpHost/SystemModel";
        private const string NewNamespace = "http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemModel";
        private static readonly XNamespace PlatformFramework = "http://www.ni.com/PlatformFramework";
        private static readonly XNamespace SystemModelCore = "http://www.ni.com/SystemDesigner/SystemModelCore";

        private readonly PluginHost host = new PluginHost(typeof(LocalizedStrings).Assembly);

        [Fact]
        public void OldProjectFileIsMigratedInFull()
        {
            var root = OldFile("Project");

            // root is passed by ref because Migrate may replace the element; the result tells
            // whether anything changed.
            Assert.True(host.Migrate(ref root, out var addedNamespaces));

            // Only the new namespace is added, at version 18.0.0.0.
            Assert.Equal(new[] { (NewNamespace, new Version(18, 0, 0, 0)) }, addedNamespaces.Select(a => (a.Key, a.Value)));
            Assert.Equal(NewNamespace, (string)root.Element(PlatformFramework + "ParsableNamespace").Attribute("Name"));
            // The process name has the form {namespace}item]item, and both of its halves are
            // renamed.
            Assert.Equal("{" + NewNamespace + "}NIUSRP2920]NIUSRP2920", (string)root.Element(SystemModelCore + "Process").Attribute("Name"));
            // The instances keep their document order.
            Assert.Equal(
                new[] { "{" + NewNamespace + "}NIUSRP2920", "{" + NewNamespace + "}NIUSRP2932" },
                root.Elements(SystemModelCore + "Instance").Select(e => (string)e.Attribute("Source")));
        }

        [Fact]
        public void FileThatIsNotAProjectFileIsLeftAsItIs()
        {
            var root = OldFile("SourceFile");
            // The XElement copy constructor makes a deep copy to compare against after Migrate.
            var original = new XElement(root);

            Assert.False(host.Migrate(ref root, out var addedNamespaces));

            Assert.Empty(addedNamespaces);
            // DeepEquals compares names, attributes and content, so any change at all would fail.
            Assert.True(XNode.DeepEquals(original, root));
        }

        [Fact]
        public void SchemasDeclareTheirNamespacesFeatureSetsAndVersions()
        {
            var schemas = host.Schemas.Select(s => (s.NamespaceName, s.FeatureSetName, s.Version, s.OldestCompatibleVersion));

            // The schemas are sorted so the check does not rest on the order the host returns them
            // in; only the old namespace has no oldest compatible version.
            Assert.Equal(
                new[]
                {
                    (OldNamespace, "USRP Host Support for System Designer", new Version(18, 0, 0, 0), (Version)null),
                    ("http://www.ni.com/UsrpHost.SystemDesign.plugin/SystemDiagram", "USRP Host (System Diagram)", new Version(5, 1, 0, 0), new Version(5, 1, 0, 0)),
                    (NewNamespace, "USRP Host", new Version(5, 1, 0, 0), new Version(5, 1, 0, 0)),
                },
                schemas.OrderBy(s => s.NamespaceName));
        }

        /// <summary>
        /// rootName picks the kind of file: "Project" is migrated and "SourceFile" is not, while
        /// the content stays the same.
        /// </summary>
        private static XElement OldFile(string rootName)
        {
            return new XElement(
                PlatformFramework + rootName,
                new XElement(PlatformFramework + "ParsableNamespace", new XAttribute("Name", OldNamespace)),
                new XElement(SystemModelCore + "Process", new XAttribute("Name", "{" + OldNamespace + "}USRP-2920]USRP-2920")),
                new XElement(SystemModelCore + "Instance", new XAttribute("Source", "{" + OldNamespace + "}USRP-2920")),
                new XElement(SystemModelCore + "Instance", new XAttribute("Source", "{" + OldNamespace + "}USRP-2932")));
        }
    }
}
