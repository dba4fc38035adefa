// Stand-in for the host program (Revit): RevitHost.exe MODEL.json [COMMAND ...]. Reads the add-in manifests
// (*.addin) beside it, starts each StartUp application, prints the ribbon it built, opens the model as the
// active document, runs each named command on the model file's selection (a button's text or a command class's full name), prints each
// Result and message, and finally every parameter value that changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: RevitHost.exe MODEL.json [COMMAND ...]");
                return 2;
            }

            var ribbon = new UIControlledApplication();
            var assemblies = new List<Assembly>();
            var here = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            foreach (var manifest in Directory.GetFiles(here, "*.addin"))
            {
                foreach (var addIn in XDocument.Load(manifest).Root.Elements("AddIn").Where(a => (string)a.Attribute("Type") == "Application"))
                {
                    var assembly = Assembly.LoadFrom(Path.Combine(here, (string)addIn.Element("Assembly")));
                    assemblies.Add(assembly);
                    var application = (IExternalApplication)Activator.CreateInstance(assembly.GetType((string)addIn.Element("FullClassName"), true));
                    Console.WriteLine("Started " + addIn.Element("FullClassName").Value + ": " + application.OnStartup(ribbon));
                }
            }

            var buttons = PrintRibbon(ribbon);
            var uiApp = new UIApplication(new Application());
            var uidoc = uiApp.OpenAndActivateDocument(args[0]);
            var document = uidoc.Document;
            var selection = uidoc.Selection.GetElementIds();
            Console.WriteLine("Opened " + args[0]);
            var before = Values(document);
            foreach (var name in args.Skip(1))
            {
                var button = buttons.FirstOrDefault(b => b.ItemText == name || b.ClassName == name);
                var className = button?.ClassName ?? name;
                var type = assemblies.Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
                if (type == null)
                {
                    Console.WriteLine("No command '" + name + "'.");
                    continue;
                }

                uidoc.Selection.SetElementIds(selection);
                string message = "";
                Result result;
                using (new DialogWatcher(Console.WriteLine))
                {
                    try
                    {
                        result = ((IExternalCommand)Activator.CreateInstance(type)).Execute(new ExternalCommandData { Application = uiApp }, ref message, new ElementSet());
                    }
                    catch (Exception ex)
                    {
                        result = Result.Failed;
                        message = ex.GetType().Name + ": " + ex.Message;
                    }
                }

                Console.WriteLine("Command " + className + ": " + result + (string.IsNullOrEmpty(message) ? "" : " (" + message + ")"));
            }

            var after = Values(document);
            Console.WriteLine("Changed parameters:");
            foreach (var change in after.Where(a => before[a.Key] != a.Value))
            {
                Console.WriteLine("  " + change.Key + ": '" + before[change.Key] + "' -> '" + change.Value + "'");
            }

            return 0;
        }

        private static List<PushButton> PrintRibbon(UIControlledApplication ribbon)
        {
            var buttons = new List<PushButton>();
            foreach (var tab in ribbon.RibbonTabs)
            {
                Console.WriteLine("Tab " + tab);
                foreach (var panel in ribbon.GetRibbonPanels(tab))
                {
                    Console.WriteLine("  Panel " + panel.Name);
                    foreach (var item in panel.GetItems())
                    {
                        Console.WriteLine("    " + item.ItemText);
                        foreach (var button in (item as PulldownButton)?.GetItems() ?? new List<PushButton>())
                        {
                            Console.WriteLine("      " + button.ItemText + " -> " + button.ClassName);
                            buttons.Add(button);
                        }
                    }
                }
            }

            return buttons;
        }

        private static Dictionary<string, string> Values(Document document) =>
            new FilteredElementCollector(document).OfClass(typeof(Element)).SelectMany(e => e.Parameters)
                .ToDictionary(p => p.Element.Id + " " + p.Definition.Name, p =>
                    p.StorageType == StorageType.String ? p.AsString()
                    : p.StorageType == StorageType.Integer ? p.AsInteger().ToString(CultureInfo.InvariantCulture)
                    : p.AsDouble().ToString(CultureInfo.InvariantCulture));
    }
}
