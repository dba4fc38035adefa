using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using QuabeNia.ElementExtentions.StorageClasses.CNC;
using QuabeNia.ElementExtentions.StorageClasses.CNC.DataClasses;
using QuabeNia.ElementUtils;
using QuabeNia.ElementUtils.StorageClasses;
using QuabeNia.Geometry;
using QuabeNia.Revit.FramingExtensions4D.Classes.DataClasses;
using QuabeNia.Revit.FramingExtensions4D.Forms.CncExporter.DataClasses;
using QuabeNia.Utilities.Comparers;
using QuabeNia.Utilities.Extensions;
using Localization = Ac.Mui.Localization;

namespace QuabeNia.CncUtils
{
    public enum TypeOfCncExport
    {
        /// <summary>One file per truss or wall.</summary>
        Normal,
        /// <summary>The same text in the truss's or wall's "CNC Data" parameter.</summary>
        ToParameter
    }

    /// <summary>
    /// One log of a log wall, as it is exported (length and notch positions in mm).
    /// </summary>
    public class LogForExport
    {
        public ElementId Id { get; set; }
        public string FM_SortMark { get; set; }
        public string Wall { get; set; }
        public string Pack { get; set; }
        public double Length { get; set; }
        public string NotchCode { get; set; }
        public List<double> Notches { get; set; } = new List<double>();
    }

    /// <summary>
    /// Writes frame members to CNC machines: one CSV line a member, "label,length,CODE,position,...", lengths in mm.
    /// </summary>
    public class CncExporter
    {
        public const string CncDataParameter = "CNC Data";
        public const string NumberOfScrewsParameter = "Number Of Screws";
        public const string MarkParameter = "Mark";
        private const double MillimetresPerFoot = 304.8;
        private static readonly AlphanumComparatorIvariantCultureInfo<string> NaturalOrder = new AlphanumComparatorIvariantCultureInfo<string>();
        private readonly UIApplication _uiApp;
        private bool _calculateScrews;

        public CncExporter(UIApplication uiApp)
        {
            _uiApp = uiApp;
        }

        public TypeOfCncExport ExportDestination { get; set; }
        public List<LogForExport> LogWallsForExport { get; set; }

        /// <summary>
        /// From now on, no file: the number of SCREW_COUNT commands goes into the "Number Of Screws" parameter.
        /// </summary>
        public void SetCalculateScrews() => _calculateScrews = true;

        public bool ExportTruss(Truss truss, CncConfig cncConfig, CncType kind) =>
            Export(truss, truss.Members.Select(truss.Document.GetElement).OfType<FamilyInstance>().ToList(), cncConfig, kind);

        public bool ExportWall(Element wall, TotalFrame totalFrame, CncConfig cncConfig, CncType kind) =>
            Export(wall, totalFrame.GetAllFrameBeams(wall.Document), cncConfig, kind);

        private bool Export(Element host, List<FamilyInstance> members, CncConfig cncConfig, CncType kind)
        {
            var elements = CncElementUtils.ExtractLocationCurvesForTrussMembers(members, CNCElementType.NORMAL, null);
            var text = new StringBuilder(cncConfig.Machine + "," + kind + Environment.NewLine);
            int screws = 0;
            foreach (var element in elements)
            {
                text.Append(Label(element.InstanceElement) + "," + Mm(ToMm(element.CurveOfInstance.Length)));
                foreach (var command in cncConfig.CncCommands.Where(c => c.Command == CncCommand.Stud1Stud2))
                {
                    foreach (var position in ConnectionPositions(element, elements, command))
                    {
                        text.Append("," + command.CommandCode + "," + Mm(position));
                        screws += command.CommandCode == CncConfig.ScrewCountCode ? 1 : 0;
                    }
                }

                text.Append(Environment.NewLine);
            }

            if (_calculateScrews)
            {
                return host.SetParameterValue(NumberOfScrewsParameter, screws);
            }

            if (ExportDestination == TypeOfCncExport.ToParameter)
            {
                return host.SetParameterValue(CncDataParameter, text.ToString());
            }

            return WriteFile(Path.Combine(DefaultFolder(host.Document), Label(host) + ".csv"), text.ToString());
        }

        /// <summary>
        /// Where the ends of the other members touch the element, within the command's tolerance: the distance
        /// from its start in mm, moved inward by DimensionFromStartEnd at an end.
        /// </summary>
        private static List<double> ConnectionPositions(CNCElement element, List<CNCElement> others, CncCommandInfo command)
        {
            XYZ start = element.CurveOfInstance.GetEndPoint(0), end = element.CurveOfInstance.GetEndPoint(1);
            double length = ToMm(element.CurveOfInstance.Length), tolerance = command.CommandTolerance / MillimetresPerFoot;
            var positions = new List<double>();
            foreach (var other in others.Where(o => o != element))
            {
                foreach (var point in new[] { other.CurveOfInstance.GetEndPoint(0), other.CurveOfInstance.GetEndPoint(1) })
                {
                    if (LineUtils.DistanceToSegment(start, end, point) > tolerance)
                    {
                        continue;
                    }

                    var position = ToMm(LineUtils.ProjectedDistance(start, end, point));
                    positions.Add(position <= command.CommandTolerance ? command.DimensionFromStartEnd
                        : position >= length - command.CommandTolerance ? length - command.DimensionFromStartEnd : position);
                }
            }

            positions.Sort();
            return positions;
        }

        /// <summary>
        /// One record a log of the walls (usage Log), with the notches where other logs of the model cross it in plan.
        /// </summary>
        public void CollectLogsWallFramesData(List<WallAndFrames> wallsAndFrames, CncConfig cncConfig, CNCExportSettings exportSettings)
        {
            LogWallsForExport = new List<LogForExport>();
            if (wallsAndFrames.Count == 0)
            {
                return;
            }

            var allLogs = AllLogs(wallsAndFrames[0].FrameHost.DirectFrameHost.Document);
            foreach (var wallAndFrames in wallsAndFrames)
            {
                foreach (var frame in wallAndFrames.Frames)
                {
                    LogWallsForExport.AddRange(FrameLogs(wallAndFrames.FrameHost.DirectFrameHost, frame, allLogs, cncConfig));
                }
            }
        }

        private static List<CNCElement> AllLogs(Document doc) => CncElementUtils.ExtractLocationCurvesForTrussMembers(
            Logs(CollectorUtils.GetElementsOfCategoryClass(doc, typeof(FamilyInstance)).Cast<FamilyInstance>()), CNCElementType.WALL_LOG, null);

        private static IEnumerable<LogForExport> FrameLogs(Element wall, TotalFrame frame, List<CNCElement> allLogs, CncConfig cncConfig)
        {
            var notch = cncConfig.CncCommands.FirstOrDefault(c => c.Command == CncCommand.LogNotch);
            var frameLogs = Logs(frame.GetAllFrameBeams(wall.Document)).Select(i => i.Id).ToList();
            return allLogs.Where(l => frameLogs.Contains(l.InstanceElement.Id)).Select(l => Record(l, wall, allLogs, notch));
        }

        private static LogForExport Record(CNCElement log, Element wall, List<CNCElement> allLogs, CncCommandInfo notch)
        {
            var record = new LogForExport
            {
                Id = log.InstanceElement.Id,
                FM_SortMark = log.InstanceElement.GetParameterValueString("FM_SortMark"),
                Wall = wall.GetParameterValueString(MarkParameter),
                Pack = log.InstanceElement.GetParameterValueString("FM_Pack"),
                Length = ToMm(log.CurveOfInstance.Length),
                NotchCode = notch?.CommandCode
            };
            if (notch != null)
            {
                var tolerance = notch.CommandTolerance / MillimetresPerFoot;
                foreach (var other in allLogs.Where(o => o != log))
                {
                    var crossing = LineUtils.PlanCrossing(log.CurveOfInstance, other.CurveOfInstance, tolerance);
                    if (crossing.HasValue && record.Notches.All(n => Math.Abs(n - ToMm(crossing.Value)) > notch.CommandTolerance))
                    {
                        record.Notches.Add(ToMm(crossing.Value));
                    }
                }

                record.Notches.Sort();
            }

            return record;
        }

        public bool CheckWallsForExportForMaxLogLenght(CNCExportSettings exportSettings)
        {
            var tooLong = LogWallsForExport.FirstOrDefault(l => l.Length > exportSettings.MaxLogLength);
            if (tooLong != null)
            {
                Show(Localization.GetString("messageToBigLogFound") + tooLong.Id.IntOrLong());
            }

            return tooLong == null;
        }

        public bool CheckLogsForSortByWallsParametersAndSort(bool singleFile) => CheckAndSort(l => l.Wall);

        public bool CheckLogsForSortByPackParametersAndSort(bool singleFile) => CheckAndSort(l => l.Pack);

        /// <summary>
        /// False, with a message, where a log's group value is empty; else the logs sorted by it, then by sort mark.
        /// </summary>
        private bool CheckAndSort(Func<LogForExport, string> group)
        {
            if (LogWallsForExport.Any(l => string.IsNullOrWhiteSpace(group(l))))
            {
                Show(Localization.GetString("messageWallLogsHaveEmptyParameters"));
                return false;
            }

            LogWallsForExport = LogWallsForExport.OrderBy(group, NaturalOrder).ThenBy(l => l.FM_SortMark, NaturalOrder).ToList();
            return true;
        }

        public void ExportDataByWall(CNCExportSettings exportSettings, ref List<string> createdFilePathList) =>
            ExportLogGroups(exportSettings, l => l.Wall, Localization.GetString("globalConstantWalls"), createdFilePathList);

        public void ExportDataByPack(CNCExportSettings exportSettings, ref List<string> createdFilePathList) =>
            ExportLogGroups(exportSettings, l => l.Pack, Localization.GetString("globalConstantPacks"), createdFilePathList);

        /// <summary>
        /// One CSV per group, or one named after all groups when SingleFile, in the settings' folder.
        /// </summary>
        private void ExportLogGroups(CNCExportSettings exportSettings, Func<LogForExport, string> group, string allGroupsName, List<string> createdFilePathList)
        {
            var folder = string.IsNullOrWhiteSpace(exportSettings.ExportFolder) ? DefaultFolder(_uiApp.ActiveUIDocument.Document) : exportSettings.ExportFolder;
            var files = exportSettings.SingleFile
                ? new[] { new KeyValuePair<string, List<LogForExport>>(allGroupsName, LogWallsForExport) }
                : LogWallsForExport.GroupBy(group).Select(g => new KeyValuePair<string, List<LogForExport>>(g.Key, g.ToList()));
            foreach (var file in files)
            {
                var path = Path.Combine(folder, file.Key + ".csv");
                if (!WriteFile(path, LogsText(file.Value)))
                {
                    return;
                }

                createdFilePathList.Add(path);
            }
        }

        /// <summary>
        /// One CSV of that wall's logs, in the model's folder.
        /// </summary>
        public bool ExportLogWall(Element wall, TotalFrame totalFrame, CncConfig cncConfig, ref List<string> createdFilePathList)
        {
            var records = FrameLogs(wall, totalFrame, AllLogs(wall.Document), cncConfig).OrderBy(l => l.FM_SortMark, NaturalOrder).ToList();
            var path = Path.Combine(DefaultFolder(wall.Document), Label(wall) + ".csv");
            if (!WriteFile(path, LogsText(records)))
            {
                return false;
            }

            createdFilePathList.Add(path);
            return true;
        }

        private static string LogsText(List<LogForExport> logs)
        {
            var text = new StringBuilder(string.Join(",", Localization.GetString("globalConstantLogs"), Localization.GetString("globalConstantWall"),
                Localization.GetString("globalConstantPack"), "mm") + Environment.NewLine);
            foreach (var log in logs)
            {
                text.Append(string.Join(",", log.FM_SortMark, log.Wall, log.Pack, Mm(log.Length)));
                log.Notches.ForEach(n => text.Append("," + log.NotchCode + "," + Mm(n)));
                text.Append(Environment.NewLine);
            }

            return text.ToString();
        }

        /// <summary>
        /// The instances whose family type's usage is Log.
        /// </summary>
        internal static List<FamilyInstance> Logs(IEnumerable<FamilyInstance> instances) =>
            instances.Where(i => RevitFamilyTypeParameterData.WallStud.UsageOf(i) == RevitFamilyTypeParameterData.WallStud.LogValue).ToList();

        /// <summary>
        /// The element's "Mark", else its id.
        /// </summary>
        public static string Label(Element element)
        {
            var mark = element.GetParameterValueString(MarkParameter);
            return string.IsNullOrWhiteSpace(mark) ? element.Id.IntOrLong().ToString(CultureInfo.InvariantCulture) : mark;
        }

        /// <summary>
        /// The model file's folder; the user's Documents folder for a model never saved.
        /// </summary>
        private static string DefaultFolder(Document doc) =>
            string.IsNullOrEmpty(doc.PathName) ? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) : Path.GetDirectoryName(doc.PathName);

        private static bool WriteFile(string path, string text)
        {
            try
            {
                File.WriteAllText(path, text);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                Show(Localization.GetString("messageNoPermissionsForSave") + Environment.NewLine + path);
                return false;
            }
        }

        private static void Show(string text) =>
            MessageBox.Show(text, Localization.GetString("cCNCExport"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

        private static double ToMm(double feet) => feet * MillimetresPerFoot;

        private static string Mm(double value) => Math.Round(value, 1).ToString("0.#", CultureInfo.InvariantCulture);
    }
}
