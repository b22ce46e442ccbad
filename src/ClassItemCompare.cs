/*
 * Sorts a ListView's items when an instance serves as its item sorter. SortListViewByColumnIndex
 * updates the column state and calls Sort, and the ListView then calls Compare for pairs of items.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Timer
{
    /* CLASS_ITEM_COMPARE
     * ListView sorter: sorts by a clicked column, a second click on the same column reverses
     * the order.
     */

    public class ClassItemCompare : IComparer
    {
        public class SortColumn
        {
            /// <summary>
            /// -1 means no column is chosen, and then Compare calls all items equal.
            /// </summary>
            public int Index = -1;
            public bool Descending = false;
            // Items of the first column are sorted by their image first
            public bool IncludeImageIndex = false;
        }

        public SortColumn Column = new SortColumn();

        public void SortListViewByColumnIndex(ListView tListView, int iColumn)
        {
            if (Column.Index == iColumn)
            {
                // Clicking the same column twice flips the order, while a new column starts
                // ascending.
                Column.Descending = !Column.Descending;
            }
            else
            {
                Column.Index = iColumn;
                Column.Descending = false;
            }
            tListView.Sort();
        }

        public int Compare(object x, object y)
        {
            ListViewItem tItemX = x as ListViewItem;
            ListViewItem tItemY = y as ListViewItem;
            if (tItemX == null || tItemY == null || Column.Index < 0)
            {
                return 0;
            }

            int iResult = 0;
            if (Column.IncludeImageIndex && Column.Index == 0)
            {
                // The image index decides first, and the text only breaks ties.
                iResult = tItemX.ImageIndex.CompareTo(tItemY.ImageIndex);
            }
            if (iResult == 0)
            {
                // The comparison is culture-aware text, not numeric, so "10" sorts before "9".
                iResult = String.Compare(GetText(tItemX), GetText(tItemY), StringComparison.CurrentCultureIgnoreCase);
            }
            return Column.Descending ? -iResult : iResult;
        }

        private string GetText(ListViewItem tItem)
        {
            // Items with fewer subitems read "", which sorts first when ascending.
            if (Column.Index < tItem.SubItems.Count)
            {
                return tItem.SubItems[Column.Index].Text;
            }
            return "";
        }
    }
}
