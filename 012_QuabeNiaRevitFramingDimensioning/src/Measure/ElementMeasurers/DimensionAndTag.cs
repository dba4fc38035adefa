/*
 * Holds a Revit dimension and an independent tag together as one value, set by the constructor.
 */
using Autodesk.Revit.DB;

namespace QuabeNia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;

public class DimensionAndTag(Dimension dimension, IndependentTag tag)
{
    public Dimension Dimension { get; set; } = dimension;
    public IndependentTag Tag { get; set; } = tag;
}
