/*
 * Builds one ribbon panel holding a single drop-down button of export commands for Revit, except
 * in the MEP product. The static fields cncType, exportType, includeSetLocationMarks and
 * includeCalculateScrews decide which commands and separators go into the drop-down, so they must
 * be set before Create runs. When InitializedFromRevitStartUp is set, a version check runs first.
 * Its result picks the main button bitmap and decides whether an update entry is added. After the
 * panel is created, every button gets the same contextual help URL.
 */
namespace QuabeNia.CncExporter.Menu
{
    internal class CreateMenu
    {

        /// <summary>
        /// While this is false, Create skips the version check, and newVersionAvailable stays
        /// false: the main button gets the no-update bitmap and no update entry is added.
        /// </summary>
        public static bool InitializedFromRevitStartUp = false;

        /// <summary>
        /// Selects the exporter groups. With the default LogHouse, only the additional-cut and
        /// simple-log-wall commands appear, plus optional location marks, screw commands, help and
        /// about.
        /// </summary>
        public static ElementExtentions.StorageClasses.CNC.DataClasses.CncType cncType = ElementExtentions.StorageClasses.CNC.DataClasses.CncType.LogHouse;

        /// <summary>
        /// Filters the truss and wall commands inside each group. Truss or Wall adds one of them
        /// and TrussWall adds both. None or Packs adds neither, including the screw-count commands.
        /// </summary>
        public static ExportType exportType = ExportType.Wall;

        /// <summary>
        /// Takes effect only when cncType is LogHouse or BilliusMetrollMetroll, because the command
        /// is added only inside that group.
        /// </summary>
        public static bool includeSetLocationMarks = false;

        /// <summary>
        /// When true, a separator and the screw-count commands are added whatever cncType is. Which
        /// of them appear still depends on exportType.
        /// </summary>
        public static bool includeCalculateScrews = false;
        public static void Create(Autodesk.Revit.UI.UIControlledApplication application)
        {
            // For the MEP product, nothing is created at all: no panel, no commands and no
            // contextual help.
            if (application.ControlledApplication.Product != Autodesk.Revit.ApplicationServices.ProductType.MEP)
            {
                // Every command gets this assembly path so that Revit loads its class from this
                // assembly. The class full name serves both as the command id and as the class to
                // run.
                string thisAssemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                Revit.MenuBuilder.Panel importerExporterPanel = new Revit.MenuBuilder.Panel(CurrentComponent.Component.Definition.Id, CurrentComponent.Component.DisplayName);

                bool newVersionAvailable = false;

                if (InitializedFromRevitStartUp)
                {
                    // updateUrl starts from the stored value and is passed by ref, so the version
                    // check may replace it. It is then written back so the update command uses it.
                    string updateUrl = Commands.commandUpdate.UpdateUrl;
                    string appShortName = "";
                    try
                    {
                        // If the parameter lookup throws, appShortName stays empty and the version
                        // check still runs with it.
                        appShortName = CurrentComponent.Component.Parameters.GetValue("AppShortName");
                    }
                    catch { }
                    newVersionAvailable = Revit.Extentions.AppVerCheckUtils.VersionCheck.IsUpdateRequiredForCurrentBuild(appShortName, ref updateUrl, CurrentPackage.Package.Definition.Id, CurrentPackage.Package.VersionMinor, CurrentPackage.Package.Definition.VersionMajor, CurrentPackage.Package.VersionBuild);
                    Commands.commandUpdate.UpdateUrl = updateUrl;
                }



                Revit.MenuBuilder.DropDownButton importExportDropDown = new Revit.MenuBuilder.DropDownButton(CurrentComponent.Component.Definition.Id, CurrentComponent.Component.DisplayName);
                // The main button bitmap depends on the version-check result, so it shows whether
                // an update is available.
                CurrentComponent.SetBitmapForMainButton(importExportDropDown, newVersionAvailable);
                importerExporterPanel.Items.Add(importExportDropDown);


                // Howick group. Example: BilliusMetrollMetroll with Wall gives Howick wall,
                // separator, Metroll wall, separator, additional cut, simple log wall, then the
                // trailing separator, help and about.
                if (cncType == ElementExtentions.StorageClasses.CNC.DataClasses.CncType.Truss |
                    cncType == ElementExtentions.StorageClasses.CNC.DataClasses.CncType.BilliusMetrollHowick |
                    cncType == ElementExtentions.StorageClasses.CNC.DataClasses.CncType.BilliusMetrollMetroll)
                {
                    if (exportType == ExportType.Truss | exportType == ExportType.TrussWall)
                    {
                        Revit.MenuBuilder.Command commandExportHowickTruss = new Revit.MenuBuilder.Command(typeof(Commands.CommandExportHowickTruss).FullName, Ac.Mui.Localization.GetString("CommandExportHowickTruss"), thisAssemblyPath, typeof(Commands.CommandExportHowickTruss).FullName);
                        importExportDropDown.Items.Add(commandExportHowickTruss);
                    }

                    if (exportType == ExportType.Wall | exportType == ExportType.TrussWall)
                    {
                        Revit.MenuBuilder.Command commandExportHowickWall = new Revit.MenuBuilder.Command(typeof(Commands.CommandExportHowickWall).FullName, Ac.Mui.Localization.GetString("CommandExportHowickWall"), thisAssemblyPath, typeof(Commands.CommandExportHowickWall).FullName);
                        importExportDropDown.Items.Add(commandExportHowickWall);
                    }
                }

                // This separator goes between the Howick and Metroll groups, and only for the two
                // types that have both groups. Truss alone has no separator here.
                if (cncType == ElementExtentions.StorageClasses.CNC.DataClasses.CncType.BilliusMetrollHowick |
                    cncType == ElementExtentions.StorageClasses.CNC.DataClasses.CncType.BilliusMetrollMetroll)
                {
                    importExportDropDown.Items.Add(new Revit.MenuBuilder.Separator());
                }

                // Metroll group. It has the same truss and wall filtering by exportType as the
                // Howick group.
                if (cncType == ElementExtentions.StorageClasses.CNC.DataClasses.CncType.Metroll |
                    cncType == ElementExtentions.StorageClasses.CNC.DataClasses.CncType.BilliusMetrollHowick |
                    cncType == ElementExtentions.StorageClasses.CNC.DataClasses.CncType.BilliusMetrollMetroll)
                {
                    if (exportType == ExportType.Truss | exportType == ExportType.TrussWall)
                    {
                        Revit.MenuBuilder.Command commandExportMetrollTruss = new Revit.MenuBuilder.Command(typeof(Commands.CommandExportMetrollTruss).FullName, Ac.Mui.Localization.GetString("CommandExportMetrollTruss"), thisAssemblyPath, typeof(Commands.CommandExportMetrollTruss).FullName);
                        importExportDropDown.Items.Add(commandExportMetrollTruss);
                    }

                    if (exportType == ExportType.Wall | exportType == ExportType.TrussWall)
                    {
                        Revit.MenuBuilder.Command commandExportMetrollWall = new Revit.MenuBuilder.Command(typeof(Commands.CommandExportMetrollWall).FullName, Ac.Mui.Localization.GetString("CommandExportMetrollWall"), thisAssemblyPath, typeof(Commands.CommandExportMetrollWall).FullName);
                        importExportDropDown.Items.Add(commandExportMetrollWall);
                    }
                }

                // Only BilliusMetrollMetroll has both the Metroll group and the log-house group,
                // so only it needs a separator before the log commands. BilliusMetrollHowick has
                // no log group.
                if (cncType == ElementExtentions.StorageClasses.CNC.DataClasses.CncType.BilliusMetrollMetroll)
                {
                    importExportDropDown.Items.Add(new Revit.MenuBuilder.Separator());
                }

                if (cncType == ElementExtentions.StorageClasses.CNC.DataClasses.CncType.LogHouse |
                    cncType == ElementExtentions.StorageClasses.CNC.DataClasses.CncType.BilliusMetrollMetroll)
                {
                    // The additional-cut command comes before the simple log wall export in the
                    // menu.
                    Revit.MenuBuilder.Command commandSetAdditionalCut = new Revit.MenuBuilder.Command(typeof(Commands.CommandSetAdditionalCut).FullName, Ac.Mui.Localization.GetString("CommandSetAdditionalCut"), thisAssemblyPath, typeof(Commands.CommandSetAdditionalCut).FullName);
                    importExportDropDown.Items.Add(commandSetAdditionalCut);
                    Revit.MenuBuilder.Command commandExportSimpleLogWall = new Revit.MenuBuilder.Command(typeof(Commands.CommandExportSimpleLogWall).FullName, Ac.Mui.Localization.GetString("CommandExportSimpleLogWall"), thisAssemblyPath, typeof(Commands.CommandExportSimpleLogWall).FullName);
                    importExportDropDown.Items.Add(commandExportSimpleLogWall);

                    if (includeSetLocationMarks)
                    {
                        Revit.MenuBuilder.Command commandSetLocationMarks = new Revit.MenuBuilder.Command(typeof(Commands.CommandSetLocationMarks).FullName, Ac.Mui.Localization.GetString("CommandSetLocationMarks"), thisAssemblyPath, typeof(Commands.CommandSetLocationMarks).FullName);
                        importExportDropDown.Items.Add(commandSetLocationMarks);
                    }
                }

                if (includeCalculateScrews)
                {
                    // This separator is added even when exportType is None or Packs, in which case
                    // no screw command follows it.
                    importExportDropDown.Items.Add(new Revit.MenuBuilder.Separator());

                    if (exportType == ExportType.Truss | exportType == ExportType.TrussWall)
                    {
                        Revit.MenuBuilder.Command commandTrussNumberOfScrews = new Revit.MenuBuilder.Command(typeof(Commands.CommandTrussNumberOfScrews).FullName, Ac.Mui.Localization.GetString("CommandTrussNumberOfScrews"), thisAssemblyPath, typeof(Commands.CommandTrussNumberOfScrews).FullName);
                        importExportDropDown.Items.Add(commandTrussNumberOfScrews);
                    }

                    if (exportType == ExportType.Wall | exportType == ExportType.TrussWall)
                    {
                        Revit.MenuBuilder.Command commandWallNumberOfScrews = new Revit.MenuBuilder.Command(typeof(Commands.CommandWallNumberOfScrews).FullName, Ac.Mui.Localization.GetString("CommandWallNumberOfScrews"), thisAssemblyPath, typeof(Commands.CommandWallNumberOfScrews).FullName);
                        importExportDropDown.Items.Add(commandWallNumberOfScrews);
                    }
                }


                // Help and About are always added last, after a separator, whatever the settings
                // are.
                importExportDropDown.Items.Add(new Revit.MenuBuilder.Separator());

                importExportDropDown.Items.Add(new Revit.MenuBuilder.Command(typeof(Commands.commandEHelp).FullName, Ac.Mui.Localization.GetString("commandEHelp"), thisAssemblyPath, typeof(Commands.commandEHelp).FullName, Properties.Resources.icon_16x16_help));
                importExportDropDown.Items.Add(new Revit.MenuBuilder.Command(typeof(Commands.commandAbout).FullName, Ac.Mui.Localization.GetString("commandAbout"), thisAssemblyPath, typeof(Commands.commandAbout).FullName, Properties.Resources.icon_16x16_about));

                if (newVersionAvailable)
                {
                    // The update entry's caption comes from the package's component count and
                    // display name, not from a localized string.
                    importExportDropDown.Items.Add(new Revit.MenuBuilder.Command(typeof(Commands.commandUpdate).FullName, Revit.Extentions.AppVerCheckUtils.VersionCheck.GetUpdateFunctionName(CurrentPackage.Package.Components.Count, CurrentPackage.Package.DisplayName), thisAssemblyPath, typeof(Commands.commandUpdate).FullName, Properties.Resources.RecommendedUpdate));
                }

                // The ribbon tab name is taken from the package parameters and from the component
                // parameters. Both values are passed to MenuCreator.Create.
                Revit.MenuBuilder.MenuCreator.Create(application, importerExporterPanel,
                    CurrentPackage.Package.Parameters.GetValue("RibbonTabName"), CurrentComponent.Component.Parameters.GetValue("RibbonTabName"));

                // This block comes after MenuCreator.Create and uses the drop-down's
                // CreatedButton. Any exception is swallowed, so the menu stays usable, only
                // without contextual help.
                try
                {
                    Autodesk.Revit.UI.ContextualHelp contextHelp = new Autodesk.Revit.UI.ContextualHelp(Autodesk.Revit.UI.ContextualHelpType.Url, Commands.commandEHelp.GetHelpURL());
                    importExportDropDown.CreatedButton.SetContextualHelp(contextHelp);

                    // Each item is cast to PushButton and gets the same help URL as the drop-down
                    // itself.
                    foreach (Autodesk.Revit.UI.PushButton item in importExportDropDown.CreatedButton.GetItems())
                    {
                        item.SetContextualHelp(contextHelp);
                    }
                }
                catch { }
            }
        }
    }
}
