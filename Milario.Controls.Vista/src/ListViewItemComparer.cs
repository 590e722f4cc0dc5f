/*
 * Sorts list rows by the text of one column, asking the owning ListGrid how that column should be
 * read. Numeric and Date columns compare parsed values only when both cells parse; if either
 * fails, and for every other type, the two texts compare as strings, and Descending flips the sign
 * of the result.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Milario.Controls.Vista
{
    /// <summary>
    /// Orders rows by one column's cell text, read as the column's SortedListViewFormatType:
    /// numbers as numbers, dates as dates, anything else as text.
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        private int col;
        private SortOrder order;

        public ListViewItemComparer(int column, SortOrder order)
        {
            this.col = column;
            this.order = order;
        }

        public int Compare(object x, object y)
        {
            ListViewItem itemX = (ListViewItem)x;
            ListViewItem itemY = (ListViewItem)y;
            string textX = itemX.SubItems[col].Text;
            string textY = itemY.SubItems[col].Text;
            // String is the fallback when the row's list is not a ListGrid.
            SortedListViewFormatType type = SortedListViewFormatType.String;
            ListGrid grid = itemX.ListView as ListGrid;
            if (grid != null)
            {
                type = grid.GetColumnDateType(col);
            }
            int result;
            decimal numberX, numberY;
            DateTime dateX, dateY;
            // Example: Numeric cells "9" and "10" compare as 9 < 10, where the string branch would
            // put "10" first.
            if (type == SortedListViewFormatType.Numeric && decimal.TryParse(textX, out numberX) && decimal.TryParse(textY, out numberY))
            {
                result = numberX.CompareTo(numberY);
            }
            else if (type == SortedListViewFormatType.Date && DateTime.TryParse(textX, out dateX) && DateTime.TryParse(textY, out dateY))
            {
                result = dateX.CompareTo(dateY);
            }
            else
            {
                result = String.Compare(textX, textY);
            }
            if (order == SortOrder.Descending)
            {
                result = -result;
            }
            return result;
        }
    }
}
