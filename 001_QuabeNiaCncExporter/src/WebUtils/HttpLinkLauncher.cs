using System;
using System.Diagnostics;

namespace QuabeNia.Utilities.WebUtils
{
    public static class HttpLinkLauncher
    {
        /// <summary>
        /// Opens the address with the system's shell (on Unix, the desktop's opener xdg-open).
        /// </summary>
        public static void OpenLink(string url) => Process.Start(Environment.OSVersion.Platform == PlatformID.Unix
            ? new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false }
            : new ProcessStartInfo(url) { UseShellExecute = true });
    }
}
