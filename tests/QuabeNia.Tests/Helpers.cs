using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using QuabeNia.CncExporter;
using RevitHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuabeNia.Tests
{
    /// <summary>
    /// Opens the host's sample model (edited where asked) from a folder of its own, and runs Core behind the
    /// licence gate with every dialog recorded and closed.
    /// </summary>
    internal static class Model
    {
        static Model()
        {
            // The user's settings files go to a folder of the test run's own.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "qn-config-" + Guid.NewGuid()));
        }

        public static string Folder(UIApplication uiApp) => Path.GetDirectoryName(uiApp.ActiveUIDocument.Document.PathName);

        public static UIApplication Open(Action<JObject> edit = null)
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "qn-" + Guid.NewGuid())).FullName;
            var model = JObject.Parse(File.ReadAllText("sample-model.json"));
            edit?.Invoke(model);
            File.WriteAllText(Path.Combine(folder, "model.json"), model.ToString());
            var uiApp = new UIApplication(new Application());
            uiApp.OpenAndActivateDocument(Path.Combine(folder, "model.json"));
            return uiApp;
        }

        public static JObject Element(JObject model, long id) =>
            (JObject)model.SelectToken($"$..[?(@.Id == {id})]");

        public static Result Run(UIApplication uiApp, string action, List<string> dialogs = null)
        {
            var core = new Core { uiApp = uiApp, action = action, TransactionName = action };
            using (var watcher = new DialogWatcher(null, 200))
            {
                core.StartProtected();
                dialogs?.AddRange(watcher.Dialogs);
            }

            return core.Result;
        }

        public static string Parameter(UIApplication uiApp, long id, string name) =>
            Utilities.Extensions.ElementExtensions.GetParameterValueString(uiApp.ActiveUIDocument.Document.GetElement(new Autodesk.Revit.DB.ElementId(id)), name);

        /// <summary>
        /// Runs body with the package file beside the add-in edited, then puts it back.
        /// </summary>
        public static void WithPackage(string from, string to, Action body)
        {
            var original = File.ReadAllText(CurrentPackage.PackageFilePath);
            try
            {
                File.WriteAllText(CurrentPackage.PackageFilePath, original.Replace(from, to));
                body();
            }
            finally
            {
                File.WriteAllText(CurrentPackage.PackageFilePath, original);
            }
        }
    }
}
