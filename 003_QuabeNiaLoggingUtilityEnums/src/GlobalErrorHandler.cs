using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuabeNia.LoggingUtility.Enums;

namespace QuabeNia.LoggingUtility
{
    /// <summary>
    /// Keeps what the suite logs in this app domain.
    /// </summary>
    public static class GlobalErrorHandler
    {
        private static readonly List<KeyValuePair<LoggingType, string>> _entries = new List<KeyValuePair<LoggingType, string>>();

        public static IList<KeyValuePair<LoggingType, string>> Entries => _entries.ToList();

        public static void Log(LoggingType type, string text) => _entries.Add(new KeyValuePair<LoggingType, string>(type, text));

        /// <summary>
        /// True when an Error or HardError was logged; shows them once, then they count as reported.
        /// </summary>
        public static bool HaveGlobalErrors()
        {
            var errors = _entries.Where(e => e.Key == LoggingType.Error || e.Key == LoggingType.HardError).ToList();
            if (errors.Count == 0)
            {
                return false;
            }

            _entries.RemoveAll(errors.Contains);
            MessageBox.Show(string.Join("\n", errors.Select(e => Description(e.Key) + ": " + e.Value)),
                Utilities.AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return true;
        }

        private static string Description(LoggingType type) =>
            ((System.ComponentModel.DescriptionAttribute)typeof(LoggingType).GetField(type.ToString())
                .GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false)[0]).Description;
    }
}
