/*
 * Revit command that shows the About dialog. It picks the UI language, initializes the app domain
 * with product names and the help URL from commandEHelp.GetHelpURL, resets the culture, and then
 * passes localized About text to FormAbout along with the installed package, package and component
 * id. The command data and element set go unused, and the result is always Succeeded.
 */
using System;
using System.Text;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using System.Windows.Controls;
using QuabeNia.Utilities.AppDomainUtils;
using Ac.Mui;
using QuabeNia.CncExporter.Properties;
using QuabeNia.CommonControls.About;

namespace QuabeNia.CncExporter.Commands
{
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public class commandAbout : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The language defaults to "en" and is set before InitAppDomain, which takes it as an
            // argument, and before the About text lookup below.
            Localization.Language = ConfigAppDomain.GetDesiredLanguage("en");
            QuabeNia.Utilities.AppDomainUtils.ConfigAppDomain.InitAppDomain(Localization.Language, Properties.Resources.ApplicationData_ProductH2, Properties.Resources.ApplicationData_SubProductH2, commandEHelp.GetHelpURL());

            Ac.Mui.Utils.Culture.ResetCurrentCultureToOriginal();
            String changes = Localization.GetString("labelAboutText");

            FormAbout.ShowAboutInfo(CurrentPackage.InstalledPackage,
                                    CurrentPackage.Package,
                                    CurrentComponentId.Id,
                                    changes
                                   );
            return Result.Succeeded;
        }
    }
}
