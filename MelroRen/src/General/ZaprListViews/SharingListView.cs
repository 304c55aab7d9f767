/*
 * A list view that sorts its rows when a column header is clicked, cycling from no sorting to
 * ascending, then alternating between descending and ascending. Each click installs a new comparer
 * for the clicked column with the matching order. Any exception while switching is logged, and the
 * click is still passed to the base handler.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Sylelor.ContentSharing.Common;

namespace MelroRen.General.ZaprListViews
{
    public class SharingListView : ListView
    {
        /// <summary>
        /// Created by InitializeComponent and disposed only when Dispose is called with disposing
        /// set to true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }


        public SharingListView()
        {
            InitializeComponent();
        }


        public SharingListView(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
        }



        // OVERRIDES
        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            try
            {
                // Sorting is one state for the whole control, not per column, so clicking a new
                // column while ascending sorts that column descending.
                if (this.Sorting == SortOrder.None)
                {
                    this.Sorting = SortOrder.Ascending;
                    this.ListViewItemSorter = new ListViewItemComparer(e.Column, ListViewItemComparer.OrderType.ASC);
                }
                else if (this.Sorting == SortOrder.Ascending)
                {
                    this.Sorting = SortOrder.Descending;
                    this.ListViewItemSorter = new ListViewItemComparer(e.Column,
                        ListViewItemComparer.OrderType.DEC);
                }
                else if (this.Sorting == SortOrder.Descending)
                {
                    this.Sorting = SortOrder.Ascending;
                    this.ListViewItemSorter = new ListViewItemComparer(e.Column,
                        ListViewItemComparer.OrderType.ASC);
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("SharingListView-lvLinks_ColumnClick(): " + ex.Message);
            }

            // Runs even after a logged failure, so ColumnClick subscribers are still raised.
            base.OnColumnClick(e);
        }
    } // Class: SharingListView
}
