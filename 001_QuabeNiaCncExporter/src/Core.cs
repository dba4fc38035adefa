/*
 * Runs one CNC-related Revit command, picked by the action string, against the current selection.
 * The commands export trusses, walls or log walls to CNC data, count screws, set location marks,
 * or write an additional-cut parameter on truss logs. Start passes StartProtected through a
 * licensing call. StartProtected sets up culture and the app domain, opens one Transaction around
 * the chosen operation, commits only on Succeeded and otherwise rolls back. The caller must set
 * uiApp, action and TransactionName before Start. _doc is assigned only inside StartProtected, so
 * the private export methods depend on being reached through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using QuabeNia.CncExporter.Commands;
using QuabeNia.CncExporter.Properties;
using QuabeNia.CncUtils;
using QuabeNia.CncUtils.WallPlusExport;
using QuabeNia.ElementExtentions;
using QuabeNia.ElementExtentions.StorageClasses.CNC;
using QuabeNia.ElementExtentions.StorageClasses.CNC.DataClasses;
using QuabeNia.ElementUtils;
using QuabeNia.ElementUtils.StorageClasses;
using QuabeNia.LoggingUtility;
using QuabeNia.ProgressBar;
using QuabeNia.Revit.Extentions.Utilities;
using QuabeNia.Revit.FramingExtensions4D;
using QuabeNia.Revit.FramingExtensions4D.Classes.DataClasses;
using QuabeNia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using QuabeNia.Revit.FramingExtensions4D.Classes.Selection;
using QuabeNia.Revit.FramingExtensions4D.Forms.CncExporter.DataClasses;
using QuabeNia.Revit.FramingExtensions4D.Forms.CncExporter.Forms;
using QuabeNia.Survey.BusinessLogic;
using QuabeNia.Utilities;
using QuabeNia.Utilities.Extensions;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

namespace QuabeNia.CncExporter
{
    internal class Core
    {
        /// <summary>
        /// Outcome of the run for the caller. StartProtected sets it to Failed first, and only a
        /// matched case overwrites it. An unknown action therefore ends as Failed, with the
        /// transaction rolled back.
        /// </summary>
        public Result Result;
        /// <summary>
        /// Must be set before Start. Its ActiveUIDocument supplies both the document and the
        /// selection that every operation reads.
        /// </summary>
        public UIApplication uiApp;
        /// <summary>
        /// Name handed to Transaction.Start, so it is the name of the single transaction that wraps
        /// the whole command.
        /// </summary>
        public string TransactionName;
        /// <summary>
        /// Assigned from the active document in StartProtected and null before that.
        /// ExportLogWallToCNC, ExportWallToCNC and CalculateNumberOfScrewsForWall pass it to the
        /// selection manager.
        /// </summary>
        private Document _doc;
        public string message;
        public ElementSet elements;
        /// <summary>
        /// Compared with the case labels in StartProtected. A value that matches no label runs no
        /// operation.
        /// </summary>
        public string action;
        public string actionParam;
        /// <summary>
        /// One transaction per run that spans the entire dispatched operation. When it is rolled
        /// back, every model change the operation made is undone together.
        /// </summary>
        private Transaction _transaction;

        /// <summary>
        /// Passes StartProtected and the CNC exporter license check to StartIfValid, so all real
        /// work happens in StartProtected through that call.
        /// </summary>
        public void Start()
        {
            Licensing.LicencingValidation.StartIfValid(StartProtected, Licensing.Licenses.CheckForCncExporterLicense);
        }

        public void StartProtected()
        {
            // The culture is reset to the original before the language and decimal format are
            // applied. Each run therefore starts from the same culture rather than from what an
            // earlier run left behind.
            Ac.Mui.Utils.Culture.ResetCurrentCultureToOriginal();
            Ac.Mui.Localization.Language = Utilities.AppDomainUtils.ConfigAppDomain.GetDesiredLanguage();
            Ac.Mui.Utils.Culture.SetEnglishDecimalNumberFormat();
            // Registers language, product texts, help URL and component display name.
            // GetComponentName later reads the name back as the caption for the error message box.
            Utilities.AppDomainUtils.ConfigAppDomain.InitAppDomain(Ac.Mui.Localization.Language,
                Properties.Resources.ApplicationData_ProductH2, Properties.Resources.ApplicationData_SubProductH2,
                commandEHelp.GetHelpURL(), CurrentComponent.Component.DisplayName);
            Utilities.AppDomainUtils.ConfigAppDomain.SetComponentName(CurrentComponent.Component.DisplayName);
            // Set to Failed before the global error check. The early return that follows then
            // reports failure without ever creating a transaction.
            Result = Result.Failed;
            if (GlobalErrorHandler.HaveGlobalErrors())
            {
                return;
            }

            _doc = uiApp.ActiveUIDocument.Document;
            // Created and started before the switch, so anything an operation writes to the
            // document falls inside this transaction.
            _transaction = new Transaction(uiApp.ActiveUIDocument.Document);
            _transaction.Start(TransactionName);
            try
            {
                // The Howick/Metroll pairs pick the CncType. The Normal/ToParameter pairs pick the
                // TypeOfCncExport given to the exporter. The two screw commands take no CncType
                // and build a default Howick config themselves.
                switch (action)
                {
                    case "CommandExportHowickTruss":
                        Result = ExportTrussToCNC(TypeOfCncExport.Normal, CncType.Howick);
                        break;
                    case "CommandExportMetrollTruss":
                        Result = ExportTrussToCNC(TypeOfCncExport.Normal, CncType.Metroll);
                        break;
                    case "CommandExportHowickTrussToParameter":
                        Result = ExportTrussToCNC(TypeOfCncExport.ToParameter, CncType.Howick);
                        break;
                    case "CommandExportMetrollTrussToParameter":
                        Result = ExportTrussToCNC(TypeOfCncExport.ToParameter, CncType.Metroll);
                        break;
                    case "CommandExportHowickWallToParameter":
                        Result = ExportWallToCNC(TypeOfCncExport.ToParameter, CncType.Howick);
                        break;
                    case "CommandExportMetrollWallToParameter":
                        Result = ExportWallToCNC(TypeOfCncExport.ToParameter, CncType.Metroll);
                        break;
                    case "CommandTrussNumberOfScrews":
                        Result = CalculateNumberOfScrewsForTruss();
                        break;
                    case "CommandExportHowickWall":
                        Result = ExportWallToCNC(TypeOfCncExport.Normal, CncType.Howick);
                        break;
                    case "CommandExportMetrollWall":
                        Result = ExportWallToCNC(TypeOfCncExport.Normal, CncType.Metroll);
                        break;
                    case "CommandWallNumberOfScrews":
                        Result = CalculateNumberOfScrewsForWall();
                        break;
                    case "CommandExportSimpleLogWall":
                        Result = ExportLogWallToCNC(TypeOfCncExport.Normal, CncType.SimpleLogWall);
                        break;
                    case "CommandSetLocationMarks":
                        Result = SetLocationMarks();
                        break;
                    case "CommandSetAdditionalCut":
                        Result = SetAdditionalCut();
                        break;
                }

                // Commit or rollback happens only while the transaction is still Started. If an
                // operation has already ended it, nothing more is done here.
                if (_transaction.GetStatus() == TransactionStatus.Started)
                {
                    // Cancelled and Failed both roll back. When a loop aborts at, say, the second
                    // of three walls, any model changes made for the first wall are discarded as
                    // well.
                    if (Result == Result.Succeeded)
                    {
                        _transaction.Commit();
                    }
                    else
                    {
                        _transaction.RollBack();
                    }
                }
            }
            catch (Exception ex)
            {
                // Result is assigned only after a method returns. An exception thrown inside the
                // operation therefore leaves Result at Failed, and the transaction is rolled back
                // before the full exception text is shown.
                if (_transaction.GetStatus() == TransactionStatus.Started)
                {
                    _transaction.RollBack();
                }

                System.Windows.Forms.MessageBox.Show(ex.ToString(), Utilities.AppDomainUtils.ConfigAppDomain.GetComponentName(),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Runs after both a normal finish and a caught exception, though not after the early
            // return on global errors.
            ProgressUtilities.Hide(true);
            SurveyHelper.InitializeSurvey();
        }

        /// <summary>
        /// With bySettigs true, a settings dialog drives a batch export through
        /// CollectLogsWallFramesData and the ExportDataBy methods. With it false, each frame goes
        /// to ExportLogWall in turn. The call in StartProtected passes no third argument, so
        /// commands reach the dialog path.
        /// </summary>
        private Result ExportLogWallToCNC(TypeOfCncExport exportDestination, CncType cncType, bool bySettigs = true)
        {
            Result result = Result.Succeeded;
            try
            {
                // This global is also set by SetAdditionalCutParameter, ExportWallToCNC and
                // CalculateNumberOfScrewsForWall, so it always holds the value from whichever of
                // them ran last.
                GLOBAL_STATE.FRAME_HOST_TYPE = FrameHostType.LogWall;
                List<WallAndFrames> wallsAndFramesFromStudOrWall =
                    WallStudSelectionManager.GetWallsAndFramesFromStudOrWall(_doc, uiApp.ActiveUIDocument, "", false, false,
                        false);
                // Sorted by level and id so that walls are handled, and progress is reported, in a
                // stable order.
                wallsAndFramesFromStudOrWall = SortUtilities.SortByLevelAndId(wallsAndFramesFromStudOrWall);

                //Cleanups
                SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);

                if (wallsAndFramesFromStudOrWall.Count > 0)
                {
                    if (bySettigs)
                    {
                        WPFCNCExportSettings frm = new WPFCNCExportSettings(uiApp);
                        if (frm.ShowDialog() == true)
                        {
                            // The dialog result alone carries no settings. They are read back from
                            // the stored config after OK. If the dialog is cancelled or OpenConfig
                            // returns null, the method ends with result still Succeeded and
                            // nothing exported.
                            CNCExportSettings exportSettings = CNCExportSettings.OpenConfig();
                            if (exportSettings != null)
                            {
                                CncUtils.CncExporter cncExporter = new CncUtils.CncExporter(uiApp);
                                cncExporter.ExportDestination = exportDestination;
                                CncConfig cncConfig =
                                    CncConfigRepositoryDummy.GetCncConfig(cncType);
                                // Fills cncExporter.LogWallsForExport. The checks and exports
                                // below all work on that list.
                                cncExporter.CollectLogsWallFramesData(wallsAndFramesFromStudOrWall, cncConfig, exportSettings);

                                if (cncExporter.LogWallsForExport != null && cncExporter.LogWallsForExport.Count > 0)
                                {
                                    // Logs without an FM_SortMark are dropped before ordering.
                                    // Because the emptiness check above has already passed, a list
                                    // where every mark is blank ends up exporting nothing and
                                    // showing no message.
                                    cncExporter.LogWallsForExport.RemoveAll(x => string.IsNullOrWhiteSpace(x.FM_SortMark));

                                    List<string> createdFilePathList = new List<string>();
                                    // Ordering is by FM_SortMark using
                                    // AlphanumComparatorIvariantCultureInfo. The ExportDataBy
                                    // methods receive the logs in this order.
                                    cncExporter.LogWallsForExport = cncExporter.LogWallsForExport.OrderBy(x => x.FM_SortMark, new Utilities.Comparers.AlphanumComparatorIvariantCultureInfo<string>()).ToList();

                                    // A failed maximum log length check returns Cancelled, which
                                    // makes StartProtected roll back.
                                    if (!cncExporter.CheckWallsForExportForMaxLogLenght(exportSettings))
                                    {
                                        return Result.Cancelled;
                                    }

                                    // SortByWall selects grouping by wall or by pack. Each branch
                                    // first validates and sorts with its own Check method, passing
                                    // SingleFile, and returns Cancelled if that check fails. Both
                                    // branches append the created paths to createdFilePathList.
                                    if (exportSettings.SortByWall)
                                    {
                                        if (!cncExporter.CheckLogsForSortByWallsParametersAndSort(exportSettings.SingleFile))
                                        {
                                            return Result.Cancelled;
                                        }

                                        cncExporter.ExportDataByWall(exportSettings, ref createdFilePathList);
                                    }
                                    else
                                    {
                                        if (!cncExporter.CheckLogsForSortByPackParametersAndSort(exportSettings.SingleFile))
                                        {
                                            return Result.Cancelled;
                                        }

                                        cncExporter.ExportDataByPack(exportSettings, ref createdFilePathList);
                                    }

                                    if (createdFilePathList != null && createdFilePathList.Count > 0)
                                    {
                                        // Paths are joined by newlines, with none after the last.
                                        // For two paths a and b, the list part reads "a\nb".
                                        String msg = "CNC Export finnished.\n\n";
                                        msg += "Exported logs files:\n";
                                        for (int i = 0; i < createdFilePathList.Count; i++)
                                        {
                                            msg += createdFilePathList[i];
                                            if (i != createdFilePathList.Count - 1)
                                            {
                                                msg += "\n";
                                            }
                                        }

                                        MessageBoxUtilities.ShowMessage1(msg, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                    }
                                }
                                else
                                {
                                    // Reached when collection produced no log walls at all. The
                                    // information message is followed by Cancelled, so the
                                    // transaction rolls back.
                                    System.Windows.Forms.MessageBox.Show(Ac.Mui.Localization.GetString("messageNoLogWallsSelected"),
                                        Ac.Mui.Localization.GetString("cCNCExport"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    result = Result.Cancelled;
                                }
                            }
                        }
                    }
                    else
                    {
                        // This path shows its own progress window and exports frame by frame. The
                        // first false from ExportLogWall returns Cancelled, and the remaining
                        // frames are skipped.
                        Progress.Show(Ac.Mui.Localization.GetString("cCNCExport"), true, false);
                        int counter = 0;
                        CncUtils.CncExporter cncExporter = new CncUtils.CncExporter(uiApp);
                        cncExporter.ExportDestination = exportDestination;
                        List<string> createdFilePathList = new List<string>();
                        foreach (WallAndFrames wallAndFrames in wallsAndFramesFromStudOrWall)
                        {
                            Progress.SetStatus(
                                string.Format(
                                    Ac.Mui.Localization.GetString("messagExportintWallToCNCMultipleFrames"),
                                    ++counter, wallsAndFramesFromStudOrWall.Count, wallAndFrames.FrameHost.DirectFrameHost.Id.IntOrLong()));
                            if (wallAndFrames != null)
                            {
                                // Only frames whose configuration type is Frame are exported.
                                // Frames with any other config type in the same wall are ignored.
                                List<TotalFrame> resultList =
                                    wallAndFrames.Frames.FindAll(
                                        x =>
                                            x.DefaultFrameInfo.DefaultCommonFramingSettings.ConfigType ==
                                            Config.ConfigurationType.Frame);
                                foreach (TotalFrame totalFrame in resultList)
                                {
                                    // The config is fetched again for every frame rather than once
                                    // before the loop.
                                    CncConfig cncConfig =
                                        CncConfigRepositoryDummy.GetCncConfig(cncType);
                                    if (!cncExporter.ExportLogWall(wallAndFrames.FrameHost.DirectFrameHost, totalFrame, cncConfig, ref createdFilePathList))
                                    {
                                        return Result.Cancelled;
                                    }
                                }
                            }
                        }

                        if (createdFilePathList != null && createdFilePathList.Count > 0)
                        {
                            String msg = "CNC Export finnished.\n\n";
                            msg += "Exported logs files:\n";
                            for (int i = 0; i < createdFilePathList.Count; i++)
                            {
                                msg += createdFilePathList[i];
                                if (i != createdFilePathList.Count - 1)
                                {
                                    msg += "\n";
                                }
                            }

                            MessageBoxUtilities.ShowMessage1(msg, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Ac.Mui.Localization.GetString("messageNoWallsSelected"),
                        Ac.Mui.Localization.GetString("cCNCExport"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    result = Result.Cancelled;
                }
            }
            finally
            {
                // The dialog path does not call Progress.Show in this method, so the IsShown check
                // keeps the hide conditional. Returns from inside the try still pass through here.
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }
            }

            return result;
        }

        /// <summary>
        /// Maps the boolean from SetAdditionalCutParameter to Succeeded or Cancelled. The
        /// transaction commits only when at least one parameter write reported success.
        /// </summary>
        private Result SetAdditionalCut()
        {
            Result result = Result.Cancelled;
            if (SetAdditionalCutParameter(uiApp))
            {
                result = Result.Succeeded;
            }

            return result;
        }

        /// <summary>
        /// Static, taking the document from uiApp directly, so it can run without a Core instance
        /// or _doc. For each Frame-type frame it reduces the beams to truss logs and finds each
        /// log's connected elements. It then writes the needsAdditionalCut result into the
        /// additional-cut shared parameter.
        /// </summary>
        public static bool SetAdditionalCutParameter(UIApplication uiApp)
        {
            bool result = false;
            var doc = uiApp.ActiveUIDocument.Document;
            GLOBAL_STATE.FRAME_HOST_TYPE = FrameHostType.TrussLog;

            List<WallAndFrames> wallsAndFramesFromStudOrWall =
                WallStudSelectionManager.GetWallsAndFramesFromStudOrWall(doc, uiApp.ActiveUIDocument, "",
                    false, false,
                    false);
            wallsAndFramesFromStudOrWall = SortUtilities.SortByLevelAndId(wallsAndFramesFromStudOrWall);

            //Cleanups
            SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);

            if (wallsAndFramesFromStudOrWall.Count > 0)
            {
                // This method does not hide the progress window itself. It relies on whoever calls
                // it to close the window.
                Progress.Show(Ac.Mui.Localization.GetString("messageMarkingFrames"), true, false);
                int counter = 0;
                foreach (WallAndFrames wallAndFrames in wallsAndFramesFromStudOrWall)
                {
                    if (wallAndFrames != null)
                    {
                        Progress.SetStatus(
                            string.Format(
                                Ac.Mui.Localization.GetString("messageAnalizingFrames"),
                                ++counter, wallsAndFramesFromStudOrWall.Count, wallAndFrames.FrameHost.DirectFrameHost.Id.IntOrLong()));
                        List<TotalFrame> resultList =
                            wallAndFrames.Frames.FindAll(
                                x =>
                                    x.DefaultFrameInfo.DefaultCommonFramingSettings.ConfigType ==
                                    Config.ConfigurationType.Frame);
                        foreach (TotalFrame totalFrame in resultList)
                        {
                            Progress.SetComment(Ac.Mui.Localization.GetString("messageCollectingFrames"));
                            // The list passes through three filters: non-empty, then nulls
                            // removed, then anything that is not a truss log removed. Each filter
                            // is followed by a count check before the next step runs.
                            List<FamilyInstance> selectedFrameFamilyInstanceFromFrameHostExLogData = totalFrame.GetAllFrameBeams(doc);
                            if (selectedFrameFamilyInstanceFromFrameHostExLogData != null &&
                                selectedFrameFamilyInstanceFromFrameHostExLogData.Count >
                                0)
                            {
                                //Cleanups
                                selectedFrameFamilyInstanceFromFrameHostExLogData.RemoveAll(
                                    x => x == null);
                                if (selectedFrameFamilyInstanceFromFrameHostExLogData != null &&
                                    selectedFrameFamilyInstanceFromFrameHostExLogData.Count >
                                    0)
                                {
                                    //Cleanups
                                    selectedFrameFamilyInstanceFromFrameHostExLogData.RemoveAll(
                                        x =>
                                            x.Symbol.GetParameterValueString(
                                                Properties.Resources
                                                    .RememberSelectionUserData_Key_WallStud_Usage) !=
                                            RevitFamilyTypeParameterData.WallStud.TrussLogValue);
                                    if (selectedFrameFamilyInstanceFromFrameHostExLogData != null &&
                                        selectedFrameFamilyInstanceFromFrameHostExLogData.Count >
                                        0)
                                    {
                                        // Curves are extracted as NORMAL elements. Every member
                                        // then gets its lengthening data collected before any
                                        // member is analysed in the loop below.
                                        List<CNCElement> cncTrussMembers =
                                            CncElementUtils.ExtractLocationCurvesForTrussMembers(
                                                selectedFrameFamilyInstanceFromFrameHostExLogData,
                                                CNCElementType.NORMAL, null);
                                        if (cncTrussMembers != null &&
                                            cncTrussMembers.Count > 0)
                                        {
                                            //Collect extendedLog data (etc. TC/TT angle to log...)
                                            cncTrussMembers.ForEach(x => x.CollectLengheningData(false, true));
                                            foreach (CNCElement cncElement in cncTrussMembers)
                                            {
                                                if (cncElement != null &&
                                                    cncElement.InstanceElement != null &&
                                                    cncElement.CurveOfInstance != null)
                                                {
                                                    // Connected elements are gathered against the frame
                                                    // host as WALL_LOG. Only logs that actually have
                                                    // connected elements are analysed and written.
                                                    CNCElement cNCElementOut =
                                                        CNCElementCollection.CollectConnectedElementsForLog(
                                                            wallAndFrames.FrameHost.DirectFrameHost,
                                                            CNCElementType.WALL_LOG, cncElement, false);
                                                    if (cNCElementOut != null &&
                                                        cNCElementOut.ConnectedOtherElements != null &&
                                                        cNCElementOut.ConnectedOtherElements.Count > 0)
                                                    {
                                                        // Of the three outputs, only needsAdditionalCut is
                                                        // used. It is written as the parameter value even
                                                        // when it is false.
                                                        CNCElementCollection.AnalyzeLogForAdditionalElementsData(cNCElementOut, out bool isFirstNonZeroRotationAngle, out bool isSecondNonZeroRotationAngle, out bool needsAdditionalCut);
                                                        // result becomes true if any single write succeeds.
                                                        // With three logs where only the second write
                                                        // succeeds, the method returns true, and the writes
                                                        // that did happen are committed.
                                                        if (cNCElementOut.InstanceElement.SetParameterValue(Properties.Resources.SharedParameterColumnName_additional_cut, needsAdditionalCut))
                                                        {
                                                            result = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // With nothing selected, the message uses the command's own localized caption, and
                // the false result turns into Cancelled.
                System.Windows.Forms.MessageBox.Show(Ac.Mui.Localization.GetString("messageNoWallsSelected"),
                    Ac.Mui.Localization.GetString("CommandSetAdditionalCut"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            return result;
        }

        /// <summary>
        /// Delegates all the work to WallLocationMarker.MarkWallLogs. A true return becomes
        /// Succeeded, and anything else rolls back in StartProtected.
        /// </summary>
        private Result SetLocationMarks()
        {
            Result result = Result.Cancelled;
            if (WallLocationMarker.MarkWallLogs(uiApp))
            {
                result = Result.Succeeded;
            }

            return result;
        }

        /// <summary>
        /// Reads the selected trusses and exports each one with the config for cncType.
        /// CncType.TRUSS_NAD is passed as the third argument whatever cncType is. Unlike the wall
        /// methods, this one does not clear the selection.
        /// </summary>
        private Result ExportTrussToCNC(TypeOfCncExport exportDestination, CncType cncType)
        {
            Result result = Result.Succeeded;
            try
            {
                List<Truss> list = SelectionUtils.GetAllTrussesFromSelection(uiApp.ActiveUIDocument);
                if (list.Count > 0)
                {
                    Progress.Show(Ac.Mui.Localization.GetString("cCNCExport"), true, false);
                    int counter = 0;
                    CncUtils.CncExporter cncExporter = new CncUtils.CncExporter(uiApp);
                    cncExporter.ExportDestination = exportDestination;
                    foreach (Truss truss in list)
                    {
                        Progress.SetStatus(
                            string.Format(Ac.Mui.Localization.GetString("messagExportintTrussToCNCMultipleFrames"),
                                ++counter, list.Count, truss.Id.IntOrLong()));
                        if (truss != null)
                        {
                            // The config is fetched again for each truss.
                            CncConfig cncConfig =
                                CncConfigRepositoryDummy.GetCncConfig(cncType);
                            // The first truss that fails to export stops the loop with Cancelled.
                            // The finally block still hides the progress window, and
                            // StartProtected rolls back.
                            if (!cncExporter.ExportTruss(truss, cncConfig, CncType.TRUSS_NAD))
                            {
                                return Result.Cancelled;
                            }
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Ac.Mui.Localization.GetString("messageNoTrussesSelected"),
                        Ac.Mui.Localization.GetString("cCNCExport"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    result = Result.Cancelled;
                }
            }
            finally
            {
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }
            }

            return result;
        }

        /// <summary>
        /// Runs the truss export path in screw-counting mode. The exporter is switched with
        /// SetCalculateScrews, and a default Howick config is switched with SetCalulateScrews.
        /// ExportDestination is left unset here.
        /// </summary>
        private Result CalculateNumberOfScrewsForTruss()
        {
            Result result = Result.Succeeded;
            try
            {
                List<Truss> list = SelectionUtils.GetAllTrussesFromSelection(uiApp.ActiveUIDocument);
                if (list.Count > 0)
                {
                    Progress.Show(Ac.Mui.Localization.GetString("cCalulateCNCSrews"), true, false);
                    int counter = 0;
                    CncUtils.CncExporter cncExporter = new CncUtils.CncExporter(uiApp);
                    cncExporter.SetCalculateScrews();
                    // One config is built before the loop and shared by every truss, unlike
                    // ExportTrussToCNC, which fetches one per truss.
                    CncConfig howickCncConfig = CncConfigRepositoryDummy.CreateDefaultCNCCommandHowick(true);
                    howickCncConfig.SetCalulateScrews();
                    foreach (Truss truss in list)
                    {
                        Progress.SetStatus(string.Format(Ac.Mui.Localization.GetString("messageCalulatingCNCScrewsTruss"),
                            ++counter, list.Count, truss.Id.IntOrLong()));
                        if (truss != null)
                        {
                            if (!cncExporter.ExportTruss(truss, howickCncConfig, CncType.TRUSS_NAD))
                            {
                                return Result.Cancelled;
                            }
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Ac.Mui.Localization.GetString("messageNoTrussesSelected"),
                        Ac.Mui.Localization.GetString("cCNCExport"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    result = Result.Cancelled;
                }
            }
            finally
            {
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }
            }

            return result;
        }

        /// <summary>
        /// Same shape as ExportTrussToCNC but driven by walls and their Frame-type frames. Each
        /// frame is passed to ExportWall with CncType.WALL_NAD and the config for cncType.
        /// </summary>
        private Result ExportWallToCNC(TypeOfCncExport exportDestination, CncType cncType)
        {
            Result result = Result.Succeeded;
            try
            {
                GLOBAL_STATE.FRAME_HOST_TYPE = FrameHostType.Wall;
                List<WallAndFrames> wallsAndFramesFromStudOrWall =
                    WallStudSelectionManager.GetWallsAndFramesFromStudOrWall(_doc, uiApp.ActiveUIDocument, "", false, false,
                        false);
                // Sorted by level and id so that walls are exported in a stable order. The
                // selection is cleared right after reading it.
                wallsAndFramesFromStudOrWall = SortUtilities.SortByLevelAndId(wallsAndFramesFromStudOrWall);

                //Cleanups
                SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);

                if (wallsAndFramesFromStudOrWall.Count > 0)
                {
                    Progress.Show(Ac.Mui.Localization.GetString("cCNCExport"), true, false);
                    int counter = 0;
                    CncUtils.CncExporter cncExporter = new CncUtils.CncExporter(uiApp);
                    cncExporter.ExportDestination = exportDestination;
                    foreach (WallAndFrames wallAndFrames in wallsAndFramesFromStudOrWall)
                    {
                        Progress.SetStatus(
                            string.Format(
                                Ac.Mui.Localization.GetString("messagExportintWallToCNCMultipleFrames"),
                                ++counter, wallsAndFramesFromStudOrWall.Count, wallAndFrames.FrameHost.DirectFrameHost.Id.IntOrLong().ToString()));
                        if (wallAndFrames != null)
                        {
                            List<TotalFrame> resultList =
                                wallAndFrames.Frames.FindAll(
                                    x =>
                                        x.DefaultFrameInfo.DefaultCommonFramingSettings.ConfigType ==
                                        Config.ConfigurationType.Frame);
                            foreach (TotalFrame totalFrame in resultList)
                            {
                                CncConfig cncConfig =
                                    CncConfigRepositoryDummy.GetCncConfig(cncType);
                                // The first frame that fails returns Cancelled at once. Frames and
                                // walls not yet reached are not exported.
                                if (!cncExporter.ExportWall(wallAndFrames.FrameHost.DirectFrameHost, totalFrame, cncConfig, CncType.WALL_NAD))
                                {
                                    return Result.Cancelled;
                                }
                            }
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Ac.Mui.Localization.GetString("messageNoWallsSelected"),
                        Ac.Mui.Localization.GetString("cCNCExport"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    result = Result.Cancelled;
                }
            }
            finally
            {
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }
            }

            return result;
        }

        /// <summary>
        /// Counts screws by running the wall export with a default Howick config. In that config,
        /// the Stud1Stud2 command code is replaced with CncConfig.ScrewCountCode, which differs
        /// from the truss version's SetCalulateScrews call.
        /// </summary>
        private Result CalculateNumberOfScrewsForWall()
        {
            Result result = Result.Succeeded;
            try
            {
                GLOBAL_STATE.FRAME_HOST_TYPE = FrameHostType.Wall;
                List<WallAndFrames> wallsAndFramesFromStudOrWall =
                    WallStudSelectionManager.GetWallsAndFramesFromStudOrWall(_doc, uiApp.ActiveUIDocument, "", false, false,
                        false);
                wallsAndFramesFromStudOrWall = SortUtilities.SortByLevelAndId(wallsAndFramesFromStudOrWall);

                //Cleanups
                SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);

                if (wallsAndFramesFromStudOrWall.Count > 0)
                {
                    Progress.Show(Ac.Mui.Localization.GetString("cCalulateCNCSrews"), true, false);
                    int counter = 0;
                    CncUtils.CncExporter cncExporter = new CncUtils.CncExporter(uiApp);
                    cncExporter.SetCalculateScrews();
                    CncConfig howickCncConfig = CncConfigRepositoryDummy.CreateDefaultCNCCommandHowick(true);
                    // First throws InvalidOperationException if the config holds no Stud1Stud2
                    // command. The catch in StartProtected then rolls back and shows the
                    // exception.
                    howickCncConfig.CncCommands.First(x => x.Command == CncCommand.Stud1Stud2).CommandCode = CncConfig.ScrewCountCode;
                    foreach (WallAndFrames wallAndFrames in wallsAndFramesFromStudOrWall)
                    {
                        Progress.SetStatus(
                            string.Format(Ac.Mui.Localization.GetString("messageCalulatingCNCScrewsWall"),
                                ++counter, wallsAndFramesFromStudOrWall.Count, wallAndFrames.FrameHost.DirectFrameHost.Id.IntOrLong().ToString()));
                        if (wallAndFrames != null)
                        {
                            List<TotalFrame> resultList =
                                wallAndFrames.Frames.FindAll(
                                    x =>
                                        x.DefaultFrameInfo.DefaultCommonFramingSettings.ConfigType ==
                                        Config.ConfigurationType.Frame);
                            // Every Frame-type frame of every wall uses the same modified config
                            // object, so the command code change applies to all of them.
                            foreach (TotalFrame totalFrame in resultList)
                            {
                                if (!cncExporter.ExportWall(wallAndFrames.FrameHost.DirectFrameHost, totalFrame,
                                    howickCncConfig, CncType.WALL_NAD))
                                {
                                    return Result.Cancelled;
                                }
                            }
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Ac.Mui.Localization.GetString("messageNoWallsSelected"),
                        Ac.Mui.Localization.GetString("cCNCExport"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    result = Result.Cancelled;
                }
            }
            finally
            {
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }
            }

            return result;
        }
    }
}
