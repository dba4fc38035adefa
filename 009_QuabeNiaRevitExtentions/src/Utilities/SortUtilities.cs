using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using QuabeNia.Revit.FramingExtensions4D.Classes.DataClasses;

namespace QuabeNia.Revit.Extentions.Utilities
{
    public static class SortUtilities
    {
        /// <summary>
        /// By the host's level elevation, then by id.
        /// </summary>
        public static List<WallAndFrames> SortByLevelAndId(List<WallAndFrames> wallsAndFrames) =>
            wallsAndFrames.OrderBy(w => LevelElevation(w.FrameHost.DirectFrameHost))
                .ThenBy(w => w.FrameHost.DirectFrameHost.Id.Value).ToList();

        private static double LevelElevation(Element host) => (host.Document.GetElement(host.LevelId) as Level)?.Elevation ?? 0;
    }
}
