using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using QuabeNia.LoggingUtility;
using QuabeNia.LoggingUtility.Enums;

namespace QuabeNia.Common
{
    /// <summary>
    /// Settings kept by section and key in a file under the user's application data.
    /// </summary>
    public class Configuration
    {
        private static Configuration _current;
        private readonly Dictionary<string, Dictionary<string, string>> _sections;

        private Configuration(string path)
        {
            FilePath = path;
            _sections = File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path)) ?? new Dictionary<string, Dictionary<string, string>>()
                : new Dictionary<string, Dictionary<string, string>>();
        }

        public static Configuration Current => _current ??= new Configuration(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QuabeNia", "Configuration.json"));

        public string FilePath { get; }

        public Encoding UTF8 => Encoding.UTF8;

        public static string AppVersion => typeof(Configuration).Assembly.GetName().Version.ToString();

        public static string DesktopPath => Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + Path.DirectorySeparatorChar;

        /// <summary>The host's version folder on the desktop that holds Help.json and Help.xaml (a setting).</summary>
        public static string AutoCADVersion => Current.DictionaryGet("Settings", nameof(AutoCADVersion)) ?? "";

        /// <summary>The address that serves Help.json with the newest version (a setting).</summary>
        public static string AssemblyUrl => Current.DictionaryGet("Settings", nameof(AssemblyUrl)) ?? "";

        public string DictionaryGet(string section, string key) =>
            _sections.TryGetValue(section, out var values) && values.TryGetValue(key, out var value) ? value : null;

        public void DictionarySet(string section, string key, string value)
        {
            if (!_sections.TryGetValue(section, out var values))
            {
                _sections[section] = values = new Dictionary<string, string>();
            }

            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(_sections, Formatting.Indented));
        }

        /// <summary>
        /// Replaces the words {AppVersion}, {DesktopPath} and {AutoCADVersion} with their values.
        /// </summary>
        public string ParseWords(string text) => text
            .Replace("{" + nameof(AppVersion) + "}", AppVersion)
            .Replace("{" + nameof(DesktopPath) + "}", DesktopPath)
            .Replace("{" + nameof(AutoCADVersion) + "}", AutoCADVersion);

        /// <summary>
        /// Logs a failure with the suite's error handler, as a soft error.
        /// </summary>
        public void Fail(string message, Exception ex) => GlobalErrorHandler.Log(LoggingType.SoftError, message + " " + ex.Message);
    }
}
