// Stand-in for the host's (Revit's) UI API: commands, documents, selection and a ribbon that records
// what is added so that it can be listed. Button images are System.Drawing.Bitmap here, since the
// host's WPF image types cannot load under Mono.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Attributes
{
    public enum RegenerationOption { Manual }
    public enum TransactionMode { Manual, ReadOnly }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute { public RegenerationAttribute(RegenerationOption option) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute { public TransactionAttribute(TransactionMode mode) { } }
}

namespace Autodesk.Revit.UI.Selection
{
    public class Selection
    {
        private List<ElementId> _ids = new List<ElementId>();
        public ICollection<ElementId> GetElementIds() => _ids.ToList();
        public void SetElementIds(ICollection<ElementId> ids) => _ids = ids.ToList();
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Succeeded, Failed, Cancelled }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class ExternalCommandData
    {
        public UIApplication Application { get; set; }
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }
        public Selection.Selection Selection { get; } = new Selection.Selection();
    }

    public class UIApplication
    {
        public UIApplication(Application application) { Application = application; }
        public Application Application { get; }
        public UIDocument ActiveUIDocument { get; private set; }

        public UIDocument OpenAndActivateDocument(string path)
        {
            var document = Application.OpenDocumentFile(path, out var selection);
            ActiveUIDocument = new UIDocument(document);
            ActiveUIDocument.Selection.SetElementIds(selection);
            return ActiveUIDocument;
        }
    }

    public class UIControlledApplication
    {
        private readonly Dictionary<string, List<RibbonPanel>> _tabs = new Dictionary<string, List<RibbonPanel>>();
        public ControlledApplication ControlledApplication { get; } = new ControlledApplication();
        public IEnumerable<string> RibbonTabs => _tabs.Keys;

        public void CreateRibbonTab(string tabName)
        {
            if (_tabs.ContainsKey(tabName)) throw new ArgumentException("A tab named '" + tabName + "' already exists.");
            _tabs.Add(tabName, new List<RibbonPanel>());
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!_tabs.TryGetValue(tabName, out var panels)) throw new ArgumentException("No tab named '" + tabName + "'.");
            var panel = new RibbonPanel(panelName);
            panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName) => _tabs[tabName].ToList();
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> _items = new List<RibbonItem>();
        internal RibbonPanel(string name) { Name = name; }
        public string Name { get; }
        public IList<RibbonItem> GetItems() => _items.ToList();

        public RibbonItem AddItem(RibbonItemData data)
        {
            RibbonItem item = data is PulldownButtonData pulldown ? new PulldownButton(pulldown)
                : data is PushButtonData push ? new PushButton(push) : throw new ArgumentException("Unknown item data.");
            _items.Add(item);
            return item;
        }
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name, string text) { Name = name; Text = text; }
        public string Name { get; }
        public string Text { get; set; }
    }

    public abstract class ButtonData : RibbonItemData
    {
        protected ButtonData(string name, string text) : base(name, text) { }
        public Bitmap Image { get; set; }
        public Bitmap LargeImage { get; set; }
    }

    public class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }
        public string AssemblyName { get; }
        public string ClassName { get; }
    }

    public class PulldownButtonData : ButtonData
    {
        public PulldownButtonData(string name, string text) : base(name, text) { }
    }

    public enum ContextualHelpType { Url, ChmFile }

    public class ContextualHelp
    {
        public ContextualHelp(ContextualHelpType helpType, string helpPath) { HelpType = helpType; HelpPath = helpPath; }
        public ContextualHelpType HelpType { get; }
        public string HelpPath { get; }
    }

    public abstract class RibbonItem
    {
        private ContextualHelp _help;
        protected RibbonItem(ButtonData data) { Name = data.Name; ItemText = data.Text; Image = data.Image; LargeImage = data.LargeImage; }
        public string Name { get; }
        public string ItemText { get; set; }
        public Bitmap Image { get; set; }
        public Bitmap LargeImage { get; set; }
        public void SetContextualHelp(ContextualHelp help) => _help = help;
        public ContextualHelp GetContextualHelp() => _help;
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData data) : base(data) { AssemblyName = data.AssemblyName; ClassName = data.ClassName; }
        public string AssemblyName { get; }
        public string ClassName { get; }
    }

    public class PulldownButton : RibbonItem
    {
        private readonly List<PushButton> _buttons = new List<PushButton>();
        internal PulldownButton(PulldownButtonData data) : base(data) { }
        public PushButton AddPushButton(PushButtonData data)
        {
            var button = new PushButton(data);
            _buttons.Add(button);
            return button;
        }
        public void AddSeparator() { }
        public IList<PushButton> GetItems() => _buttons.ToList();
    }
}
