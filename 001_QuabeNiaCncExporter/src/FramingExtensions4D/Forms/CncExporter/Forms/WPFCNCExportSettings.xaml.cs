using System.Globalization;
using System.IO;
using System.Windows;
using Autodesk.Revit.UI;
using QuabeNia.Revit.FramingExtensions4D.Forms.CncExporter.DataClasses;

namespace QuabeNia.Revit.FramingExtensions4D.Forms.CncExporter.Forms
{
    /// <summary>
    /// Edits the log wall export settings; OK saves them and closes with true.
    /// </summary>
    public partial class WPFCNCExportSettings : Window
    {
        public WPFCNCExportSettings(UIApplication uiApp)
        {
            InitializeComponent();
            var settings = CNCExportSettings.OpenConfig() ?? new CNCExportSettings();
            var modelPath = uiApp.ActiveUIDocument.Document.PathName;
            rbSortByWall.IsChecked = settings.SortByWall;
            rbSortByPack.IsChecked = !settings.SortByWall;
            cbSingleFile.IsChecked = settings.SingleFile;
            tbFolder.Text = settings.ExportFolder != "" || modelPath == "" ? settings.ExportFolder : Path.GetDirectoryName(modelPath);
            tbMaxLogLength.Text = settings.MaxLogLength.ToString(CultureInfo.InvariantCulture);
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            if (!double.TryParse(tbMaxLogLength.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out var maxLogLength))
            {
                tbMaxLogLength.Focus();
                return;
            }

            new CNCExportSettings
            {
                SortByWall = rbSortByWall.IsChecked == true,
                SingleFile = cbSingleFile.IsChecked == true,
                ExportFolder = tbFolder.Text.Trim(),
                MaxLogLength = maxLogLength
            }.SaveConfig();
            DialogResult = true;
        }
    }
}
