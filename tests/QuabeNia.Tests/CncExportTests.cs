using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using QuabeNia.Revit.Extentions.Utilities;
using QuabeNia.Revit.FramingExtensions4D;
using QuabeNia.Revit.FramingExtensions4D.Classes.Selection;
using Xunit;

namespace QuabeNia.Tests
{
    public class CncExportTests
    {
        private const string HowickT2 = "Howick,TRUSS_NAD\nT2-BC,3657.6,DIMPLE,10,DIMPLE,3647.6\n" +
                                        "T2-TC,3855.4,DIMPLE,10,DIMPLE,3845.4\nT2-W1,1219.2,DIMPLE,10,DIMPLE,1209.2\n";

        private static string Csv(UIApplication uiApp, string name) => File.ReadAllText(Path.Combine(Model.Folder(uiApp), name + ".csv")).Replace("\r\n", "\n");

        [Fact]
        public void HowickTrussExportWritesOneFilePerTrussWithConnectionsMovedInwardAtEnds()
        {
            var uiApp = Model.Open();
            Assert.Equal(Result.Succeeded, Model.Run(uiApp, "CommandExportHowickTruss"));
            Assert.Equal(HowickT2, Csv(uiApp, "T2"));
            Assert.StartsWith("Howick,TRUSS_NAD\nT1-BC,6096,DIMPLE,10,DIMPLE,3048,DIMPLE,6086\n", Csv(uiApp, "T1"));
        }

        [Fact]
        public void MetrollTrussExportUsesMetrollCodes()
        {
            var uiApp = Model.Open();
            Assert.Equal(Result.Succeeded, Model.Run(uiApp, "CommandExportMetrollTruss"));
            Assert.StartsWith("Metroll,TRUSS_NAD\nT2-BC,3657.6,SCREW,15,SCREW,3642.6\n", Csv(uiApp, "T2"));
        }

        [Fact]
        public void TrussExportWithNothingSelectedSaysSoAndCancels()
        {
            var uiApp = Model.Open(m => m["Selection"] = new JArray());
            var dialogs = new List<string>();
            Assert.Equal(Result.Cancelled, Model.Run(uiApp, "CommandExportHowickTruss", dialogs));
            Assert.Equal("CNC Export\nNo frames are in model. Or no frames Selected.", Assert.Single(dialogs));
        }

        [Fact]
        public void TrussExportToParameterFillsCncDataAndWritesNoFile()
        {
            var uiApp = Model.Open();
            Assert.Equal(Result.Succeeded, Model.Run(uiApp, "CommandExportHowickTrussToParameter"));
            Assert.Equal(HowickT2, Model.Parameter(uiApp, 301, "CNC Data").Replace("\r\n", "\n"));
            Assert.StartsWith("Metroll,", Run(Model.Open(), "CommandExportMetrollTrussToParameter", 300, "CNC Data"));
            Assert.False(File.Exists(Path.Combine(Model.Folder(uiApp), "T2.csv")));
        }

        private static string Run(UIApplication uiApp, string action, long id, string parameter)
        {
            Assert.Equal(Result.Succeeded, Model.Run(uiApp, action));
            return Model.Parameter(uiApp, id, parameter);
        }

        [Fact]
        public void ExportThatCannotWriteToOneHostCancelsAndRollsBackTheOthers()
        {
            var uiApp = Model.Open(m => ((JObject)Model.Element(m, 301)["Parameters"]).Remove("CNC Data"));
            Assert.Equal(Result.Cancelled, Model.Run(uiApp, "CommandExportHowickTrussToParameter"));
            Assert.Equal("", Model.Parameter(uiApp, 300, "CNC Data"));
        }

        [Fact]
        public void WallExportWritesOneFilePerWallAndAMemberTouchingNoneHasNoCommands()
        {
            var uiApp = Model.Open();
            Assert.Equal(Result.Succeeded, Model.Run(uiApp, "CommandExportHowickWall"));
            var w1 = Csv(uiApp, "W1").Split('\n');
            Assert.Equal("Howick,WALL_NAD", w1[0]);
            Assert.Equal("W1-BP,3048,DIMPLE,10,DIMPLE,1524,DIMPLE,3038", w1[1]);
            Assert.Equal("W1-S2,2438.4", w1[4]);
            Assert.StartsWith("Metroll,WALL_NAD\nW2-BP,3048,SCREW,15,SCREW,3033\n", Csv(ExportMetrollWalls(), "W2"));
            Assert.False(File.Exists(Path.Combine(Model.Folder(uiApp), "LW1.csv")));
        }

        private static UIApplication ExportMetrollWalls()
        {
            var uiApp = Model.Open();
            Assert.Equal(Result.Succeeded, Model.Run(uiApp, "CommandExportMetrollWall"));
            return uiApp;
        }

        [Fact]
        public void WallExportWithNoWallSelectedSaysSoAndCancels()
        {
            var dialogs = new List<string>();
            Assert.Equal(Result.Cancelled, Model.Run(Model.Open(m => m["Selection"] = new JArray(300)), "CommandExportHowickWall", dialogs));
            Assert.Equal("CNC Export\nNo selected walls", Assert.Single(dialogs));
        }

        [Fact]
        public void WallExportToParameterFillsCncData()
        {
            Assert.StartsWith("Howick,WALL_NAD\nW2-BP,", Run(Model.Open(), "CommandExportHowickWallToParameter", 200, "CNC Data").Replace("\r\n", "\n"));
            Assert.StartsWith("Metroll,WALL_NAD\nW1-BP,", Run(Model.Open(), "CommandExportMetrollWallToParameter", 201, "CNC Data").Replace("\r\n", "\n"));
        }

        [Fact]
        public void ScrewCountsGoToTheHostsAndNoFileIsWritten()
        {
            var uiApp = Model.Open();
            Assert.Equal("11", Run(uiApp, "CommandTrussNumberOfScrews", 300, "Number Of Screws"));
            Assert.Equal("6", Model.Parameter(uiApp, 301, "Number Of Screws"));
            Assert.Equal("10", Run(uiApp, "CommandWallNumberOfScrews", 201, "Number Of Screws"));
            Assert.Empty(Directory.GetFiles(Model.Folder(uiApp), "*.csv"));
        }

        [Fact]
        public void AWallIsChosenOnceThroughItsStudsAndWallsAreOrderedByLevelThenId()
        {
            var uiApp = Model.Open(m => m["Selection"] = new JArray(222, 223, 201, 200, 410));
            GLOBAL_STATE.FRAME_HOST_TYPE = FrameHostType.Wall;
            var walls = WallStudSelectionManager.GetWallsAndFramesFromStudOrWall(uiApp.ActiveUIDocument.Document, uiApp.ActiveUIDocument, "", false, false, false);
            Assert.Equal(new long[] { 201, 200 }, walls.Select(w => w.FrameHost.DirectFrameHost.Id.Value));
            Assert.Equal(new long[] { 201, 200 }, SortUtilities.SortByLevelAndId(walls.AsEnumerable().Reverse().ToList()).Select(w => w.FrameHost.DirectFrameHost.Id.Value));
        }

        [Fact]
        public void AnUnwritableExportFolderSaysSoAndCancels()
        {
            var uiApp = Model.Open(m => m["PathName"] = "missing-folder/model.rvt");
            var dialogs = new List<string>();
            Assert.Equal(Result.Cancelled, Model.Run(uiApp, "CommandExportHowickTruss", dialogs));
            Assert.StartsWith("CNC Export\nThere is no permission to save setting.", Assert.Single(dialogs));
        }
    }
}
