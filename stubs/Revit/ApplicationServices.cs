// Stand-in for the host's (Revit's) application services. OpenDocumentFile reads a model file:
// JSON in feet, {"PathName", "Levels", "Symbols", "Walls", "Instances", "Trusses", "Selection"}; a relative
// PathName is taken from the model file's folder, an empty one is a model never saved.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.ApplicationServices
{
    public enum ProductType { Revit, MEP }

    public class ControlledApplication
    {
        public ProductType Product { get; set; } = ProductType.Revit;
    }

    public class Application
    {
        public Document OpenDocumentFile(string path) => OpenDocumentFile(path, out _);

        internal Document OpenDocumentFile(string path, out List<ElementId> selection)
        {
            var model = JObject.Parse(File.ReadAllText(path));
            var pathName = (string)model["PathName"] ?? "";
            var doc = new Document { PathName = pathName == "" ? "" : Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), pathName)) };
            foreach (JObject item in Items(model, "Levels"))
                doc.Add(Fill(new Level { Elevation = (double)item["Elevation"] }, item));
            foreach (JObject item in Items(model, "Symbols"))
                doc.Add(Fill(new FamilySymbol(), item));
            foreach (JObject item in Items(model, "Walls"))
                doc.Add(Fill(new Wall { LevelId = Id(item["Level"]), Location = Curve(item) }, item));
            foreach (JObject item in Items(model, "Instances"))
            {
                var instance = Fill(new FamilyInstance { Location = Curve(item) }, item);
                instance.Symbol = (FamilySymbol)doc.GetElement(Id(item["Symbol"]));
                instance.Host = doc.GetElement(Id(item["Host"]));
                instance.LevelId = instance.Host?.LevelId ?? ElementId.InvalidElementId;
                doc.Add(instance);
            }
            foreach (JObject item in Items(model, "Trusses"))
                doc.Add(Fill(new Truss { Members = Items(item, "Members").Select(Id).ToList() }, item));
            selection = Items(model, "Selection").Select(Id).ToList();
            return doc;
        }

        private static IEnumerable<JToken> Items(JObject o, string name) => o[name] as JArray ?? new JArray();

        private static ElementId Id(JToken token) => token == null || token.Type == JTokenType.Null ? ElementId.InvalidElementId : new ElementId((long)token);

        private static LocationCurve Curve(JObject item)
        {
            if (item["Start"] == null || item["End"] == null) return null;
            return new LocationCurve(Line.CreateBound(Point(item["Start"]), Point(item["End"])));
        }

        private static XYZ Point(JToken t) => new XYZ((double)t[0], (double)t[1], (double)t[2]);

        private static T Fill<T>(T element, JObject item) where T : Element
        {
            element.Id = Id(item["Id"]);
            element.Name = (string)item["Name"] ?? "";
            if (item["Parameters"] is JObject parameters)
                foreach (var p in parameters.Properties())
                    element.AddParameter(p.Name, p.Value.Type == JTokenType.String ? (string)p.Value
                        : p.Value.Type == JTokenType.Integer ? (int)p.Value : (object)(double)p.Value);
            return element;
        }
    }
}
