using System;
using System.Collections.Generic;
using System.Globalization;

namespace QuabeNia.Utilities.Comparers
{
    /// <summary>
    /// Natural order ("L2" before "L10"), compared in the invariant culture.
    /// </summary>
    public class AlphanumComparatorIvariantCultureInfo<T> : IComparer<T>
    {
        public int Compare(T x, T y)
        {
            string a = x?.ToString() ?? "", b = y?.ToString() ?? "";
            int i = 0, j = 0;
            while (i < a.Length && j < b.Length)
            {
                string partA = Chunk(a, ref i), partB = Chunk(b, ref j);
                int result = char.IsDigit(partA[0]) && char.IsDigit(partB[0])
                    ? CompareNumbers(partA, partB)
                    : string.Compare(partA, partB, CultureInfo.InvariantCulture, CompareOptions.None);
                if (result != 0)
                {
                    return result;
                }
            }

            return (a.Length - i).CompareTo(b.Length - j);
        }

        private static string Chunk(string s, ref int index)
        {
            int start = index;
            bool digit = char.IsDigit(s[index]);
            while (index < s.Length && char.IsDigit(s[index]) == digit)
            {
                index++;
            }

            return s.Substring(start, index - start);
        }

        private static int CompareNumbers(string a, string b)
        {
            a = a.TrimStart('0');
            b = b.TrimStart('0');
            return a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
        }
    }
}
