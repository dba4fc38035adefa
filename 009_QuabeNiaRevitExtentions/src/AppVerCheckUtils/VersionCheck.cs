using System;
using System.Net;
using Newtonsoft.Json.Linq;
using QuabeNia.CncExporter;

namespace QuabeNia.Revit.Extentions.AppVerCheckUtils
{
    public static class VersionCheck
    {
        /// <summary>
        /// Reads the newest version from the address in the package's VersionCheckUrl parameter, answered as
        /// {"Version":"1.2.3","Url":"..."}; true, with updateUrl set, when it is newer than major.minor.build.
        /// False on any failure or when no address is set.
        /// </summary>
        public static bool IsUpdateRequiredForCurrentBuild(string appShortName, ref string updateUrl, string packageId, int versionMinor, int versionMajor, int versionBuild)
        {
            try
            {
                var address = CurrentPackage.Package.Parameters.GetValue("VersionCheckUrl");
                if (string.IsNullOrWhiteSpace(address))
                {
                    return false;
                }

                JObject answer;
                using (var client = new WebClient())
                {
                    answer = JObject.Parse(client.DownloadString(address));
                }

                if (Version.Parse((string)answer["Version"]) <= new Version(versionMajor, versionMinor, versionBuild))
                {
                    return false;
                }

                updateUrl = (string)answer["Url"];
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The update button's text.
        /// </summary>
        public static string GetUpdateFunctionName(int componentCount, string packageName) =>
            componentCount > 1 ? "Update " + packageName + " (" + componentCount + " tools)" : "Update " + packageName;
    }
}
