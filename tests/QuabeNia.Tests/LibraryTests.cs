using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using QuabeNia.BimCore.Services.ElementProviders;
using QuabeNia.Common;
using QuabeNia.CommonControls.HelperClasses;
using QuabeNia.ElementExtentions.StorageClasses;
using QuabeNia.Geometry;
using QuabeNia.GeometryAnalyzer.GeometryParsers.CutParsing.Cuts;
using QuabeNia.GeometryAnalyzer.Models;
using QuabeNia.LoggingUtility;
using QuabeNia.LoggingUtility.Enums;
using QuabeNia.Revit.ExcelReader.Utils;
using QuabeNia.Revit.Extentions.Calculate.Heating;
using QuabeNia.Revit.Extentions.Common.Controls;
using QuabeNia.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality;
using QuabeNia.Revit.FramingDimensioning.BusinessLogic.Measure;
using QuabeNia.Revit.FramingDimensioning.BusinessLogic.Measure.Enums;
using QuabeNia.SmartBrowser.Mui;
using QuabeNia.Utilities.Comparers;
using QuabeNia.Wpf.Preload;
using QuabeNia.Wpf.Styles;
using RevitHost;
using Xunit;

namespace QuabeNia.Tests
{
    public class LibraryTests
    {
        // Opening a model first points the user's settings files at the test run's own folder.
        static LibraryTests() => Model.Open();

        private static Document Sample() => Model.Open().ActiveUIDocument.Document;

        private static Line Line(double x1, double y1, double x2, double y2) => Autodesk.Revit.DB.Line.CreateBound(new XYZ(x1, y1, 0), new XYZ(x2, y2, 0));

        [Fact]
        public void ErrorHandlerShowsErrorsWithTheirDescriptionButNotSoftErrors()
        {
            GlobalErrorHandler.Log(LoggingType.SoftError, "minor");
            Assert.False(GlobalErrorHandler.HaveGlobalErrors());
            GlobalErrorHandler.Log(LoggingType.Error, "broken");
            using (var watcher = new DialogWatcher(null, 200))
            {
                Assert.True(GlobalErrorHandler.HaveGlobalErrors());
                Assert.EndsWith("ERROR: broken", watcher.Dialogs.Single());
            }
        }

        [Fact]
        public void ThemesAreAvailableForEachThemeType()
        {
            var themes = new AvailableThemeResources();
            Assert.IsType<CommonTheme>(themes.CommonResources);
            Assert.IsType<LightTheme>(themes.ThemesResources[ThemeType.Light]);
            Assert.IsType<DarkTheme>(themes.ThemesResources[ThemeType.Dark]);
        }

        [Fact]
        public void HelpWindowTextRulesFindReplaceAndParseValidSegments()
        {
            Assert.Equal(400, "400".ToDouble());
            Assert.True(double.IsNaN("wide".ToDouble()));
            Assert.Equal(new[] { "{a}", "{c}" }, "x{a}y{b{c}z{".Valids("{", "}"));
            Assert.Equal("x[a]y{b[c]z{", "x{a}y{b{c}z{".ReplacesValids("{", "}", s => "[" + s.Trim('{', '}') + "]"));
            Assert.Equal("v" + Configuration.AppVersion, Configuration.Current.ParseWords("v{AppVersion}"));
            Configuration.Current.DictionarySet("HelpTest", "WindowSize", "400 800");
            Assert.Equal("400 800", Configuration.Current.DictionaryGet("HelpTest", "WindowSize"));
            Assert.Contains("\"WindowSize\": \"400 800\"", File.ReadAllText(Configuration.Current.FilePath));
            Assert.Null(Configuration.Current.DictionaryGet("HelpTest", "Missing"));
        }

        [Fact]
        public void InsertedElementDataDeletesTheFirstPairOfTheSameElement()
        {
            var doc = Sample();
            Element wall = doc.GetElement(new ElementId(200)), stud = doc.GetElement(new ElementId(210));
            var data = new InsertedElementData();
            data.AddItem(wall, stud);
            var second = data.AddItem(doc.GetElement(new ElementId(201)), stud);
            data.Delete(doc.GetElement(new ElementId(210)));
            Assert.Same(second, data.Items.Single());
        }

        [Fact]
        public void MuiTextsComeFromTheResourceWithDefaultsForMissingKeys()
        {
            Assert.Equal("CNC Export", SmartBrowserMui.GetString("cCNCExport"));
            Assert.Equal("fallback", SmartBrowserMui.GetString("noSuchKey", "fallback"));
            Assert.Equal("Wall 7", SmartBrowserMui.GetString("Wall {0}", new object[] { 7 }));
            using (var form = new Form())
            {
                var label = new Label { Name = "commandAbout" };
                var panel = new Panel { Name = "noSuchKey", Text = "kept" };
                panel.Controls.Add(label);
                form.Controls.Add(panel);
                SmartBrowserMui.SetControlsText(form);
                Assert.Equal(new[] { "About", "kept" }, new[] { label.Text, panel.Text });
            }
        }

        [Fact]
        public void EmptyCutsPrecollectorGivesItsOwnCuts()
        {
            var precollector = new CutsPrecollectorEmpty();
            precollector.Cuts.Add(new CutInfo());
            Assert.Same(precollector.Cuts, precollector.CollectPossibleCuts(null, new List<FaceInfo>()));
        }

        [Fact]
        public void RevitExtentionsDescribeSortAndTranslate()
        {
            var symbol = (FamilySymbol)Sample().GetElement(new ElementId(100));
            Assert.Equal("symbolId=100;Power=1.5;Length=2", new RadiatorSymbolInfo(symbol, 1.5, 2).ToString());
            var rows = new List<ListViewFieldsOrderListClass> { new(null, 0, 2, true), new(null, 1, 0, false) };
            rows.Sort(new ListViewItemSorterForDefaultIndexes());
            Assert.Equal(new[] { 0, 2 }, rows.Select(r => r.defaultIndex));
            try
            {
                Assert.Equal("Other", ListViewFieldsTranslation.TranslateGroupField("Other"));
                Ac.Mui.Localization.Language = "de";
                Assert.Equal("Other.", ListViewFieldsTranslation.TranslateGroupField("Other"));
                Assert.Equal("Phasing", ListViewFieldsTranslation.TranslateGroupField("Phasing"));
            }
            finally
            {
                Ac.Mui.Localization.Language = "en";
            }
        }

        [Fact]
        public void ElementsProviderGivesTheElementsOfItsType()
        {
            Assert.Equal(new long[] { 200, 201, 400, 401 }, new ElementsProviderOfType(typeof(Wall)).Provide(Sample()).Select(e => e.Id.Value).OrderBy(v => v));
        }

        [Fact]
        public void PreloaderLoadsEveryClass()
        {
            Preloader.Load();
        }

        [Fact]
        public void DimensioningMovesLinesAndComparesDirectionsEitherWay()
        {
            var measurement = new MeasurementBase { MeasureLine = Line(0, 0, 2, 0), MeasurementCategoryType = MeasurementCategory.Sloped };
            measurement.MoveTo(new XYZ(1, 1, 0));
            Assert.True(LineUtils.AreLinesEqual(Line(1, 1, 3, 1), measurement.MeasureLine));
            Assert.True(measurement.IsSlopedStrFraming());
            var comparer = new ParallelLinesDirectionEqualityComparer();
            Assert.True(comparer.Equals(Line(0, 0, 1, 1), Line(5, 5, 3, 3)));
            Assert.Equal(comparer.GetHashCode(Line(0, 0, 1, 1)), comparer.GetHashCode(Line(5, 5, 3, 3)));
            Assert.False(comparer.Equals(Line(0, 0, 1, 1), Line(0, 0, 1, -1)));
        }

        [Fact]
        public void ArgumentGivesItsValueThroughTheInterface()
        {
            IArgument<string> argument = new Argument<string>("value");
            Assert.Equal("value", argument.Value);
        }

        [Fact]
        public void JsonDeserializerReadsStringsFilesListsAndUrls()
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, "[{\"Version\":\"2.0\"}]");
            Assert.Equal("2.0", JsonDeserializer<HelpWindow.Help>.DeserializeJsonFromPathList(path).Single().Version);
            File.WriteAllText(path, "{\"Version\":\"3.0\"}");
            Assert.Equal("3.0", JsonDeserializer<HelpWindow.Help>.DeserializeJsonFromPath(path).Version);
            Assert.Equal("3.0", JsonDeserializer<HelpWindow.Help>.DeserializeJsonFromUrl(new Uri(path).AbsoluteUri).Version);
            Assert.Equal("{\"Version\":\"4.0\",\"Url\":null}", JsonDeserializer<HelpWindow.Help>.Serialize(new HelpWindow.Help { Version = "4.0" }));
            Assert.Null(JsonDeserializer<HelpWindow.Help>.DeserializeJson("{bad"));
        }

        [Fact]
        public void LinesAreEqualOnlyWithBothEndsAndNaturalOrderSortsNumbersByValue()
        {
            var comparer = new LineComparer();
            Assert.True(comparer.Equals(Line(0, 0, 1, 0), Line(0, 0, 1, 0)));
            Assert.Equal(comparer.GetHashCode(Line(0, 0, 1, 0)), comparer.GetHashCode(Line(0, 0, 1, 0)));
            Assert.False(comparer.Equals(Line(0, 0, 1, 0), Line(0, 0, 1, 0.01)));
            Assert.Equal(new[] { "L1", "L2", "L10", "M" }, new[] { "L10", "M", "L2", "L1" }.OrderBy(s => s, new AlphanumComparatorIvariantCultureInfo<string>()));
        }
    }
}
