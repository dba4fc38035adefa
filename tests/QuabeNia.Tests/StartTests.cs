using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.UI;
using QuabeNia.CncExporter;
using QuabeNia.CncExporter.Applications;
using QuabeNia.CncExporter.Commands;
using QuabeNia.LoggingUtility;
using QuabeNia.Revit.Extentions.AppVerCheckUtils;
using RevitHost;
using Xunit;

namespace QuabeNia.Tests
{
    public class StartTests
    {
        private const string NoAddress = "Name=\"VersionCheckUrl\" Value=\"\"";

        private static PulldownButton Start(UIControlledApplication app)
        {
            Assert.Equal(Result.Succeeded, new StartUp().OnStartup(app));
            return (PulldownButton)app.GetRibbonPanels("QuabeNia").Single().GetItems().Single();
        }

        private static string Served(string answer)
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");
            File.WriteAllText(path, answer);
            return "Name=\"VersionCheckUrl\" Value=\"" + new System.Uri(path).AbsoluteUri + "\"";
        }

        [Fact]
        public void StartUpBuildsTheDefaultRibbonUnderThePackageTab()
        {
            var app = new UIControlledApplication();
            var pulldown = Start(app);
            Assert.Equal(new[] { "QuabeNia" }, app.RibbonTabs);
            Assert.Equal("CNC Exporter", pulldown.ItemText);
            Assert.Equal(new[] { "Set Additional Cut", "Export Simple Log Wall", "E-Help", "About" }, pulldown.GetItems().Select(b => b.ItemText));
            Assert.Equal(typeof(CommandSetAdditionalCut).FullName, pulldown.GetItems()[0].ClassName);
            Assert.Equal(CncExporter.Properties.Resources.cnc32.GetPixel(0, 0), pulldown.LargeImage.GetPixel(0, 0));
        }

        [Fact]
        public void ANewerVersionServedAddsTheUpdateButtonAndImage()
        {
            var defaultUrl = commandUpdate.UpdateUrl;
            Model.WithPackage(NoAddress, Served("{\"Version\":\"1.0.1\",\"Url\":\"file:///tmp/update\"}"), () =>
            {
                var pulldown = Start(new UIControlledApplication());
                Assert.Equal("Update QuabeNia CNC Tools", pulldown.GetItems().Last().ItemText);
                Assert.Equal(CncExporter.Properties.Resources.RecommendedUpdate32.GetPixel(0, 0), pulldown.LargeImage.GetPixel(0, 0));
                Assert.Equal("file:///tmp/update", commandUpdate.GetUpdateURL());
            });
            commandUpdate.UpdateUrl = defaultUrl;
        }

        [Theory]
        [InlineData(NoAddress)]
        [InlineData("Name=\"VersionCheckUrl\" Value=\"file:///no/such/file.json\"")]
        [InlineData("{bad")]
        [InlineData("{\"Version\":\"1.0.0\",\"Url\":\"file:///tmp/update\"}")]
        public void VersionCheckFindsNoUpdateWithoutAddressOnABadAnswerOrTheSameVersion(string answer)
        {
            Model.WithPackage(NoAddress, answer.StartsWith("Name=") ? answer : Served(answer), () =>
            {
                string url = "unchanged";
                Assert.False(VersionCheck.IsUpdateRequiredForCurrentBuild("CncExporter", ref url, "QuabeNiaCncTools", 0, 1, 0));
                Assert.Equal("unchanged", url);
            });
        }

        [Theory]
        [InlineData("Id=\"CncExporter\"", "Id=\"OtherTool\"")]
        [InlineData("VersionMinor=\"0\"", "VersionMinor=\"3\"")]
        [InlineData("<Package ", "<Broken ")]
        public void APackageFileForAnotherComponentOrVersionOrUnreadableFailsTheStart(string from, string to)
        {
            Model.WithPackage(from, to, () =>
            {
                Assert.False(CheckCurrentPackageAndSoftware.Check());
                Assert.Equal(Result.Failed, new StartUp().OnStartup(new UIControlledApplication()));
            });
            using (var watcher = new DialogWatcher(null, 200))
            {
                Assert.True(GlobalErrorHandler.HaveGlobalErrors());
                Assert.Contains("HARD ERROR: The package", watcher.Dialogs.Single());
            }

            Assert.False(GlobalErrorHandler.HaveGlobalErrors());
        }

        [Fact]
        public void AboutShowsPackageVersionsComponentAndAboutText()
        {
            string message = "";
            using (var watcher = new DialogWatcher(null, 200))
            {
                Assert.Equal(Result.Succeeded, new commandAbout().Execute(new ExternalCommandData(), ref message, null));
                var about = watcher.Dialogs.Single().Split('\n');
                Assert.Equal(new[] { "About", "QuabeNia CNC Exporter", "Package: QuabeNia CNC Tools 1.0.0", "Installed: 1.0.0.0", "Component: CncExporter", "" }, about.Take(6));
                Assert.StartsWith("Version: @Product.Version@", about[6]);
            }
        }

        [Fact]
        public void HelpAndUpdateAddressesComeFromTheComponentElseTheDefaults()
        {
            Assert.Equal("http://www.cnc-tools.example/CNC-Export-E-Help-001/", commandEHelp.GetHelpURL());
            Assert.Equal("http://www.cnc-tools.example/BIM-Tree-download-page-001/", commandUpdate.GetUpdateURL());
            Model.WithPackage("<Parameter Name=\"AppShortName\"", "<Parameter Name=\"EHelpUrl\" Value=\"file:///help\" /><Parameter Name=\"UpdateUrl\" Value=\"file:///update\" /><Parameter Name=\"AppShortName\"", () =>
            {
                Assert.Equal("file:///help", commandEHelp.GetHelpURL());
                Assert.Equal("file:///update", commandUpdate.GetUpdateURL());
            });
        }

        [Fact]
        public void ACncCommandEndsAtTheLicenceRefusalWithoutRunningItsAction()
        {
            var uiApp = Model.Open();
            string message = "";
            using (var watcher = new DialogWatcher(null, 200))
            {
                new CommandExportHowickTrussToParameter().Execute(new ExternalCommandData { Application = uiApp }, ref message, null);
                Assert.Equal("CNC Export\nThere is no permission to use this tool.\n\nPlease ask your management to contact the vendor for permission", watcher.Dialogs.Single());
            }

            Assert.Equal("", Model.Parameter(uiApp, 300, "CNC Data"));
        }
    }
}
