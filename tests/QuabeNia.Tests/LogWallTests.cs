using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using Exporter = QuabeNia.CncUtils.CncExporter;
using QuabeNia.ElementExtentions.StorageClasses.CNC;
using QuabeNia.ElementExtentions.StorageClasses.CNC.DataClasses;
using QuabeNia.Revit.FramingExtensions4D;
using QuabeNia.Revit.FramingExtensions4D.Classes.Selection;
using QuabeNia.Revit.FramingExtensions4D.Forms.CncExporter.DataClasses;
using RevitHost;
using Xunit;

namespace QuabeNia.Tests
{
    public class LogWallTests
    {
        /// <summary>
        /// What the settings window saves, read back as the export reads it, then the log walls collected.
        /// </summary>
        private static Exporter Collect(UIApplication uiApp, CNCExportSettings saved, out CNCExportSettings settings)
        {
            saved.SaveConfig();
            settings = CNCExportSettings.OpenConfig();
            GLOBAL_STATE.FRAME_HOST_TYPE = FrameHostType.LogWall;
            var walls = WallStudSelectionManager.GetWallsAndFramesFromStudOrWall(uiApp.ActiveUIDocument.Document, uiApp.ActiveUIDocument, "", false, false, false);
            var exporter = new Exporter(uiApp);
            exporter.CollectLogsWallFramesData(walls, CncConfigRepositoryDummy.GetCncConfig(CncType.SimpleLogWall), settings);
            return exporter;
        }

        private static Dictionary<string, string> Export(bool sortByWall, bool singleFile)
        {
            var uiApp = Model.Open();
            var exporter = Collect(uiApp, new CNCExportSettings { SortByWall = sortByWall, SingleFile = singleFile, ExportFolder = Model.Folder(uiApp) }, out var settings);
            var files = new List<string>();
            using (new DialogWatcher())
            {
                Assert.True(exporter.CheckWallsForExportForMaxLogLenght(settings));
                if (settings.SortByWall)
                {
                    Assert.True(exporter.CheckLogsForSortByWallsParametersAndSort(settings.SingleFile));
                    exporter.ExportDataByWall(settings, ref files);
                }
                else
                {
                    Assert.True(exporter.CheckLogsForSortByPackParametersAndSort(settings.SingleFile));
                    exporter.ExportDataByPack(settings, ref files);
                }
            }

            return files.ToDictionary(Path.GetFileName, f => File.ReadAllText(f).Replace("\r\n", "\n"));
        }

        [Fact]
        public void LogWallsExportByWallWithNotchesWhereOtherLogsCross()
        {
            var files = Export(true, false);
            Assert.Equal(new[] { "LW1.csv", "LW2.csv" }, files.Keys);
            Assert.Equal("Log,Wall,Pack,mm\nL1,LW1,P1,6705.6,NOTCH,304.8\nL3,LW1,P2,6705.6,NOTCH,304.8\n", files["LW1.csv"]);
            Assert.Equal("Log,Wall,Pack,mm\nL2,LW2,P1,6705.6,NOTCH,304.8\nL10,LW2,P2,6705.6,NOTCH,304.8\n", files["LW2.csv"]);
        }

        [Fact]
        public void LogWallsExportByPackOrToOneFile()
        {
            var byPack = Export(false, false);
            Assert.Equal(new[] { "P1.csv", "P2.csv" }, byPack.Keys);
            Assert.Equal(new[] { "L1", "L2" }, byPack["P1.csv"].Split('\n').Skip(1).Where(l => l != "").Select(l => l.Split(',')[0]));
            var single = Export(true, true);
            Assert.Equal(new[] { "L1", "L3", "L2", "L10" }, single["Walls.csv"].Split('\n').Skip(1).Where(l => l != "").Select(l => l.Split(',')[0]));
        }

        [Fact]
        public void ALogOverTheMaximumOrWithAnEmptyWallOrPackStopsTheExport()
        {
            var uiApp = Model.Open(m =>
            {
                Model.Element(m, 401)["Parameters"]["Mark"] = "";
                Model.Element(m, 413)["Parameters"]["FM_Pack"] = " ";
            });
            var exporter = Collect(uiApp, new CNCExportSettings { MaxLogLength = 6000 }, out var settings);
            using (var watcher = new DialogWatcher(null, 200))
            {
                Assert.False(exporter.CheckWallsForExportForMaxLogLenght(settings));
                Assert.False(exporter.CheckLogsForSortByWallsParametersAndSort(false));
                Assert.False(exporter.CheckLogsForSortByPackParametersAndSort(false));
                Assert.Equal(3, watcher.Dialogs.Count);
                Assert.EndsWith("Log Element Id: 410", watcher.Dialogs[0]);
                Assert.All(watcher.Dialogs.Skip(1), d => Assert.StartsWith("CNC Export\nLog may have empty parameter.", d));
            }
        }

        [Fact]
        public void ExportLogWallWritesThatWallsLogsInSortMarkOrder()
        {
            var uiApp = Model.Open();
            GLOBAL_STATE.FRAME_HOST_TYPE = FrameHostType.LogWall;
            var wall = WallStudSelectionManager.GetWallsAndFramesFromStudOrWall(uiApp.ActiveUIDocument.Document, uiApp.ActiveUIDocument, "", false, false, false)[1];
            var files = new List<string>();
            Assert.True(new Exporter(uiApp).ExportLogWall(wall.FrameHost.DirectFrameHost, wall.Frames[0], CncConfigRepositoryDummy.GetCncConfig(CncType.SimpleLogWall), ref files));
            Assert.Equal("Log,Wall,Pack,mm\nL2,LW2,P1,6705.6,NOTCH,304.8\nL10,LW2,P2,6705.6,NOTCH,304.8\n", File.ReadAllText(files.Single()).Replace("\r\n", "\n"));
        }

        [Fact]
        public void LocationMarksCountRowsFromTheBottomOfEachSelectedLogWall()
        {
            var uiApp = Model.Open();
            Assert.Equal(Result.Succeeded, Model.Run(uiApp, "CommandSetLocationMarks"));
            Assert.Equal(new[] { "LW1-1", "LW1-2", "LW2-1", "LW2-2" }, new long[] { 410, 411, 412, 413 }.Select(id => Model.Parameter(uiApp, id, "FM_LocationMark")));
            var dialogs = new List<string>();
            Assert.Equal(Result.Cancelled, Model.Run(Model.Open(m => m["Selection"] = new JArray(200)), "CommandSetLocationMarks", dialogs));
            Assert.Equal("Set Location Marks\nNo selected walls", dialogs.Single());
        }

        [Fact]
        public void AdditionalCutIsSetWhereATrussLogMeetsAWallLogSkewedNotSquare()
        {
            var uiApp = Model.Open();
            Assert.Equal(Result.Succeeded, Model.Run(uiApp, "CommandSetAdditionalCut"));
            Assert.Equal("1", Model.Parameter(uiApp, 450, "Additional Cut"));
            Assert.Equal("0", Model.Parameter(uiApp, 451, "Additional Cut"));
        }
    }
}
