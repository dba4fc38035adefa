namespace QuabeNia.Revit.FramingDimensioning.BusinessLogic.Measure.Enums;

public enum MeasurementCategory
{
	Horizontal,
	Vertical,
	Sloped
}
