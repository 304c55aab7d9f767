/*
 * Mutable holder for a named contact group, its owner's email and user name, and a selection flag,
 * each behind a plain get/set property.
 */
using System.Collections;
using Sylelor.ContentSharing.Common.Objects;
namespace Sylelor.ContentSharing.Common.Objects
{
	/// <summary>
	/// Summary description for ObjGroup.
	/// </summary>
	public class ObjGroup
	{
		private int _GroupID;		
		private string _SylelorUserEmail;
		private string _OwnerUserName;
		private string _GroupName;
		private bool _IsSelected;
		/// <summary>
		/// Starts as an empty list, so Contacts is not null unless set to null. The setter replaces
		/// the whole list, and since ArrayList is untyped, items need a cast when read.
		/// </summary>
		private ArrayList _Contacts = new ArrayList();

		public ObjGroup()
		{
		}

		public int GroupID
		{
			get{return _GroupID ;}
			set{_GroupID = value;}
		}
		
		public string SylelorUserEmail
		{
			get{return _SylelorUserEmail ;}
			set{_SylelorUserEmail = value;}
		}
        public string OwnerUserName
		{
			get{return _OwnerUserName;}
			set{_OwnerUserName = value;}
		}
		public string GroupName
		{
			get{return _GroupName ;}
			set{_GroupName = value;}
		}
        public bool IsSelected
        {
            get { return _IsSelected; }
            set { _IsSelected = value; }
        }
        public ArrayList Contacts
        {
            get { return _Contacts; }
            set { _Contacts = value; }
        }

	}
}
