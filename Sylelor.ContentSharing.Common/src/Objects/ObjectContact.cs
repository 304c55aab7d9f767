/*
 * Mutable holder for one contact: its IDs, email address, registration, online and email-selection
 * flags, and a list of groups, each behind a plain get/set property.
 */
using System.Collections;
namespace Sylelor.ContentSharing.Common.Objects
{
	/// <summary>
	/// Summary description for Contact.
	/// </summary>
	public class ObjectContact
	{
		 /// <summary>
		 /// Fields without a modifier are private. The contact user ID is kept as a string while
		 /// the record ID is an int.
		 /// </summary>
		 string _SylelorContactUserID;
		 string _EmailAddress;
		 bool _IsRegistered;
		 bool _IsOnline;

        bool _IsEmailSelected;

        int _SylelorContactRecordID;
		
		/// <summary>
		/// Empty at construction, so the getter returns a list, not null, until the list is
		/// replaced.
		/// </summary>
		ArrayList _EmailSelectedByGroups = new ArrayList();

		public ObjectContact()
		{

		}

		public string SylelorContactUserID{get{return _SylelorContactUserID;} set{_SylelorContactUserID = value;}}

		public string EmailAddress
		{
			get 
			{return _EmailAddress;} 
			set
			{_EmailAddress = value;}
		}
		
		public bool IsRegistered
		{
			get{return _IsRegistered ;}
			set{_IsRegistered = value;}
		}
		public bool IsOnline
		{
			get{return _IsOnline ;}
			set{_IsOnline = value;}
		}

        public bool IsEmailSelected
        {
            get { return _IsEmailSelected; } 
            set { _IsEmailSelected = value; }
        }

		public ArrayList EmailSelectedByGroups
		{
			get{return _EmailSelectedByGroups ;}
			set{_EmailSelectedByGroups = value;}
		}

        public int SylelorContactRecordID
        {
            get { return _SylelorContactRecordID; }
            set { _SylelorContactRecordID = value; }
        }
	}
}
