/*
 * Plain value structs that carry user, login, profile, session, file, contact and device data
 * between parts of the program. Being structs, they are copied on assignment and when passed, so
 * changing a field of a copy leaves the source unchanged. Only the reference-typed fields, such as
 * strings and the Hashtable, point at shared objects.
 */
using System;

namespace Sylelor.ContentSharing.Common 
{
	public struct SylelorClient
	{
		public int sylelorUserID;
		public string userName;
		public string password;
		public string emailAddress;
	}
	public struct LoginResult
	{
		public int sylelorUserID;
		public string sylelorUserName;
		public bool isDeviceRegistered;
		public string displayName;
		public string PublicIPAddress;
		public string Email;
        public bool IsRCSMode;
        public string RCSIPAddress;
        public string deviceFriendlyName;
        public int deviceID;
	}
	public struct UserProfile
	{
		public int SylelorUserID;
		public string userName;
		public bool isOnline;
		public bool hasMultidevice;
		public string emailAddress;
		public string displayName;
		public Int16 countryID;
		public string countryName;
		public Char gender;
		public string biography;
		public string imagelink;
		public string messengerName;
		public string skypeName;
		public string yahooName;
		public string homePage;
		public string awayMessage;
		public bool showProfile;
		public bool isNewsLetterAllowed;
		public string alternateURL;
	}
    /// <summary>
    /// Marked serializable so it can go through .NET serialization. Both IDs are strings here,
    /// though the other structs hold them as int.
    /// </summary>
    [Serializable]
    public struct SylelorClientSessionInfo
    {
        public String sylelorUserID;
        public String deviceID;
    }
    public struct SylelorFileInfo
    {
        public int index;
        public string filePath;
        public string fileHash;
        public string fileName;
        public long size;
        public long lastModified;
        public char isDirectory;
        public int thumbnailSize;
    }

	[Serializable]
	public struct SylelorUserSession
	{
		public int sylelorUserID;
        /// <summary>
        /// A Hashtable is a reference, so copies of a session struct share and change one table; it
        /// is null until assigned.
        /// </summary>
        public System.Collections.Hashtable deviceInfo;

	}

	public struct UserContact
	{
		public int sylelorContactUserID;
		public string userName;
		public string emailAddress;
		public string PublicIPAddress;
		public string PvtIPAddress;
		/// <summary>
		/// ContactStatus starts at 1, so a default UserContact holds 0 here, which is no named
		/// status.
		/// </summary>
		public ContactStatus currentStatus;
        public bool isRegistered;
        public bool IsNotificationBlock; //To identify were notification should be shown or not
        public DateTime keepAliveTime;
        public int deviceID;
        public String deviceFriendlyName; 		
	}
	public struct UserDevice
	{
		public int sylelorUserID;		
		public string deviceFriendlyName;
		public int deviceID;
		public string publicIP;
		public string pvtIP;
		public string lastLoginTime;
        public DateTime keepAliveTime;
	}

}
