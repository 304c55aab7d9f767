/*
 * Validates a contact name or email typed by the signed-in user and, if it passes, asks the web
 * service to add it. AddContact runs format checks, rejects the user's own name or email, and
 * reads the contact's status from the app shell. It then either checks group membership through
 * IsNewContactInGroup or calls the web service. Each rejection shows one numbered message through
 * the ErrorMessage controller and returns false. When the service is called, its result stays in
 * ZgContacts.
 */
using System;

using EvteNix.Global;
using Sylelor.ContentSharing.Shell;
using EvteNix.Global.ErrorMessage;

using Sylelor.ContentSharing.Common;
using EvteNix.XMLSchema;

using ZaprUserControls.Global.Enums;



namespace EvteNix.BusinessClass
{
    public class Contact
    {
        AppShell _AppShell;
        UserInstanceInfo _UserInfo;
        string _ContactName;
        string _DeviceCode;
        string _GroupID;
        /// <summary>
        /// Set only when AddContact reaches the web-service call; a true result from the
        /// already-added path leaves it as it was.
        /// </summary>
        Sylelor.ContentSharing.ZWSAPI.SylelorWS.UserContact[] _zgContacts;
        string _ContactEmail;
        
        
        ErrorMessage _MessageController;
        

        public string ContactEmail
        {
            get { return _ContactEmail; }
            set { _ContactEmail = value; }
        }
       
        public Sylelor.ContentSharing.ZWSAPI.SylelorWS.UserContact[] ZgContacts
        {
            get { return _zgContacts; }
            set { _zgContacts = value; }
        }
        
        /// <summary>
        /// Chains with a null group ID, so a contact that is already added is always refused with
        /// message 22.
        /// </summary>
        public Contact(UserInstanceInfo userInfo, string deviceCode, string contactName, ErrorMessage messageController)
            :this(userInfo, deviceCode, contactName, messageController,null)
        {
        }


        public Contact(UserInstanceInfo userInfo, string deviceCode, string contactName, ErrorMessage messageController, string groupID)
        {
            _UserInfo = userInfo;
            _DeviceCode = deviceCode;
            _ContactName = contactName;
            _GroupID = groupID;
            

            _AppShell = SingleInstance.GetAppShell();
            
            _MessageController = messageController;
            
        }

        bool IsEmailAddress()
        {
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
            if (!reg.IsMatch(_ContactName))
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Allows only ASCII letters, digits, hyphens and underscores, at least one character; a
        /// space or a dot fails.
        /// </summary>
        bool IsValidateInput(string input)
        {
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^([a-zA-Z0-9]|-|_)+$");
            if (!reg.IsMatch(input))
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Returns true when the contact exists locally but has no record for _GroupID, and copies
        /// the local email into _ContactEmail on the way. A null local lookup throws, and
        /// AddContact's catch logs it and returns false.
        /// </summary>
        bool IsNewContactInGroup(bool isEmail)
        {
            string m_result=null;
            if(isEmail)
            {
                m_result = _AppShell.GetSingleContactEmail(_UserInfo.UserName, _ContactName, "(null)");
            }
            else
            {
                m_result = _AppShell.GetSingleContactUser(_UserInfo.UserName, _ContactName, "(null)");
            }

            Int32 m_contactID;
            if (m_result != null)
            {
                // Column 0 must parse as the integer contact ID and column 5 is read as the email,
                // so a non-numeric ID or a row with fewer than six columns throws.
                string[] m_ContactInfo = m_result.Split(Library.ColumnSplitCharacter.ToCharArray());

                m_contactID = Convert.ToInt32(m_ContactInfo[0]);

                this._ContactEmail = m_ContactInfo[5];
            }
            else
            {
                throw (new Exception("AddContactForm-AddContactExecute: No Contact in the localDB"));
            }

            m_result = _AppShell.GetSingleContactGroup(_UserInfo.UserName, m_contactID.ToString(), _GroupID);
            if (m_result != null)
                return false;
            else
                return true;
        }

        #region "Add contact"

        /// <summary>
        /// A null _ContactName throws at the length check and ends in the catch below, which
        /// returns false.
        /// </summary>
        public Boolean AddContact()
        {
            try
            {
                if (_ContactName.Length == 0) //Check for empty name
                {
                    this._MessageController.CallMessage(18, null);

                    return false;
                }

                bool IsEmail = IsEmailAddress();

                //We are checking for the user input here...
                //This is Done only for non Email's...
                if (IsEmail == false)
                {
                    if (IsValidateInput(_ContactName) == false)
                    {
                        this._MessageController.CallMessage(19, null);
                        return false;
                    }


                    // Only non-email names are capped: a 17-character user name gets message 20,
                    // while an email of any length skips this check.
                    if (_ContactName.Length > 16)
                    {
                        this._MessageController.CallMessage(20, null);
                        return false;
                    }
                }

                Int16 iSearchMode = 1;
                if (IsEmail) iSearchMode = 2;

                #region "To Check if it is already added "

                //To prevent going into an in-house request that takes time ...
                if (this._UserInfo.UserEmail.ToLower() == this._ContactName.ToLower() || this._UserInfo.UserName.ToLower() == this._ContactName.ToLower())
                {
                    this._MessageController.CallMessage(21, null);
                    return false;
                }

                // Any status other than "1", including null or empty, ends in the web-service call
                // below.
                string m_result = null;

                if (IsEmail)
                {
                    m_result = _AppShell.GetContactStatusEmail(_UserInfo.UserName, this._ContactName);
                }
                else
                {
                    m_result = _AppShell.GetContactStatus(_UserInfo.UserName, this._ContactName);
                }

                #endregion

                if (m_result != null && m_result.Length > 0)
                {

                    //Contact Already has been added before...
                    if (m_result == "1")
                    {
                        // With no group ID, or with the contact already in the group, message 22
                        // is shown; otherwise true is returned without any service call.
                        if(this._GroupID == null || IsNewContactInGroup(IsEmail)==false)
                        {
                            this._MessageController.CallMessage(22, new string[] { this._ContactName });
                          
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {

                        Sylelor.ContentSharing.ZWSAPI.SylelorWS.ZWService m_ZWService = SingleInstance.GetZWSInstance();

                        // A null array, or a first entry with an empty emailAddress, gives message
                        // 23; an empty array throws on index 0 and ends in the catch.
                        _zgContacts = m_ZWService.AddContact(this._UserInfo.ZWSUserRecordID, iSearchMode, this._ContactName);

                        if ((_zgContacts) == null || _zgContacts[0].emailAddress.Length  == 0)
                        {
                            this._MessageController.CallMessage(23, new string[] { this._ContactName } );

                            return false;
                        }

                        return true;
                    }


                }
                else
                {

                    Sylelor.ContentSharing.ZWSAPI.SylelorWS.ZWService m_ZWService = SingleInstance.GetZWSInstance();

                    _zgContacts = m_ZWService.AddContact(this._UserInfo.ZWSUserRecordID, iSearchMode, this._ContactName);

                    if (_zgContacts == null || _zgContacts[0].emailAddress.Length == 0)
                    {
                        this._MessageController.CallMessage(23, new string[] { this._ContactName } );

                        return false;
                    }

                    return true;
                }
            }
            catch (Exception err)
            {
                TraceLog.WriteToExceptionLog("AddContactForm-AddContactExecute: " + err.Message);
                return false;
            }
        }


        
        #endregion


    }
}
