using System;
using System.IO;
using QuabeNia.CommonControls.HelperClasses;

namespace QuabeNia.Revit.FramingExtensions4D.Forms.CncExporter.DataClasses
{
    /// <summary>
    /// How log walls are exported, as the settings window saved it in the user's application data.
    /// </summary>
    public class CNCExportSettings
    {
        public static string ConfigPath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QuabeNia", "CncExporter", "CNCExportSettings.json");

        /// <summary>True: one file (or group) a wall; false: a pack.</summary>
        public bool SortByWall { get; set; } = true;
        public bool SingleFile { get; set; }
        /// <summary>Where the files go; empty: the model's folder.</summary>
        public string ExportFolder { get; set; } = "";
        /// <summary>The longest log the machine takes, in mm.</summary>
        public double MaxLogLength { get; set; } = 17000;

        /// <summary>
        /// What the settings window saved; the defaults where nothing was saved; null where the file is unreadable.
        /// </summary>
        public static CNCExportSettings OpenConfig() =>
            File.Exists(ConfigPath) ? JsonDeserializer<CNCExportSettings>.DeserializeJson(File.ReadAllText(ConfigPath)) : new CNCExportSettings();

        public void SaveConfig()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
            File.WriteAllText(ConfigPath, JsonDeserializer<CNCExportSettings>.Serialize(this));
        }
    }
}
