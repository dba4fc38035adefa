using System;
using System.IO;
using System.Linq;
using QuabeNia.LoggingUtility;
using QuabeNia.LoggingUtility.Enums;

namespace QuabeNia.CncExporter
{
    /// <summary>
    /// The package file shipped beside the add-in, and the installed add-in's own version.
    /// </summary>
    public static class CurrentPackage
    {
        public static string PackageFilePath =>
            Path.Combine(Path.GetDirectoryName(typeof(CurrentPackage).Assembly.Location), "QuabeNia.CncExporter.package.xml");

        public static Package Package => Package.Load(PackageFilePath);

        public static Version InstalledPackage => typeof(CurrentPackage).Assembly.GetName().Version;
    }

    public static class CurrentComponentId
    {
        public static string Id => "CncExporter";
    }

    public static class CurrentComponent
    {
        public static Component Component => CurrentPackage.Package.Components.FirstOrDefault(c => c.Definition.Id == CurrentComponentId.Id);

        /// <summary>
        /// cnc32, or RecommendedUpdate32 when a new version exists.
        /// </summary>
        public static void SetBitmapForMainButton(Revit.MenuBuilder.DropDownButton dropDown, bool newVersion) =>
            dropDown.LargeImage = newVersion ? Properties.Resources.RecommendedUpdate32 : Properties.Resources.cnc32;
    }

    public static class CheckCurrentPackageAndSoftware
    {
        /// <summary>
        /// True when the package file is there, holds this component, and its major.minor matches the
        /// installed version; else logs why as a HardError and returns false.
        /// </summary>
        public static bool Check()
        {
            string error = null;
            try
            {
                var package = CurrentPackage.Package;
                var installed = CurrentPackage.InstalledPackage;
                if (package.Components.All(c => c.Definition.Id != CurrentComponentId.Id))
                {
                    error = "The package " + package.Definition.Id + " does not hold the component " + CurrentComponentId.Id + ".";
                }
                else if (package.Definition.VersionMajor != installed.Major || package.VersionMinor != installed.Minor)
                {
                    error = "The package version " + package.Definition.VersionMajor + "." + package.VersionMinor +
                            " does not match the installed version " + installed.Major + "." + installed.Minor + ".";
                }
            }
            catch (Exception ex)
            {
                error = "The package file " + CurrentPackage.PackageFilePath + " cannot be read: " + ex.Message;
            }

            if (error != null)
            {
                GlobalErrorHandler.Log(LoggingType.HardError, error);
            }

            return error == null;
        }
    }
}
