/*
 * Revit entry point: if the package and software check passes, it sets the UI language and builds
 * the ribbon menu; otherwise startup reports failure. Shutdown does nothing.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Ac.Mui;
using Ac.Mui.Utils;
using QuabeNia.CncExporter.Menu;
using QuabeNia.Utilities.AppDomainUtils;

namespace QuabeNia.CncExporter.Applications
{
    [Regeneration(RegenerationOption.Manual), Transaction(TransactionMode.Manual)]
    public class StartUp : Autodesk.Revit.UI.IExternalApplication
    {
        public Result OnStartup(UIControlledApplication application)
        {
            Culture.ResetCurrentCultureToOriginal();
            if (!CheckCurrentPackageAndSoftware.Check())
            {
                return 
                    Result.Failed;
            }

            // The language is set before the menu is built, because CreateMenu reads every caption
            // through Localization.GetString.
            Localization.Language = ConfigAppDomain.GetDesiredLanguage("en");
            // This flag must be set before Create, which runs the update-version check only when
            // it is true.
            CreateMenu.InitializedFromRevitStartUp = true;
            CreateMenu.Create(application);

            return Result.Succeeded;
        }
        public Result OnShutdown(UIControlledApplication application) => Result.Succeeded;
    }
}
