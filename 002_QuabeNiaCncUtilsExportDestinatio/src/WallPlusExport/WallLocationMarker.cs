using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using QuabeNia.Revit.FramingExtensions4D;
using QuabeNia.Revit.FramingExtensions4D.Classes.Selection;
using QuabeNia.Utilities.Extensions;
using Localization = Ac.Mui.Localization;

namespace QuabeNia.CncUtils.WallPlusExport
{
    public static class WallLocationMarker
    {
        public const string LocationMarkParameter = "FM_LocationMark";

        /// <summary>
        /// For the selected log walls, each log gets "FM_LocationMark" = the wall's mark + "-" + its row counted
        /// from the bottom (1 for the lowest). True when any was set.
        /// </summary>
        public static bool MarkWallLogs(UIApplication uiApp)
        {
            var uidoc = uiApp.ActiveUIDocument;
            GLOBAL_STATE.FRAME_HOST_TYPE = FrameHostType.LogWall;
            var walls = WallStudSelectionManager.GetWallsAndFramesFromStudOrWall(uidoc.Document, uidoc, "", false, false, false);
            if (walls.Count == 0)
            {
                MessageBox.Show(Localization.GetString("messageNoWallsSelected"), Localization.GetString("CommandSetLocationMarks"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            bool marked = false;
            foreach (var wallAndFrames in walls)
            {
                var mark = wallAndFrames.FrameHost.DirectFrameHost.GetParameterValueString(CncExporter.MarkParameter);
                var logs = CncExporter.Logs(wallAndFrames.Frames.SelectMany(f => f.GetAllFrameBeams(uidoc.Document)))
                    .Where(l => l.Location is LocationCurve)
                    .ToList();
                var rows = logs.Select(Bottom).Distinct().OrderBy(z => z).ToList();
                foreach (var log in logs)
                {
                    marked |= log.SetParameterValue(LocationMarkParameter, mark + "-" + (rows.IndexOf(Bottom(log)) + 1));
                }
            }

            return marked;
        }

        private static double Bottom(FamilyInstance log)
        {
            var curve = ((LocationCurve)log.Location).Curve;
            return Math.Round(Math.Min(curve.GetEndPoint(0).Z, curve.GetEndPoint(1).Z), 3);
        }
    }
}
