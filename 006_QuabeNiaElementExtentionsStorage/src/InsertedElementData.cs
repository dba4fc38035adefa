/*
 * Keeps a list of pairs that link a related Revit element to an inserted element, with helpers to
 * add a pair or drop the pair whose inserted element matches by UniqueId.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
namespace QuabeNia.ElementExtentions.StorageClasses
{
    public class InsertedElementData
    {
        public List<InsertedElementDataItem> Items;
        public InsertedElementData()
        {
            Items = new List<InsertedElementDataItem>();
        }
        public InsertedElementDataItem AddItem(Element RelatedElement, Element InsertedElement)
        {
            var Item = new InsertedElementDataItem();
            Item.RelatedElement = RelatedElement;
            Item.InsertedElement = InsertedElement;
            AddItem(Item);
            return Item;
        }
        public void AddItem(InsertedElementDataItem item)
        {
            // Items is a public field that callers can set to null, so the list is recreated
            // before adding.
            if (Items == null) Items = new List<InsertedElementDataItem>();
            Items.Add(item);
        }
        public void Delete(Element Inserted)
        {
            if (Items != null)
            {
                foreach (var item in Items)
                {
                    if (item.InsertedElement.UniqueId == Inserted.UniqueId)
                    {
                        // Returning right after Remove ends the foreach before it reads the
                        // changed list, so only the first match is removed.
                        Items.Remove(item);
                        return;
                    }
                }
            }
        }

    }
}
