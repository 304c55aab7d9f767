/*
 * Holds the data for one contact and its device, with a private backing field and a get/set
 * property for each value, and no validation or conversion. Several states exist twice, as strings
 * (ContactStatus, IsOnline, IsRegistered) and as bools (the GUI properties). Nothing here keeps
 * the two forms in step, so code that sets one form must also set the other.
 */
using System;
using System.Data.SqlClient;

namespace Sylelor.ContentSharing.Common.Objects
{
    /// <summary>
    /// Only the empty constructor exists, so every string starts null, every bool false and
    /// SylelorUserRecordID 0 until a caller sets them.
    /// </summary>
    public class ObjectContactDevice
    {
        /// <summary>
        /// String and string are the same System.String type; the mixed spelling changes nothing.
        /// </summary>
        private String _SylelorUserID;
        private String _SylelorContactDisplayName;
        private string _SylelorContactUserID;
        private string _ZWSContactRecordID;
        private string _EmailAddress;
        private string _BlockNotification;
        private string _ContactStatus;
        private string _ContactPubKey;
        private string _ContactDevGUID;
        private String _ContactPublicIP;
        private String _ContactPort;
        private string _NetManagerIP;
        private string _NetManagerPort;
        private string _LastVisitDateTime;
        private string _IsRegistered;
        private string _IsOnline;
        private string _ContactPrivateIP;
        private string _DeviceFriendlyName;
        private bool _IsOnlineGUI;
        private bool _IsVisibleGUI;
        private bool _IsBlockedGUI;
        private bool _IsRegisteredGUI;
        //needed to save a reference of this user in contacts dev
        private int _SylelorUserRecordID;

        public ObjectContactDevice()
        {
        }

        /// <summary>
        /// SylelorUserID of contact. Can be user or device
        /// </summary>
        public String SylelorUserID
        {
            get
            {
                return _SylelorUserID;
            }
            set
            {
                _SylelorUserID = value;
            }
        }
        /// <summary>
        /// Display name of contact
        /// </summary>
        public String SylelorContactDisplayName
        {
            get
            {
                return _SylelorContactDisplayName;
            }
            set
            {
                _SylelorContactDisplayName = value;
            }
        }
        /// <summary>
        /// UserID of contact
        /// </summary>
        public string SylelorContactUserID
        {
            get
            {
                return _SylelorContactUserID;
            }
            set
            {
                _SylelorContactUserID = value;
            }
        }
        /// <summary>
        /// SylelorUserid of this user (whose contact we are getting
        /// </summary>
        public string ZWSContactRecordID
        {
            get
            {
                return _ZWSContactRecordID;
            }
            set
            {
                _ZWSContactRecordID = value;
            }
        }

        public string EmailAddress
        {
            get
            {
                return _EmailAddress;
            }
            set
            {
                _EmailAddress = value;
            }
        }
        public string BlockNotification
        {
            get
            {
                return _BlockNotification;
            }
            set
            {
                _BlockNotification = value;
            }
        }
        /// <summary>
        /// This string property shares its name with the ContactStatus enum that Library's
        /// converters use, so inside this class the name resolves to the property and the enum must
        /// be qualified with its namespace. The value is stored exactly as given; nothing ties it
        /// to the 1 to 4 codes those converters use.
        /// </summary>
        public string ContactStatus
        {
            get
            {
                return _ContactStatus;
            }
            set
            {
                _ContactStatus = value;
            }
        }
        public string ContactPubKey
        {
            get
            {
                return _ContactPubKey;
            }
            set
            {
                _ContactPubKey = value;
            }
        }
        /// <summary>
        /// Needed to send packets on TCP.
        /// </summary>
        public string ContactDevGUID
        {
            get
            {
                return _ContactDevGUID;
            }
            set
            {
                _ContactDevGUID = value;
            }
        }
        /// <summary>
        /// Needed to send packets on TCP.
        /// </summary>
        public String ContactPublicIP
        {
            // The address is kept as text. Library.TestClientConnection needs IPv4 text it can
            // parse, and a port converted to int.
            get
            {
                return _ContactPublicIP;
            }
            set
            {
                _ContactPublicIP = value;
            }
        }
        /// <summary>
        /// Needed to send packets on TCP.
        /// </summary>
        public String ContactPort
        {
            get
            {
                return _ContactPort;
            }
            set
            {
                _ContactPort = value;
            }
        }
        /// <summary>
        /// Like ContactPublicIP and ContactPort, the net manager address and port are stored as
        /// strings and are not parsed or checked here.
        /// </summary>
        public string NetManagerIP
        {
            get
            {
                return _NetManagerIP;
            }
            set
            {
                _NetManagerIP = value;
            }
        }
        public string NetManagerPort
        {
            get
            {
                return _NetManagerPort;
            }
            set
            {
                _NetManagerPort = value;
            }
        }
        /// <summary>
        /// Kept as text, with no date parsing in this class, so its format is whatever the setter
        /// supplied.
        /// </summary>
        public string LastVisitDateTime
        {
            get
            {
                return _LastVisitDateTime;
            }
            set
            {
                _LastVisitDateTime = value;
            }
        }
        /// <summary>
        /// A yes/no state held as a string, whose spelling is not checked; IsRegisteredGUI is a
        /// separate bool that this property does not update.
        /// </summary>
        public string IsRegistered
        {
            get
            {
                return _IsRegistered;
            }
            set
            {
                _IsRegistered = value;
            }
        }
        /// <summary>
        /// Setting this string does not change IsOnlineGUI, and setting IsOnlineGUI does not change
        /// it.
        /// </summary>
        public string IsOnline
        {
            get
            {
                return _IsOnline;
            }
            set
            {
                _IsOnline = value;
            }
        }
        public string ContactPrivateIP
        {
            get
            {
                return _ContactPrivateIP;
            }
            set
            {
                _ContactPrivateIP = value;
            }
        }
        public string DeviceFriendlyName
        {
            get
            {
                return _DeviceFriendlyName;
            }
            set
            {
                _DeviceFriendlyName = value;
            }
        }
        /// <summary>
        /// These bools are independent fields and default to false, so a new object reads as
        /// offline, not visible, not blocked and not registered until set.
        /// </summary>
        public bool IsOnlineGUI
        {
            get
            {
                return _IsOnlineGUI;
            }
            set
            {
                _IsOnlineGUI = value;
            }
        }
        public bool IsVisibleGUI
        {
            get
            {
                return _IsVisibleGUI;
            }
            set
            {
                _IsVisibleGUI = value;
            }
        }
        public bool IsBlockedGUI
        {
            get
            {
                return _IsBlockedGUI;
            }
            set
            {
                _IsBlockedGUI = value;
            }
        }
        public bool IsRegisteredGUI
        {
            get
            {
                return _IsRegisteredGUI;
            }
            set
            {
                _IsRegisteredGUI = value;
            }
        }
        /// <summary>
        /// An int defaulting to 0, unlike the string ID properties, so 0 here cannot be told apart
        /// from a value that was never set.
        /// </summary>
        public int SylelorUserRecordID
        {
            get
            {
                return _SylelorUserRecordID;
            }
            set
            {
                _SylelorUserRecordID = value;
            }
        }
    }
}
