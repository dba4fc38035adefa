using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace QuabeNia.ElementUtils
{
    public static class CollectorUtils
    {
        /// <summary>
        /// The document's elements of that class.
        /// </summary>
        public static List<Element> GetElementsOfCategoryClass(Document doc, Type type) =>
            new FilteredElementCollector(doc).OfClass(type).ToElements().ToList();

        /// <summary>
        /// The family instances that the host hosts (a wall's frame members).
        /// </summary>
        public static List<FamilyInstance> GetHostedFamilyInstances(Element host) =>
            GetElementsOfCategoryClass(host.Document, typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Where(i => i.Host != null && i.Host.Id == host.Id).ToList();
    }
}
