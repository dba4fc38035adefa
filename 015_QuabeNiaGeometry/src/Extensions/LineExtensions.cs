using Autodesk.Revit.DB;

namespace QuabeNia.Geometry.Extensions;

public static class LineExtensions
{
    /// <summary>
    /// The same line moved to start at point.
    /// </summary>
    public static Line MoveTo(this Line line, XYZ point) =>
        Line.CreateBound(point, point + (line.GetEndPoint(1) - line.GetEndPoint(0)));
}
