/*
 * Revit command that opens the update download page in a browser through HttpLinkLauncher. It
 * takes the address from the component's "UpdateUrl" parameter, or from the static UpdateUrl field
 * when that parameter is null.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.ComponentModel;
using Autodesk.Revit.DB.Events;
using System.Windows.Controls;
using QuabeNia.Utilities.WebUtils;

namespace QuabeNia.CncExporter.Commands
{
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public class commandUpdate : IExternalCommand
    {
        /// <summary>
        /// This field is public and not readonly, so other code can replace the fallback address.
        /// </summary>
        public static String UpdateUrl = "http://www.cnc-tools.example/BIM-Tree-download-page-001/";

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HttpLinkLauncher.OpenLink(GetUpdateURL());
            return Result.Succeeded;
        }

        /// <summary>
        /// Reads the parameter twice. An empty string is not null, so it is returned instead of the
        /// fallback.
        /// </summary>
        public static string GetUpdateURL()
        {
            if (CurrentComponent.Component.Parameters.GetValue("UpdateUrl") != null)
            {
                return CurrentComponent.Component.Parameters.GetValue("UpdateUrl");
            }
            else
            {
                return UpdateUrl;
            }
        }
    }
}
