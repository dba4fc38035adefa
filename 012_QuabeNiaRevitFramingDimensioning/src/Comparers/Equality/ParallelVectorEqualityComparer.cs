using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace QuabeNia.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality;

/// <summary>
/// Vectors are equal when parallel or opposite, within the tolerance.
/// </summary>
public class ParallelVectorEqualityComparer : IEqualityComparer<XYZ>
{
	public const double Tolerance = 1e-6;

	public bool Equals(XYZ vector1, XYZ vector2) =>
		vector1.Normalize().CrossProduct(vector2.Normalize()).GetLength() <= Tolerance;

	/// <summary>
	/// Opposite directions hash alike: the direction is turned so that its first clear component is positive.
	/// </summary>
	public int GetHashCode(XYZ vector)
	{
		var v = vector.Normalize();
		var first = Math.Abs(v.X) > Tolerance ? v.X : Math.Abs(v.Y) > Tolerance ? v.Y : v.Z;
		if (first < 0)
		{
			v = v.Multiply(-1);
		}

		return (Math.Round(v.X, 4), Math.Round(v.Y, 4), Math.Round(v.Z, 4)).GetHashCode();
	}
}
