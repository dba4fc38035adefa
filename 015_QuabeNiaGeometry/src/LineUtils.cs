using System;
using Autodesk.Revit.DB;

namespace QuabeNia.Geometry;

public static class LineUtils {
    public const double Tolerance = 1e-6;

    /// <summary>
    /// Same start and same end point, within the tolerance.
    /// </summary>
    public static bool AreLinesEqual(Line line1, Line line2, double tolerance = Tolerance) {
        return line1.GetEndPoint(0).IsAlmostEqualTo(line2.GetEndPoint(0), tolerance)
            && line1.GetEndPoint(1).IsAlmostEqualTo(line2.GetEndPoint(1), tolerance);
    }

    /// <summary>
    /// The point with its elevation dropped, as seen in plan.
    /// </summary>
    public static XYZ InPlan(XYZ point) {
        return new XYZ(point.X, point.Y, 0);
    }

    /// <summary>
    /// The distance from start along the segment start-end to the point's projection, clamped to the segment.
    /// </summary>
    public static double ProjectedDistance(XYZ start, XYZ end, XYZ point) {
        var length = start.DistanceTo(end);
        return Math.Max(0, Math.Min(length, (point - start).DotProduct((end - start).Normalize())));
    }

    /// <summary>
    /// The distance from the point to the segment start-end.
    /// </summary>
    public static double DistanceToSegment(XYZ start, XYZ end, XYZ point) {
        return (start + (end - start).Normalize() * ProjectedDistance(start, end, point)).DistanceTo(point);
    }

    /// <summary>
    /// Where the two lines cross in plan: the distance along line1 from its start, or null where they do not
    /// cross within the tolerance or are parallel.
    /// </summary>
    public static double? PlanCrossing(Line line1, Line line2, double tolerance) {
        XYZ a = InPlan(line1.GetEndPoint(0)), b = InPlan(line1.GetEndPoint(1));
        XYZ c = InPlan(line2.GetEndPoint(0)), d = InPlan(line2.GetEndPoint(1));
        XYZ r = b - a, s = d - c;
        var denominator = r.CrossProduct(s).Z;
        if (Math.Abs(denominator) < Tolerance) {
            return null;
        }

        var t = (c - a).CrossProduct(s).Z / denominator;
        var u = (c - a).CrossProduct(r).Z / denominator;
        double lengthR = r.GetLength(), lengthS = s.GetLength();
        if (t * lengthR < -tolerance || t * lengthR > lengthR + tolerance || u * lengthS < -tolerance || u * lengthS > lengthS + tolerance) {
            return null;
        }

        return Math.Max(0, Math.Min(lengthR, t * lengthR));
    }
}
