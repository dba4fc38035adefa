using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace QuabeNia.Common
{
    public static class StringExtensions
    {
        /// <summary>
        /// The number in the invariant culture; NaN where the text is none.
        /// </summary>
        public static double ToDouble(this string text) =>
            double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : double.NaN;

        /// <summary>
        /// Each closed segment from open to close (both included), in order; an open with no close after it, or with another open before the close, starts none.
        /// </summary>
        public static List<string> Valids(this string text, string open, string close)
        {
            var segments = new List<string>();
            int start = text.IndexOf(open, StringComparison.Ordinal);
            while (start >= 0)
            {
                int end = text.IndexOf(close, start + open.Length, StringComparison.Ordinal);
                if (end < 0)
                {
                    break;
                }

                int inner = text.LastIndexOf(open, end - 1, end - start, StringComparison.Ordinal);
                segments.Add(text.Substring(inner, end + close.Length - inner));
                start = text.IndexOf(open, end + close.Length, StringComparison.Ordinal);
            }

            return segments;
        }

        /// <summary>
        /// The text with each of its Valids segments replaced by replace(segment).
        /// </summary>
        public static string ReplacesValids(this string text, string open, string close, Func<string, string> replace)
        {
            var result = new StringBuilder();
            int index = 0;
            foreach (var segment in text.Valids(open, close))
            {
                int at = text.IndexOf(segment, index, StringComparison.Ordinal);
                result.Append(text, index, at - index).Append(replace(segment));
                index = at + segment.Length;
            }

            return result.Append(text, index, text.Length - index).ToString();
        }
    }
}
