using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

namespace QuabeNia.ElementUtils
{
    public static class SelectionUtils
    {
        public static void ClearSelection(UIDocument uidoc) => uidoc.Selection.SetElementIds(new List<ElementId>());

        public static List<Truss> GetAllTrussesFromSelection(UIDocument uidoc) =>
            uidoc.Selection.GetElementIds().Select(uidoc.Document.GetElement).OfType<Truss>().ToList();
    }
}
