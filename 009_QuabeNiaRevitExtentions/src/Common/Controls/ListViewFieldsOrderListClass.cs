/*
 * Holds a list view item together with its current position, default position and checked state.
 * It also maps three fixed group labels to localized text when the language is not English, and
 * compares held items by default position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ac.Mui;
namespace QuabeNia.Revit.Extentions.Common.Controls
{
    public class ListViewFieldsOrderListClass
    {
        public ListViewItem clone;
        public int currentIndex;
        public int defaultIndex;
        public bool check;

        public ListViewFieldsOrderListClass(ListViewItem clone, int currentIndex, int defaultIndex, bool check)
        {
            this.clone = clone;
            this.currentIndex = currentIndex;
            this.defaultIndex = defaultIndex;
            this.check = check;
        }
    }

    public class ListViewFieldsTranslation
    {
        public static string TranslateGroupField(string value)
        {
            // English returns the input unchanged. Other languages translate only the three known
            // labels and pass any other value through as is.
            if (Localization.Language == "en")
            {
                return value;
            }

            if (value == "Identity Data")
            {
                return Localization.GetString("labelIdentityData", "Identity Data.");
            }
            else if (value == "Other")
            {
                return Localization.GetString("labelOther", "Other.");
            }
            else if (value == "Graphics")
            {
                return Localization.GetString("labelGraphics", "Graphics.");
            }

            return value;
        }
    }

    public class ListViewItemSorterForDefaultIndexes : IComparer<ListViewFieldsOrderListClass>
    {
        public int Compare(ListViewFieldsOrderListClass index1, ListViewFieldsOrderListClass index2)
        {
            // Sorts ascending by defaultIndex. Equal indexes compare as 0, so List.Sort may leave
            // their relative order unstable.
            return index1.defaultIndex.CompareTo(index2.defaultIndex);
        }
    }
}
