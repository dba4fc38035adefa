/*
 * Revit command that opens the help page in a browser through HttpLinkLauncher. Its GetHelpURL is
 * also called by the About command when it initializes the app domain.
 */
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
        public class commandEHelp : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                HttpLinkLauncher.OpenLink(GetHelpURL());
                return Result.Succeeded;
            }

            /// <summary>
            /// Returns the component's "EHelpUrl" parameter when it is not null, otherwise a fixed
            /// fallback address. An empty string is not null, so it is returned as is.
            /// </summary>
            public static string GetHelpURL()
            {
                if (CurrentComponent.Component.Parameters.GetValue("EHelpUrl") != null)
                {
                    return CurrentComponent.Component.Parameters.GetValue("EHelpUrl");
                }
                else
                {
                    return "http://www.cnc-tools.example/CNC-Export-E-Help-001/";
                }
            }
        }
    }
