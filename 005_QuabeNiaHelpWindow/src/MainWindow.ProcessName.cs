using System.Diagnostics;

namespace QuabeNia.HelpWindow
{
    public partial class MainWindow
    {
        /// <summary>
        /// The settings section of this window: the running program's name.
        /// </summary>
        private static string ProcessName => Process.GetCurrentProcess().ProcessName;
    }
}
