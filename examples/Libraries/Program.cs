using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using QuabeNia.BimCore.Services.ElementProviders;
using QuabeNia.Common;
using QuabeNia.CommonControls.HelperClasses;
using QuabeNia.ElementExtentions.StorageClasses;
using QuabeNia.ElementExtentions.StorageClasses.CNC.DataClasses;
using QuabeNia.Geometry;
using QuabeNia.GeometryAnalyzer.GeometryParsers.CutParsing.Cuts;
using QuabeNia.GeometryAnalyzer.Models;
using QuabeNia.LoggingUtility;
using QuabeNia.LoggingUtility.Enums;
using QuabeNia.Revit.Extentions.Calculate.Heating;
using QuabeNia.Revit.Extentions.Common.Controls;
using QuabeNia.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality;
using QuabeNia.Revit.FramingDimensioning.BusinessLogic.Measure;
using QuabeNia.SmartBrowser.Mui;
using QuabeNia.Wpf.Preload;

public static class Program
{
    public static void Main()
    {
        var doc = new Application().OpenDocumentFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-model.json"));
        Line Line(double x1, double y1, double x2, double y2) => Autodesk.Revit.DB.Line.CreateBound(new XYZ(x1, y1, 0), new XYZ(x2, y2, 0));

        GlobalErrorHandler.Log(LoggingType.SoftError, "a soft error");
        Console.WriteLine("003 logged: " + string.Join(", ", GlobalErrorHandler.Entries.Select(e => e.Key + " " + e.Value)) + "; errors to show: " + GlobalErrorHandler.HaveGlobalErrors());
        Console.WriteLine("005 \"400 800\" as numbers: " + string.Join(" x ", "400 800".Split(' ').Select(s => s.ToDouble())) +
                          "; segments of \"a{b}c{d}\": " + string.Join(" ", "a{b}c{d}".Valids("{", "}")));
        var command = new CncCommandInfo(CncCommand.Stud1Stud2, "DIMPLE", 10, 0, 1);
        var inserted = new InsertedElementData();
        inserted.AddItem(doc.GetElement(new ElementId(200)), doc.GetElement(new ElementId(210)));
        inserted.Delete(doc.GetElement(new ElementId(210)));
        Console.WriteLine($"006 command {command.Command} {command.CommandCode} at {command.DimensionFromStartEnd} mm; inserted pairs after delete: {inserted.Items.Count}");
        Console.WriteLine("007 cCNCExport = " + SmartBrowserMui.GetString("cCNCExport") + "; missing key = " + SmartBrowserMui.GetString("noSuchKey", "its default"));
        Console.WriteLine("008 empty precollector cuts: " + new CutsPrecollectorEmpty().CollectPossibleCuts(null, new List<FaceInfo>()).Count);
        var rows = new List<ListViewFieldsOrderListClass> { new(null, 0, 2, true), new(null, 1, 0, true) };
        rows.Sort(new ListViewItemSorterForDefaultIndexes());
        Ac.Mui.Localization.Language = "de";
        Console.WriteLine("009 " + new RadiatorSymbolInfo((FamilySymbol)doc.GetElement(new ElementId(100)), 800, 1.2) + "; sorted default indexes: " +
                          string.Join(",", rows.Select(r => r.defaultIndex)) + "; 'Other' in de: " + ListViewFieldsTranslation.TranslateGroupField("Other"));
        Ac.Mui.Localization.Language = "en";
        Console.WriteLine("010 walls: " + string.Join(",", new ElementsProviderOfType(typeof(Wall)).Provide(doc).Select(e => e.Id)));
        Preloader.Load();
        Console.WriteLine("011 preloaded");
        var measurement = new MeasurementBase { MeasureLine = Line(0, 0, 2, 0) };
        measurement.MoveTo(new XYZ(1, 1, 0));
        Console.WriteLine("012 moved line starts at " + measurement.MeasureLine.GetEndPoint(0) + "; opposite lines parallel: " +
                          new ParallelLinesDirectionEqualityComparer().Equals(Line(0, 0, 1, 1), Line(1, 1, 0, 0)));
        Console.WriteLine("014 JSON: " + JsonDeserializer<Dictionary<string, int>>.DeserializeJson("{\"screws\":11}")["screws"] + " screws; bad JSON gives " +
                          (JsonDeserializer<Dictionary<string, int>>.DeserializeJson("{bad") == null ? "null" : "a value"));
        Console.WriteLine("015 lines equal: " + new LineComparer().Equals(Line(0, 0, 1, 0), Line(0, 0, 1, 0)) + "; one end moved: " +
                          new LineComparer().Equals(Line(0, 0, 1, 0), Line(0, 0, 1, 1)));
    }
}
