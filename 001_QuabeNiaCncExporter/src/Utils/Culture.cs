using System.Globalization;
using System.Threading;

namespace Ac.Mui.Utils
{
    public static class Culture
    {
        private static readonly CultureInfo _originalCulture = Thread.CurrentThread.CurrentCulture;
        private static readonly CultureInfo _originalUICulture = Thread.CurrentThread.CurrentUICulture;

        /// <summary>
        /// Puts the thread's culture and UI culture back to the ones the process started with.
        /// </summary>
        public static void ResetCurrentCultureToOriginal()
        {
            Thread.CurrentThread.CurrentCulture = _originalCulture;
            Thread.CurrentThread.CurrentUICulture = _originalUICulture;
        }

        /// <summary>
        /// Makes the current culture's decimal separator ".".
        /// </summary>
        public static void SetEnglishDecimalNumberFormat()
        {
            var culture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
