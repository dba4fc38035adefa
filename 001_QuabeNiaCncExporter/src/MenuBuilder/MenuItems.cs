using System.Collections.Generic;
using System.Drawing;
using Autodesk.Revit.UI;

namespace QuabeNia.Revit.MenuBuilder
{
    public abstract class Item { }

    public class Panel
    {
        public Panel(string id, string text) { Id = id; Text = text; }
        public string Id { get; }
        public string Text { get; }
        public List<Item> Items { get; } = new List<Item>();
    }

    public class DropDownButton : Item
    {
        public DropDownButton(string id, string text) { Id = id; Text = text; }
        public string Id { get; }
        public string Text { get; }
        public Bitmap LargeImage { get; set; }
        public List<Item> Items { get; } = new List<Item>();
        public PulldownButton CreatedButton { get; set; }
    }

    public class Command : Item
    {
        public Command(string name, string text, string assemblyPath, string className, Bitmap image = null)
        {
            Name = name;
            Text = text;
            AssemblyPath = assemblyPath;
            ClassName = className;
            Image = image;
        }

        public string Name { get; }
        public string Text { get; }
        public string AssemblyPath { get; }
        public string ClassName { get; }
        public Bitmap Image { get; }
    }

    public class Separator : Item { }
}
