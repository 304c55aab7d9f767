/*
 * Moves contact data between web-service contacts, split ping messages, ObjectContactDevice
 * objects and rows of the DsSylelor data set. LoadZWSDataToObject and LoadPWSDataToObject build an
 * ObjectContactDevice. LoadObjectToDataSet copies it, or an ObjGroup, into typed rows and calls
 * GetPingIPAddress to pick the address to ping. The two UpdateLocalDB methods look the contact up
 * through the AppShell held by SingleInstance and merge the stored columns before saving. String
 * fields use "(null)" and "0" for missing values and "1"/"0" for flags, while the *GUI booleans
 * carry the same facts for the rows.
 */
using System;
using Sylelor.ContentSharing.ZWSAPI.SylelorWS;
using Sylelor.ContentSharing.Common.Objects;
using Sylelor.ContentSharing.Shell;
using EvteNix.Global.Enums;

namespace EvteNix.Global
{
    public class DataConverting
    {
        #region Constructors
        public DataConverting()
        {
        }

        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Converts the web service data obtained on login to ObjectContactDevice object
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="zWSData"></param>
        /// <returns></returns>
        public static object LoadZWSDataToObject(string userName, object zWSData)
        {
            // Any input that is not a UserContact yields null.
            if (zWSData is UserContact)
            {
                UserContact userContact = (UserContact)zWSData;
                // A contact starts online and becomes offline when it has no public address or
                // when its last keep-alive is older than online_timeout minutes at the server's
                // current time.
                bool isOnline = true;
                bool isVisible = false;
                bool isBlocked = false;

                if (userContact.PublicIPAddress == null || userContact.PublicIPAddress.Length == 0)
                {
                    isOnline = false;
                }

                // serverCurrentTime is read as ticks. With a timeout of 5, a keepAliveTime of
                // 10:00 gives an allowTime of 10:05, so a server time of 10:06 marks the contact
                // offline while 10:04 keeps it online.
                DateTime currentTime = new DateTime(SingleInstance.GetZWSInstance().CustomHeaderValue.serverCurrentTime);
                DateTime allowTime = userContact.keepAliveTime.AddMinutes(Sylelor.ContentSharing.Common.Library.online_timeout);
                if (allowTime < currentTime)
                {
                    isOnline = false;
                }

                // Active and Blocked both make the contact visible, and Blocked also marks it
                // blocked; every other status leaves both flags false.
                if (userContact.currentStatus == Sylelor.ContentSharing.ZWSAPI.SylelorWS.ContactStatus.Active)
                {
                    isVisible = true;
                }

                if (userContact.currentStatus == Sylelor.ContentSharing.ZWSAPI.SylelorWS.ContactStatus.Blocked)
                {
                    isVisible = true;
                    isBlocked = true;
                }

                // The email address replaces the user name only when the name is exactly the empty
                // string, and the chosen value becomes both the display name and the contact user
                // ID.
                string contactUserID = (userContact.userName == "") ? userContact.emailAddress : userContact.userName;
                contactUserID = contactUserID.Trim();
                ObjectContactDevice contactDevice = new ObjectContactDevice();
                contactDevice.SylelorUserID = userName;
                contactDevice.SylelorContactDisplayName = contactUserID;
                contactDevice.SylelorContactUserID = contactUserID;
                contactDevice.ZWSContactRecordID = userContact.sylelorContactUserID.ToString();
                contactDevice.EmailAddress = userContact.emailAddress.ToLower();
                contactDevice.BlockNotification = (userContact.IsNotificationBlock) ? "1" : "0";
                // Stores the enum's integer value as text, which is the value
                // UpdateLocalDBAfterPingReceived later compares with 1.
                contactDevice.ContactStatus = (new Casting().ConvertToInt32(userContact.currentStatus)).ToString();
                contactDevice.ContactPubKey = "(null)";
                contactDevice.ContactDevGUID = userContact.deviceID.ToString();
                contactDevice.ContactPublicIP = !string.IsNullOrEmpty(userContact.PublicIPAddress) ? userContact.PublicIPAddress.Split(':')[0] : "(null)";
                contactDevice.ContactPort = !string.IsNullOrEmpty(userContact.PublicIPAddress) ? userContact.PublicIPAddress.Split(':')[1] : "0";
                contactDevice.NetManagerIP = "(null)";
                contactDevice.NetManagerPort = "0";
                contactDevice.IsRegistered = (userContact.isRegistered) ? "1" : "0";
                contactDevice.IsOnline = (isOnline) ? "1" : "0";
                // Only the host part of the private address is kept, and the data-set rows later
                // pair it with the public port.
                contactDevice.ContactPrivateIP = (userContact.PvtIPAddress.Length != 0) ? userContact.PvtIPAddress.Split(':')[0] : "(null)";
                contactDevice.DeviceFriendlyName = userContact.deviceFriendlyName.Trim();
                // A blank friendly name is stored as "(null)", like the other missing strings.
                if (contactDevice.DeviceFriendlyName.Length == 0)
                {
                    contactDevice.DeviceFriendlyName = "(null)";
                }
                // These booleans repeat the "1"/"0" strings above, and they are the values
                // LoadObjectToDataSet copies into rows.
                contactDevice.IsOnlineGUI = isOnline;
                contactDevice.IsVisibleGUI = isVisible;
                contactDevice.IsBlockedGUI = isBlocked;
                contactDevice.IsRegisteredGUI = userContact.isRegistered;
                return contactDevice;
            }

            return null;
        }

        /// <summary>
        /// Loads Object to Dataset
        /// </summary>
        /// <param name="objSource"></param>
        /// <param name="objDestinate"></param>
        /// <param name="isNew"></param>
        public static void LoadObjectToDataSet(object objSource, object objDestinate, bool isNew)
        {
            // Dispatches on the runtime types of both arguments. isNew decides whether key-like
            // columns such as email, device code and group ID are written, so existing rows keep
            // theirs. Each branch brackets its assignments with BeginEdit and EndEdit. An
            // ObjectContactDevice with any other destination is left untouched, whereas an
            // ObjGroup with one throws.
            if (objSource is ObjectContactDevice)
            {
                ObjectContactDevice contactDevice = (ObjectContactDevice)objSource;
                if (objDestinate is EvteNix.XMLSchema.DsSylelor.ZgClientTableRow)
                {
                    EvteNix.XMLSchema.DsSylelor.ZgClientTableRow zgClientDevice = (EvteNix.XMLSchema.DsSylelor.ZgClientTableRow)objDestinate;
                    zgClientDevice.BeginEdit();
                    // Convert.ToInt32 turns a null string into 0 and throws on text that is not a
                    // number.
                    zgClientDevice.ZgClientID = Convert.ToInt32(contactDevice.ZWSContactRecordID);
                    zgClientDevice.UserName = contactDevice.SylelorContactUserID;
                    zgClientDevice.IsRegistered = contactDevice.IsRegisteredGUI;
                    if (isNew)
                    {
                        zgClientDevice.UserEmail = contactDevice.EmailAddress;
                    }
                    zgClientDevice.IsLogin = contactDevice.IsOnlineGUI;
                    zgClientDevice.GroupID = 0;
                    zgClientDevice.IsBlock = contactDevice.IsBlockedGUI;
                    zgClientDevice.Isvisible = contactDevice.IsVisibleGUI;
                    // SylelorUserRecordID is filled by ModifyContact or
                    // UpdateLocalDBAfterRecivedSylelorDie from the stored record.
                    zgClientDevice.RecordIndex = contactDevice.SylelorUserRecordID;
                    zgClientDevice.EndEdit();
                }
                else if (objDestinate is EvteNix.XMLSchema.DsSylelor.DeviceTableRow)
                {
                    EvteNix.XMLSchema.DsSylelor.DeviceTableRow deviceType = (EvteNix.XMLSchema.DsSylelor.DeviceTableRow)objDestinate;
                    deviceType.BeginEdit();
                    if (isNew)
                    {
                        deviceType.DeviceCode = contactDevice.ContactDevGUID;
                    }
                    deviceType.IsLogin = contactDevice.IsOnlineGUI;
                    deviceType.PublicKey = contactDevice.ContactPubKey;
                    deviceType.PublicIpAddress = contactDevice.ContactPublicIP + ":" + contactDevice.ContactPort;
                    deviceType.PrivateIpAddress = contactDevice.ContactPrivateIP + ":" + contactDevice.ContactPort;
                    deviceType.RecordIndex = 0;
                    deviceType.NewFilesForMe = 0;
                    // LastVisitDateTime holds ticks as text, as LoadPWSDataToObject writes them. A
                    // null value converts to 0 ticks, which is DateTime.MinValue.
                    deviceType.LastNewFilesForMe = new DateTime(Convert.ToInt64(contactDevice.LastVisitDateTime));
                    deviceType.DeviceName = contactDevice.DeviceFriendlyName;
                    deviceType.EndEdit();
                }
                else if (objDestinate is EvteNix.XMLSchema.DsSylelor.ZgClientAndDeviceRow)
                {
                    EvteNix.XMLSchema.DsSylelor.ZgClientAndDeviceRow zgClientAndDevice = (EvteNix.XMLSchema.DsSylelor.ZgClientAndDeviceRow)objDestinate;
                    zgClientAndDevice.BeginEdit();
                    if (isNew)
                    {
                        zgClientAndDevice.UserEmail = contactDevice.EmailAddress;
                        zgClientAndDevice.DeviceCode = contactDevice.ContactDevGUID;
                    }

                    // Offline contacts get a LastUpdate one day in the past, so an online contact
                    // always carries the newer stamp.
                    if (contactDevice.IsOnlineGUI)
                    {
                        zgClientAndDevice.LastUpdate = DateTime.Now;
                    }
                    else
                    {
                        zgClientAndDevice.LastUpdate = DateTime.Now.AddDays(-1);
                    }

                    zgClientAndDevice.PublicIpAddress = contactDevice.ContactPublicIP+":"+contactDevice.ContactPort;
                    zgClientAndDevice.PrivateIpAddress = contactDevice.ContactPrivateIP + ":" + contactDevice.ContactPort;
                    // Runs after both address columns are set, because it reads them back from the
                    // row.
                    zgClientAndDevice.PingIpAddress = GetPingIPAddress(zgClientAndDevice.PublicIpAddress, zgClientAndDevice.PrivateIpAddress);
                    zgClientAndDevice.EndEdit();
                }
            }
            else if (objSource is ObjGroup)
            {
                ObjGroup group = (ObjGroup)objSource;
                if (objDestinate is EvteNix.XMLSchema.DsSylelor.GroupTableRow)
                {
                    EvteNix.XMLSchema.DsSylelor.GroupTableRow groupTable = (EvteNix.XMLSchema.DsSylelor.GroupTableRow)objDestinate;
                    groupTable.BeginEdit();
                    if (isNew)
                    {
                        // The group ID is written only for new rows, so an existing row keeps its
                        // key while its name is refreshed.
                        groupTable.GroupID = group.GroupID;
                    }
                    groupTable.GroupName = group.GroupName;
                    groupTable.EndEdit();
                }
                else if (objDestinate is EvteNix.XMLSchema.DsSylelor.GroupAndContactRow)
                {
                    EvteNix.XMLSchema.DsSylelor.GroupAndContactRow groupContact = (EvteNix.XMLSchema.DsSylelor.GroupAndContactRow)objDestinate;
                    groupContact.BeginEdit();
                    if (isNew)
                    {
                        groupContact.UserEmail = group.SylelorUserEmail;
                        groupContact.GroupID = group.GroupID;
                    }
                    groupContact.EndEdit();
                }
                else
                {
                    throw new Exception("LoadObjectToDataSet-Unhandled Source object");
                }
            }
        }

        #endregion Public Methods
        internal static string GetPingIPAddress(string publicIPAddress, string privateIPAddress)
        {
            string rcsPublicIP = UserInstanceInfo.GetUserInstanceInfo().RCSAddress;
            if (rcsPublicIP.Substring(0, rcsPublicIP.IndexOf(":")) == publicIPAddress.Substring(0, publicIPAddress.IndexOf(":")))
            {
                return publicIPAddress;
            }
            string managerGatewayPublicIp = UserInstanceInfo.GetUserInstanceInfo().GatewayPublicIPAddress;
            if (publicIPAddress.Substring(0, publicIPAddress.IndexOf(":")) == managerGatewayPublicIp.Substring(0, managerGatewayPublicIp.IndexOf(":")))
            {
                return privateIPAddress;
            }
            return publicIPAddress;
        }
        /// <summary>
        /// Converts the multicast data obtained on login to ObjectContactDevice object
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="contactData"></param>
        /// <returns></returns>
        public static ObjectContactDevice LoadPWSDataToObject(string userName, string[] contactData, bool isOnline, bool isVisible, bool isBlocked, EvteNix.Global.Enums.PWSDelegateType pwsDelegateType)
        {
            // Fields are taken from the split message according to pwsDelegateType, and any other
            // type returns an object with only the GUI flags set.
            ObjectContactDevice contactDevice = new ObjectContactDevice();
            if (pwsDelegateType == PWSDelegateType.PingReceived)
            {
                // A six-field message maps field 0 to the user ID, 1 to the friendly name, 4 to
                // the device GUID and 5 to the email, and it carries no addresses. Lengths other
                // than 6 or 9 leave all of these fields unset.
                if (contactData.Length == 6)//if device does not respond earlier,we have to add device to the local database
                {
                    contactDevice.SylelorUserID = userName;
                    contactDevice.SylelorContactDisplayName = contactData[0].Trim();
                    contactDevice.SylelorContactUserID = contactData[0].Trim();
                    contactDevice.EmailAddress = contactData[5].Trim();
                    contactDevice.ContactDevGUID = contactData[4].Trim();
                    contactDevice.LastVisitDateTime = DateTime.Now.Ticks.ToString();
                    contactDevice.IsRegistered = "1";
                    contactDevice.IsOnline = (isOnline) ? "1" : "0";
                    contactDevice.DeviceFriendlyName = contactData[1].Trim();
                }
                else if (contactData.Length == 9)//else add device ip information to the local database 
                {
                    // A nine-field message maps 0 to the user ID, 1 to the friendly name, 4 to the
                    // private host:port, 5 to the public host:port, 6 to the record ID, 7 to the
                    // device GUID and 8 to the email, and only the email is not trimmed.
                    contactDevice.SylelorUserID = userName;
                    contactDevice.SylelorContactDisplayName = contactData[0].Trim();
                    contactDevice.SylelorContactUserID = contactData[0].Trim();
                    contactDevice.ZWSContactRecordID = contactData[6].Trim();
                    contactDevice.EmailAddress = contactData[8];
                    contactDevice.ContactPubKey = "(null)";
                    contactDevice.ContactDevGUID = contactData[7].Trim();
                    // Field 5 must contain ':', or the [1] index throws.
                    contactDevice.ContactPublicIP = contactData[5].Trim().Split(':')[0];
                    contactDevice.ContactPort = contactData[5].Trim().Split(':')[1];
                    contactDevice.LastVisitDateTime = DateTime.Now.Ticks.ToString();
                    contactDevice.IsRegistered = "1";
                    contactDevice.IsOnline = (isOnline) ? "1" : "0";
                    contactDevice.ContactPrivateIP = contactData[4].Trim().Split(':')[0];
                    contactDevice.DeviceFriendlyName = contactData[1].Trim();
                }

                contactDevice.IsOnlineGUI = true;
                contactDevice.IsRegisteredGUI = true;
            }
            else if (pwsDelegateType == PWSDelegateType.DiePingReceived)
            {
                // A die ping reads only fields 0 and 1, so email, addresses and GUID stay null,
                // and UpdateLocalDBAfterRecivedSylelorDie later fills them from the stored record.
                contactDevice.SylelorUserID = userName;
                contactDevice.SylelorContactDisplayName = contactData[0];
                contactDevice.SylelorContactUserID = contactData[0];
                contactDevice.IsRegistered = "1";
                contactDevice.IsOnline = (isOnline) ? "1" : "0";
                contactDevice.DeviceFriendlyName = contactData[1].Trim();

                contactDevice.IsOnlineGUI = false;
                contactDevice.IsRegisteredGUI = true;
            }

            // These assignments run on every path, so IsOnlineGUI always ends equal to isOnline
            // and IsRegisteredGUI always ends true.
            contactDevice.IsOnlineGUI = isOnline;
            contactDevice.IsVisibleGUI = isVisible;
            contactDevice.IsBlockedGUI = isBlocked;
            contactDevice.IsRegisteredGUI = true;

            return contactDevice;
        }

        /// <summary>
        /// Updates the local database with the contact obtained on receiving ping.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="contactDevice"></param>
        public static void UpdateLocalDBAfterPingReceived(string userName, object contactDevice)
        {
            AppShell appShell = SingleInstance.GetAppShell();
            // Inputs that are not an ObjectContactDevice are ignored.
            if (contactDevice is ObjectContactDevice)
            {
                ObjectContactDevice contactDeviceObject = (ObjectContactDevice)contactDevice;
                try
                {
                    // ModifyContact sets ContactStatus from the stored record, or to "2" for a new
                    // contact, so the check below sees the stored status.
                    ModifyContact(userName, contactDeviceObject);

                    // Status 1 makes the contact visible, and other values leave IsVisibleGUI
                    // unchanged. Text that is not a number throws and is logged by the catch
                    // below.
                    if (Convert.ToInt32(contactDeviceObject.ContactStatus) == 1)
                    {
                        contactDeviceObject.IsVisibleGUI = true;
                    }
                }
                catch (Exception ex)
                {
                    Sylelor.ContentSharing.Common.TraceLog.WriteToExceptionLog("DataConverting-UpdateLocalDBAfterPingReceived: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Modifies the contact in the local database, or adds it when it is not there.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="contactDeviceObject"></param>
        private static void ModifyContact(string userName, ObjectContactDevice contactDeviceObject)
        {
            try
            {
                AppShell appShell = SingleInstance.GetAppShell();
                // The lookup returns one stored row as text whose columns are joined by
                // ColumnSplitCharacter, or null when the contact is not stored.
                string contactLocal = appShell.GetSingleContactUser(userName, contactDeviceObject.SylelorContactUserID, "(null)");
                if (contactLocal != null)
                {
                    // Columns used here are 0 for the record ID, 6 for the block-notification
                    // flag, 7 for the status, and 12 and 13 for the net-manager IP and port.
                    string[] localArgs = contactLocal.Split(Sylelor.ContentSharing.Common.Library.ColumnSplitCharacter.ToCharArray());

                    int sylelorUserRecordID = Convert.ToInt32(localArgs[0]);
                    contactDeviceObject.SylelorUserRecordID = sylelorUserRecordID;
                    contactDeviceObject.BlockNotification = localArgs[6];
                    contactDeviceObject.ContactStatus = localArgs[7];
                    // An existing contact is saved with "(null)" as its device GUID, whatever
                    // value came in.
                    contactDeviceObject.ContactDevGUID = "(null)";
                    contactDeviceObject.NetManagerIP = localArgs[12];
                    contactDeviceObject.NetManagerPort = localArgs[13];

                    appShell.ModifyContact(contactDeviceObject);
                }
                else
                {
                    // A new contact starts with notifications blocked, status "2" and hidden, so
                    // the caller's check for status 1 leaves it invisible.
                    contactDeviceObject.BlockNotification = "1";
                    contactDeviceObject.ContactStatus = "2";
                    contactDeviceObject.NetManagerIP = "0";
                    contactDeviceObject.NetManagerPort = "0";
                    contactDeviceObject.IsVisibleGUI = false;

                    appShell.AddContacts(contactDeviceObject);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed here, so the caller's status check still runs.
                Sylelor.ContentSharing.Common.TraceLog.WriteToExceptionLog("DataConverting-ModifyContact: " + ex.Message);
            }
        }

        /// <summary>
        /// Updates the local database after recived die ping information.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="contactDevice"></param>
        /// <returns></returns>
        public static bool UpdateLocalDBAfterRecivedSylelorDie(string userName, ObjectContactDevice contactDevice)
        {
            // Merges the stored record into a die-ping contact. Record ID, service record ID,
            // block flag, status and public key always come from storage, while email, device
            // GUID, addresses and net-manager fields are filled only when the incoming value is
            // null. Returns false when the contact is unknown or any step throws.
            try
            {
                AppShell appShell = SingleInstance.GetAppShell();
                string contactLocal = appShell.GetSingleContactUser(userName, contactDevice.SylelorContactUserID,"(null)");
                if (contactLocal != null)
                {
                    // Columns used are 0 for the record ID, 4 for the service record ID, 5 for the
                    // email, 6 for the block flag, 7 for the status, 8 for the public key, 9 for
                    // the device GUID, 10 and 11 for the public IP and port, 12 and 13 for the net
                    // manager, and 17 for the private IP. An index past the end throws, and the
                    // catch turns that into false.
                    string[] localArgs = contactLocal.Split(Sylelor.ContentSharing.Common.Library.ColumnSplitCharacter.ToCharArray());

                    int sylelorUserRecordID = Convert.ToInt32(localArgs[0]);
                    contactDevice.SylelorUserRecordID = sylelorUserRecordID;
                    contactDevice.ZWSContactRecordID = localArgs[4];
                    if (contactDevice.EmailAddress == null)
                    {
                        contactDevice.EmailAddress = localArgs[5];
                    }
                    contactDevice.BlockNotification = localArgs[6];
                    contactDevice.ContactStatus = localArgs[7];
                    contactDevice.ContactPubKey = localArgs[8];
                    if (contactDevice.ContactDevGUID == null)
                    {
                        contactDevice.ContactDevGUID = localArgs[9];
                    }
                    // The IP and port are copied as a pair, decided by whether the IP alone is
                    // null.
                    if (contactDevice.ContactPublicIP == null)
                    {
                        contactDevice.ContactPublicIP = localArgs[10];
                        contactDevice.ContactPort = localArgs[11];
                    }
                    if (contactDevice.NetManagerIP == null)
                    {
                        contactDevice.NetManagerIP = localArgs[12];
                        contactDevice.NetManagerPort = localArgs[13];
                    }
                    if (contactDevice.ContactPrivateIP == null)
                    {
                        contactDevice.ContactPrivateIP = localArgs[17];
                    }
                    appShell.ModifyContact(contactDevice);

                    // Status 1 makes the contact visible after saving, and a stored status that is
                    // not a number throws, so the method returns false.
                    if (Convert.ToInt32(contactDevice.ContactStatus) == 1)
                    {
                        contactDevice.IsVisibleGUI = true;
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Sylelor.ContentSharing.Common.TraceLog.WriteToExceptionLog("DataConverting-UpdateLocalDBAfterRecivedSylelorDie: " + ex.Message);
                return false;
            }
        }
    }
}
