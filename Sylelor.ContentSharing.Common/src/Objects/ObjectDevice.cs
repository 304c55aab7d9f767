/*
 * Mutable holder for a contact device's key, GUID, public and private addresses, port, network
 * manager endpoint, last visit, name and online state, each behind a plain get/set property.
 */
namespace Sylelor.ContentSharing.Common.Objects
{
	/// <summary>
	/// Summary description for ObjectDevice.
	/// </summary>
	public class ObjectDevice
	{
        /// <summary>
        /// Every field but the last is a string, including the ports, the last visit time and the
        /// online flag. Callers must parse them to use them as numbers, times or booleans, and all
        /// stay null until set.
        /// </summary>
        private string _ContactPubKey;
        private string _ContactDevGUID;
        private string _ContactPublicIP;
        private string _ContactPort;
        private string _NetManagerIP;
        private string _NetManagerPort;
        private string _LastVisitDateTime;
        private string _IsOnline;
        private string _ContactPrivateIP;
        private string _DeviceFriendlyName;
        /// <summary>
        /// Separate from the string IsOnline: setting one never changes the other, so code that
        /// reads both has to keep them in step itself. It is false until set.
        /// </summary>
        private bool _IsOnlineGUI;
 
        public ObjectDevice()
		{
		}
		public string ContactPubKey
        {
            get{return _ContactPubKey ;}
            set{_ContactPubKey = value;}
        }
		public string ContactDevGUID
        {
            get{return _ContactDevGUID ;}
            set{_ContactDevGUID = value;}
        }
		
		public string ContactPublicIP
        {
            get{return _ContactPublicIP ;}
            set{_ContactPublicIP = value;}
        }
		public string ContactPort
        {
            get{return _ContactPort ;}
            set{_ContactPort = value;}
        }
		public string NetManagerIP
        {
            get{return _NetManagerIP ;}
            set{_NetManagerIP = value;}
        }
		public string NetManagerPort
        {
            get{return _NetManagerPort ;}
            set{_NetManagerPort = value;}
        }
		
		public string LastVisitDateTime
        {
            get{return _LastVisitDateTime ;}
            set{_LastVisitDateTime = value;}
        }

		public string IsOnline
        {
            get{return _IsOnline ;}
            set{_IsOnline = value;}
        }
		
		public string ContactPrivateIP
        {
            get{return _ContactPrivateIP ;}
            set{_ContactPrivateIP = value;}
        }

        public string DeviceFriendlyName
        {
            get { return _DeviceFriendlyName; }
            set { _DeviceFriendlyName = value; }
        }

        public bool IsOnlineGUI
        {
            get { return _IsOnlineGUI; }
            set { _IsOnlineGUI = value; }
        }
	}
}
