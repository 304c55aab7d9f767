using System;
using System.Collections;
using System.Windows.Forms;

namespace MelroRen.General.ZaprListViews
{
    /// <summary>Sorts the items of a list view by the text of one column.</summary>
    public class ListViewItemComparer : IComparer
    {
        public enum OrderType { ASC, DEC }

        private readonly int _Column;
        private readonly OrderType _Order;

        public ListViewItemComparer(int column, OrderType order)
        {
            _Column = column;
            _Order = order;
        }

        public int Compare(object x, object y)
        {
            int result = string.Compare(Text((ListViewItem)x), Text((ListViewItem)y), StringComparison.CurrentCultureIgnoreCase);
            return _Order == OrderType.ASC ? result : -result;
        }

        private string Text(ListViewItem item)
        {
            return _Column < item.SubItems.Count ? item.SubItems[_Column].Text : "";
        }
    }
}
