using System.Globalization;
using Autodesk.Revit.DB;

namespace QuabeNia.Utilities.Extensions
{
    public static class ElementExtensions
    {
        public static long IntOrLong(this ElementId id) => id.Value;

        /// <summary>
        /// Sets an existing, writable parameter (bool as 1/0); true when set.
        /// </summary>
        public static bool SetParameterValue(this Element element, string name, object value)
        {
            var parameter = element?.LookupParameter(name);
            if (parameter == null || parameter.IsReadOnly)
            {
                return false;
            }

            switch (value)
            {
                case bool b: return parameter.Set(b ? 1 : 0);
                case int i: return parameter.Set(i);
                case double d: return parameter.Set(d);
                default: return parameter.Set(value?.ToString() ?? "");
            }
        }

        /// <summary>
        /// The parameter's value as text; null when the element has no such parameter.
        /// </summary>
        public static string GetParameterValueString(this Element element, string name)
        {
            var parameter = element?.LookupParameter(name);
            switch (parameter?.StorageType)
            {
                case null: return null;
                case StorageType.String: return parameter.AsString();
                case StorageType.Integer: return parameter.AsInteger().ToString(CultureInfo.InvariantCulture);
                default: return parameter.AsDouble().ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
