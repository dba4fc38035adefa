/*
 * Revit command that delegates to Core. It fills a new Core with the application, the element set,
 * the caller's message, the action "CommandExportHowickWallToParameter", an empty action parameter
 * and a transaction name localized from that key, and then starts it.
 */
using System.Text;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using System.Windows.Controls;
using Autodesk.Revit.DB.Structure;
using System.Windows.Interop;
using QuabeNia.Utilities.AppDomainUtils;
using Ac.Mui;
using QuabeNia.CncExporter.Properties;
using QuabeNia.CncUtils;

namespace QuabeNia.CncExporter.Commands
{
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public class CommandExportHowickWallToParameter : IExternalCommand
    {

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;

            core.action = "CommandExportHowickWallToParameter";
            core.TransactionName = Localization.GetString("CommandExportHowickWallToParameter");
            core.actionParam = "";
            // Start runs last; afterwards core.message is copied back through the ref parameter
            // and core.Result is returned as is.
            core.Start();
            message = core.message;
            return core.Result;
        }

        /// <summary>
        /// Reports availability unconditionally, ignoring the selected categories.
        /// </summary>
        public bool IsCommandAvailable(Autodesk.Revit.UI.UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
