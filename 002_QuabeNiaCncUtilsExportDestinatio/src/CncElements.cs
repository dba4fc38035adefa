using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using QuabeNia.ElementUtils;
using QuabeNia.Geometry;

namespace QuabeNia.CncUtils
{
    public enum CNCElementType
    {
        NORMAL,
        WALL_LOG
    }

    /// <summary>
    /// A frame member with its line.
    /// </summary>
    public class CNCElement
    {
        public CNCElement(FamilyInstance instance, Line curve, CNCElementType elementType)
        {
            InstanceElement = instance;
            CurveOfInstance = curve;
            ElementType = elementType;
            FirstPoint = curve.GetEndPoint(0);
            SecondPoint = curve.GetEndPoint(1);
        }

        public FamilyInstance InstanceElement { get; }
        public Line CurveOfInstance { get; }
        public CNCElementType ElementType { get; }
        public List<CNCElement> ConnectedOtherElements { get; } = new List<CNCElement>();
        public XYZ FirstPoint { get; private set; }
        public XYZ SecondPoint { get; private set; }

        /// <summary>
        /// Collects the ends that the log's lengthening and cuts are measured from: swapped when reversed, and
        /// with their elevation dropped when in plan.
        /// </summary>
        public void CollectLengheningData(bool reversed, bool inPlan)
        {
            XYZ first = CurveOfInstance.GetEndPoint(reversed ? 1 : 0), second = CurveOfInstance.GetEndPoint(reversed ? 0 : 1);
            FirstPoint = inPlan ? LineUtils.InPlan(first) : first;
            SecondPoint = inPlan ? LineUtils.InPlan(second) : second;
        }

        /// <summary>
        /// True where the point lies on this element's line in plan, within the tolerance.
        /// </summary>
        public bool TouchesInPlan(XYZ point, double tolerance) =>
            LineUtils.DistanceToSegment(LineUtils.InPlan(CurveOfInstance.GetEndPoint(0)), LineUtils.InPlan(CurveOfInstance.GetEndPoint(1)), LineUtils.InPlan(point)) <= tolerance;
    }

    public static class CncElementUtils
    {
        /// <summary>Touching tolerance in feet (about 3 mm).</summary>
        public const double Tolerance = 0.01;

        /// <summary>
        /// A CNCElement for each instance that has a line and is not excluded.
        /// </summary>
        public static List<CNCElement> ExtractLocationCurvesForTrussMembers(List<FamilyInstance> instances, CNCElementType elementType, ICollection<ElementId> excluded)
        {
            return instances.Where(i => excluded == null || !excluded.Contains(i.Id))
                .Select(i => (i.Location as LocationCurve)?.Curve is Line line ? new CNCElement(i, line, elementType) : null)
                .Where(e => e != null).ToList();
        }
    }

    public static class CNCElementCollection
    {
        /// <summary>
        /// The host's logs that an end of the element touches in plan, into its ConnectedOtherElements
        /// (added to what is there when append is true, else in its place).
        /// </summary>
        public static CNCElement CollectConnectedElementsForLog(Element host, CNCElementType elementType, CNCElement element, bool append)
        {
            var logs = CncExporter.Logs(CollectorUtils.GetHostedFamilyInstances(host).Where(i => i.Id != element.InstanceElement.Id));
            if (!append)
            {
                element.ConnectedOtherElements.Clear();
            }

            element.ConnectedOtherElements.AddRange(CncElementUtils.ExtractLocationCurvesForTrussMembers(logs, elementType, null)
                .Where(log => log.TouchesInPlan(element.FirstPoint, CncElementUtils.Tolerance) || log.TouchesInPlan(element.SecondPoint, CncElementUtils.Tolerance)));
            return element;
        }

        /// <summary>
        /// First (second) is true where a log touching the first (second) end meets the element in plan at an
        /// angle that is neither 0 nor 90 degrees; an additional cut is needed where either is.
        /// </summary>
        public static void AnalyzeLogForAdditionalElementsData(CNCElement element, out bool isFirstNonZeroRotationAngle,
            out bool isSecondNonZeroRotationAngle, out bool needsAdditionalCut)
        {
            var skewed = element.ConnectedOtherElements.Where(log => IsSkewedInPlan(element.CurveOfInstance, log.CurveOfInstance)).ToList();
            isFirstNonZeroRotationAngle = skewed.Any(log => log.TouchesInPlan(element.FirstPoint, CncElementUtils.Tolerance));
            isSecondNonZeroRotationAngle = skewed.Any(log => log.TouchesInPlan(element.SecondPoint, CncElementUtils.Tolerance));
            needsAdditionalCut = isFirstNonZeroRotationAngle || isSecondNonZeroRotationAngle;
        }

        private static bool IsSkewedInPlan(Line line1, Line line2)
        {
            XYZ a = LineUtils.InPlan(line1.Direction).Normalize(), b = LineUtils.InPlan(line2.Direction).Normalize();
            const double angleTolerance = 1e-3;
            return Math.Abs(a.CrossProduct(b).Z) > angleTolerance && Math.Abs(a.DotProduct(b)) > angleTolerance;
        }
    }
}
