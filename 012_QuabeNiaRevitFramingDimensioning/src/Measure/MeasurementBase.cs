/*
 * Holds one framing dimension measurement: its line, the references it spans, keyed duplicate
 * references, a direction and a category. The constructor starts with empty collections and a zero
 * direction, so MeasureLine must be assigned before MoveTo.
 */
using QuabeNia.Revit.FramingDimensioning.BusinessLogic.Measure.Enums;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using QuabeNia.Geometry.Extensions;
namespace QuabeNia.Revit.FramingDimensioning.BusinessLogic.Measure;

public class MeasurementBase
{
	#region Properties
	public XYZ RealMeasurementDirectionInSlopedStrFraming { get; set; }

	public XYZ PerpendicularToRealMeasurementDirectionInSlopedStrFraming { get; set; }

	public bool FlipDimension { get; set; }
	public virtual Line MeasureLine { get; set; }

	public virtual ReferenceArray References { get; set; }

	public virtual Dictionary<string, Reference> DuplicateReferences { get; set; }
	public virtual XYZ Direction { get; set; }

	public MeasurementCategory MeasurementCategoryType { get; set; }
	public string Tag { get; set; }
	#endregion

	public MeasurementBase()
	{
		// Initialize sets the virtual properties during construction, so any overriding setters
		// run before a derived constructor's body.
		Initialize();
	}
	private void Initialize()
	{
		References = new ReferenceArray();
		DuplicateReferences = new();
		Direction = XYZ.Zero;
	}
	/// <summary>
	/// Replaces MeasureLine with the line returned by the MoveTo extension.
	/// </summary>
	public virtual void MoveTo(XYZ point) => MeasureLine = MeasureLine.MoveTo(point);
	public bool IsSlopedStrFraming() => MeasurementCategoryType == MeasurementCategory.Sloped;
}
