using Autodesk.Revit.DB;

namespace QuabeNia.ElementExtentions.StorageClasses
{
    /// <summary>
    /// An element inserted for a related element.
    /// </summary>
    public class InsertedElementDataItem
    {
        public Element RelatedElement;
        public Element InsertedElement;
    }
}
