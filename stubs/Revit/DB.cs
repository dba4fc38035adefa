// Stand-in for the host's (Revit's) database API: only the types and members the project calls.
// Geometry is computed for real (internal unit: feet); a document holds its elements in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public static readonly XYZ Zero = new XYZ(0, 0, 0);
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public XYZ Add(XYZ o) => new XYZ(X + o.X, Y + o.Y, Z + o.Z);
        public XYZ Subtract(XYZ o) => new XYZ(X - o.X, Y - o.Y, Z - o.Z);
        public XYZ Multiply(double f) => new XYZ(X * f, Y * f, Z * f);
        public double DotProduct(XYZ o) => X * o.X + Y * o.Y + Z * o.Z;
        public XYZ CrossProduct(XYZ o) => new XYZ(Y * o.Z - Z * o.Y, Z * o.X - X * o.Z, X * o.Y - Y * o.X);
        public double GetLength() => Math.Sqrt(DotProduct(this));
        public XYZ Normalize() { double l = GetLength(); return l == 0 ? this : Multiply(1 / l); }
        public double DistanceTo(XYZ o) => Subtract(o).GetLength();
        public bool IsAlmostEqualTo(XYZ o, double tolerance = 1e-9) => DistanceTo(o) <= tolerance;
        public static XYZ operator +(XYZ a, XYZ b) => a.Add(b);
        public static XYZ operator -(XYZ a, XYZ b) => a.Subtract(b);
        public static XYZ operator *(XYZ a, double f) => a.Multiply(f);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.000000000}, {1:0.000000000}, {2:0.000000000})", X, Y, Z);
    }

    public abstract class Curve
    {
        public abstract XYZ GetEndPoint(int index);
        public double Length => GetEndPoint(0).DistanceTo(GetEndPoint(1));
    }

    public class Line : Curve
    {
        private readonly XYZ _start, _end;
        private Line(XYZ start, XYZ end) { _start = start; _end = end; }
        public static Line CreateBound(XYZ start, XYZ end)
        {
            if (start.IsAlmostEqualTo(end)) throw new ArgumentException("The points are too close to make a line.");
            return new Line(start, end);
        }
        public override XYZ GetEndPoint(int index) => index == 0 ? _start : index == 1 ? _end : throw new ArgumentOutOfRangeException(nameof(index));
        public XYZ Direction => (_end - _start).Normalize();
    }

    public class Location { }
    public class LocationCurve : Location
    {
        public LocationCurve(Curve curve) { Curve = curve; }
        public Curve Curve { get; set; }
    }

    public class ElementId : IEquatable<ElementId>
    {
        public static readonly ElementId InvalidElementId = new ElementId(-1L);
        public ElementId(long value) { Value = value; }
        public long Value { get; }
        public bool Equals(ElementId other) => other is not null && other.Value == Value;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => Value.GetHashCode();
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }

    public enum StorageType { None, Integer, Double, String, ElementId }

    public class Definition
    {
        internal Definition(string name) { Name = name; }
        public string Name { get; }
    }

    public class Parameter
    {
        private object _value;
        internal Parameter(Element element, string name, object value)
        {
            Element = element;
            Definition = new Definition(name);
            _value = value;
            StorageType = value is string ? StorageType.String : value is int ? StorageType.Integer : StorageType.Double;
        }
        public Element Element { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsReadOnly { get; internal set; }
        public bool HasValue => _value != null;
        public string AsString() => StorageType == StorageType.String ? (string)_value : null;
        public int AsInteger() => StorageType == StorageType.Integer ? (int)_value : 0;
        public double AsDouble() => StorageType == StorageType.Double ? (double)_value : StorageType == StorageType.Integer ? (int)_value : 0;
        public bool Set(string value) => StorageType == StorageType.String && Write(value);
        public bool Set(int value) => StorageType == StorageType.Integer ? Write(value) : StorageType == StorageType.Double && Write((double)value);
        public bool Set(double value) => StorageType == StorageType.Double && Write(value);
        private bool Write(object value)
        {
            if (IsReadOnly) return false;
            Element.Document?.RecordChange(this, _value);
            _value = value;
            return true;
        }
        internal void Restore(object value) => _value = value;
        internal object Value => _value;
    }

    public class Element
    {
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        public ElementId Id { get; internal set; }
        public string UniqueId => "stand-in-" + Id;
        public string Name { get; set; } = "";
        public Document Document { get; internal set; }
        public ElementId LevelId { get; internal set; } = ElementId.InvalidElementId;
        public Location Location { get; internal set; }
        public Parameter LookupParameter(string name) => name != null && _parameters.TryGetValue(name, out var p) ? p : null;
        public IEnumerable<Parameter> Parameters => _parameters.Values;
        internal void AddParameter(string name, object value) => _parameters[name] = new Parameter(this, name, value);
    }

    public class Level : Element { public double Elevation { get; internal set; } }
    public class Wall : Element { }
    public class FamilySymbol : Element { }
    public class FamilyInstance : Element
    {
        public FamilySymbol Symbol { get; internal set; }
        public Element Host { get; internal set; }
    }
    public class Dimension : Element { }
    public class IndependentTag : Element { }
    public class Reference { }
    public class ReferenceArray { }
    public class ElementSet { }
    public class CategorySet { }

    public class Document
    {
        private readonly Dictionary<ElementId, Element> _elements = new Dictionary<ElementId, Element>();
        private List<KeyValuePair<Parameter, object>> _undo;
        public string PathName { get; internal set; } = "";
        public Element GetElement(ElementId id) => id != null && _elements.TryGetValue(id, out var e) ? e : null;
        internal IEnumerable<Element> Elements => _elements.Values;
        internal void Add(Element element)
        {
            element.Document = this;
            _elements.Add(element.Id, element);
        }
        internal void RecordChange(Parameter parameter, object oldValue) => _undo?.Add(new KeyValuePair<Parameter, object>(parameter, oldValue));
        internal void BeginUndo() => _undo = new List<KeyValuePair<Parameter, object>>();
        internal void EndUndo(bool rollBack)
        {
            if (rollBack && _undo != null)
                for (int i = _undo.Count - 1; i >= 0; i--) _undo[i].Key.Restore(_undo[i].Value);
            _undo = null;
        }
    }

    public enum TransactionStatus { Uninitialized, Started, Committed, RolledBack }

    public class Transaction : IDisposable
    {
        private readonly Document _document;
        private TransactionStatus _status = TransactionStatus.Uninitialized;
        public Transaction(Document document) { _document = document; }
        public TransactionStatus Start(string name)
        {
            if (_status == TransactionStatus.Started) throw new InvalidOperationException("The transaction has already started.");
            _document.BeginUndo();
            return _status = TransactionStatus.Started;
        }
        public TransactionStatus Commit() => End(false, TransactionStatus.Committed);
        public TransactionStatus RollBack() => End(true, TransactionStatus.RolledBack);
        public TransactionStatus GetStatus() => _status;
        private TransactionStatus End(bool rollBack, TransactionStatus status)
        {
            if (_status != TransactionStatus.Started) throw new InvalidOperationException("The transaction has not started.");
            _document.EndUndo(rollBack);
            return _status = status;
        }
        public void Dispose() { if (_status == TransactionStatus.Started) RollBack(); }
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> _elements;
        public FilteredElementCollector(Document document) { _elements = document.Elements; }
        public FilteredElementCollector OfClass(Type type)
        {
            _elements = _elements.Where(type.IsInstanceOfType);
            return this;
        }
        public IList<Element> ToElements() => _elements.ToList();
        public IEnumerator<Element> GetEnumerator() => _elements.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public class Truss : Element
    {
        public ICollection<ElementId> Members { get; internal set; } = new List<ElementId>();
    }
}

namespace Autodesk.Revit.DB.Events
{
    public class RevitAPIEventArgs : EventArgs { }
}
