/*
 * Compares Revit lines only by their direction vectors, passing both Equals and GetHashCode to one
 * inner vector comparer, so lines can be grouped by direction in sets or dictionaries.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace QuabeNia.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality;

public class ParallelLinesDirectionEqualityComparer : IEqualityComparer<Line>
{
	private IEqualityComparer<XYZ> _parallelVectorEqualityComparer;

	public ParallelLinesDirectionEqualityComparer()
	{
		Initialize();
	}

	public void Initialize()
	{
		_parallelVectorEqualityComparer = new ParallelVectorEqualityComparer();
	}

	public bool Equals(Line line1, Line line2)
	{
		return _parallelVectorEqualityComparer.Equals(line1.Direction, line2.Direction);
	}

	public int GetHashCode(Line line)
	{
		// Hashing through the same comparer keeps lines that Equals matches in the same bucket.
		return _parallelVectorEqualityComparer.GetHashCode(line.Direction);
	}
}
