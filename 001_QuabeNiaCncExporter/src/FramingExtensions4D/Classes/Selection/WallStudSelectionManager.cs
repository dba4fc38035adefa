using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using QuabeNia.ElementUtils.StorageClasses;
using QuabeNia.Revit.FramingExtensions4D.Classes.DataClasses;

namespace QuabeNia.Revit.FramingExtensions4D.Classes.Selection
{
    public static class WallStudSelectionManager
    {
        /// <summary>
        /// For each selected wall, or selected member hosted by a wall, one WallAndFrames (no repeats) whose
        /// frame holds a member of the usage that GLOBAL_STATE.FRAME_HOST_TYPE names. The name and the three
        /// flags are kept for the callers: the plain frame model here has no named configurations, openings or
        /// sheathing, and asks nothing.
        /// </summary>
        public static List<WallAndFrames> GetWallsAndFramesFromStudOrWall(Document doc, UIDocument uidoc, string configurationName,
            bool withOpenings, bool withSheathing, bool interactive)
        {
            var usage = GLOBAL_STATE.FRAME_HOST_TYPE == FrameHostType.LogWall ? RevitFamilyTypeParameterData.WallStud.LogValue
                : GLOBAL_STATE.FRAME_HOST_TYPE == FrameHostType.TrussLog ? RevitFamilyTypeParameterData.WallStud.TrussLogValue
                : RevitFamilyTypeParameterData.WallStud.StudValue;
            var result = new List<WallAndFrames>();
            foreach (var element in uidoc.Selection.GetElementIds().Select(doc.GetElement))
            {
                var wall = element as Wall ?? (element as FamilyInstance)?.Host as Wall;
                if (wall == null || result.Any(w => w.FrameHost.DirectFrameHost.Id == wall.Id))
                {
                    continue;
                }

                var wallAndFrames = new WallAndFrames(wall);
                if (wallAndFrames.Frames[0].GetAllFrameBeams(doc).Any(m => RevitFamilyTypeParameterData.WallStud.UsageOf(m) == usage))
                {
                    result.Add(wallAndFrames);
                }
            }

            return result;
        }
    }
}
