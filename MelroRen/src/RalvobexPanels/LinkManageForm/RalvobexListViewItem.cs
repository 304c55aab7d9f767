/*
 * Extends a ListView row with three stored values: an integer ItemID, a LocalPath string and a
 * HashCode string. Code holding the row can read them back later. The constructor passes its text
 * to the base item as the row's first column.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MelroRen.RalvobexPanels.LinkManageForm
{
	/// <summary>
	/// Summary description for RalvobexListViewItem.
	/// </summary>
	public class RalvobexListViewItem : System.Windows.Forms.ListViewItem
	{
		private System.ComponentModel.IContainer components = null;
		private int _ItemID;
		private string _LocalPath;
		private string _HashCode;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		public RalvobexListViewItem(string firstItem):base(firstItem)
		{
			InitializeComponent();
		}

		public int ItemID
		{
			get{return _ItemID;}
			set{_ItemID = value;}
		}

		public string LocalPath
		{
			get{return _LocalPath;}
			set{_LocalPath = value;}
		}

		public string HashCode
		{
			get{return _HashCode;}
			set{_HashCode = value;}
		}
		
	}
}
