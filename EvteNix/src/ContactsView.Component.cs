/*
 * Shares one or more files without a wizard, and the constructor does all the work in a fixed
 * order. It loads the user's contacts and groups from the application shell, then marks the
 * contacts named by the caller and the members of one chosen group. Next it creates, copies to the
 * clipboard and saves a link for each file. Only when every file yields a URL and a link that is
 * no longer New after saving does it email the collected URLs and file names to each marked
 * contact; EmailSentString then reports the addresses reached. Group member lists hold the same
 * contact objects as the contact map, so a selection made through a group is seen when sending.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.Common.Objects;

using Sylelor.ContentSharing.Shell;
using Sylelor.ContentSharing.ZWSAPI;

using PWSLib = Sylelor.ContentSharing.PWSLibrary;
using EvteNix.Global;
using System.Web;
using EvteNix.Global.ErrorMessage;


namespace EvteNix
{
	/// <summary>
	/// All work happens in the constructor, and afterwards the only public member is
	/// EmailSentString, so one instance handles one share.
	/// </summary>
	internal class AddShareNoWizard
	{			
        private EvteNix.Global.UserInstanceInfo       _UserInfo = null;
        private AppShell                        _AppShell = null;                
        private ArrayList                       _SharingList = null;
        /// <summary>
        /// Replaced for each file in LoadLink, so GetLink, LoadURL, SaveLink and SetThumbNail act
        /// on the link of the file currently being processed.
        /// </summary>
        private ObjectLink						_LinkInfo = null;                    

        /// <summary>
        /// Collects bare file names, each followed by "|", e.g. "a.txt|b.txt|" for two files.
        /// </summary>
        private string _FileName = "";
        /// <summary>
        /// Collects each created link's URL followed by a comma, e.g. "u1,u2," for two files, and
        /// is sent whole to every recipient.
        /// </summary>
        private string thisURL = "";
        /// <summary>
        /// Keyed by user ID, case-insensitively; MergeContacts, SendMessage and the group loaders
        /// look contacts up here.
        /// </summary>
        private Hashtable _ListContacts = CollectionsUtil.CreateCaseInsensitiveHashtable();
        /// <summary>
        /// Keyed by email address; a later contact with the same address replaces the earlier one.
        /// </summary>
        private Hashtable _ListContactsWithEmailKey = CollectionsUtil.CreateCaseInsensitiveHashtable();
        /// <summary>
        /// Keeps user IDs in load order, which is the order SendMessage walks recipients in.
        /// </summary>
        private ArrayList _ListContactNames = new ArrayList();
        private ArrayList _ListContactEmails = new ArrayList();
        private ArrayList _ListLinks = new ArrayList();
        /// <summary>
        /// Keyed by the integer group ID, with 0 used for the Default group of contacts that belong
        /// to no group.
        /// </summary>
        private Hashtable _ListGroups = CollectionsUtil.CreateCaseInsensitiveHashtable();
        private ArrayList _ListGroupIDs = new ArrayList();
        private string _EmailSentString = "";
        private ErrorMessage _MessageController;

        /// <summary>
        /// Order matters: group members are looked up in _ListContacts, so contacts load first, and
        /// both merges need both maps filled. contactsArray holds user IDs, and a groupID of -1
        /// selects no group while 0 selects the Default group.
        /// </summary>
        public AddShareNoWizard(string[] filesArray, string[] contactsArray,int groupID, EvteNix.Global.UserInstanceInfo userInfo, bool isForLinkEdit, ErrorMessage messageController)
        {
            _AppShell = SingleInstance.GetAppShell();
            _UserInfo = userInfo;
            _MessageController = messageController;
            LoadContacts();
            LoadGroups();
            if (contactsArray != null && contactsArray.Length > 0)
            {
                MergeContacts(contactsArray);
            }
            if (groupID != -1)
            {
                MergeGroup(groupID);
            }

            _SharingList = new ArrayList();

            //Generate Link
            if (LoadLink(filesArray))
            {      
                //Send notice message
                SendMessage();                
            }            
        }

        /// <summary>
        /// Empty when no email went out, otherwise a comma-terminated list of the addresses that
        /// were sent to.
        /// </summary>
        public string EmailSentString
        {
            get { return _EmailSentString; }
        }
        #region "Share"
        /// <summary>
        /// Processes files in order and stops at the first one that yields no URL or whose link
        /// stays New after SaveLink; links saved for earlier files stay saved. A null or empty
        /// array returns false, so no email is sent.
        /// </summary>
        private bool LoadLink(string[] files)
        {
            if (files != null && files.Length != 0)
            {
                foreach (string file in files)
                {
                    // A fresh ObjectLink for each file, filled in by ObjectCreator.CreateLink
                    // inside GetLink.
                    _LinkInfo = new ObjectLink();
                    if (GetLink(file))
                    {
                        // Each successful file overwrites the clipboard, so after several files
                        // only the last URL remains there.
                        LoadURL();
                    }
                    if (_LinkInfo.URL != null)
                    {
                        SaveLink();                       
                        // A link that stays New was not saved (quota), so no email goes out.
                        if (_LinkInfo.DBStatus == ObjectLink.DBStatusType.New)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Parses the shell's contact reply, with records split by Library.RecordSplitCharacter and
        /// columns by Library.ColumnSplitCharacter, keeping only records whose column 7 parses to
        /// 1. A null reply loads nothing. Any exception, such as a non-numeric column or too few
        /// columns, is logged and ends loading with the contacts read so far.
        /// </summary>
        private void LoadContacts()
        {
            try
            {
                string messageResponse = _AppShell.GetContactNames(_UserInfo.UserName);
                if (messageResponse != null)
                {
                    string[] list = messageResponse.Split(Library.RecordSplitCharacter.ToCharArray());

                    foreach (string item in list)
                    {
                        string[] columns = item.Split(Library.ColumnSplitCharacter.ToCharArray());

                        // Skips records with a single column, such as the empty one left after a
                        // trailing record separator.
                        if (columns.Length > 1)
                        {
                            if (Convert.ToInt32(columns[7]) == 1)
                            {
                                ObjectContact contact = new ObjectContact();
                                contact.SylelorContactUserID = columns[3].Trim();            //ContactID (for ZWS) == UserID (in Address Book)
                                contact.IsEmailSelected = false;
                                contact.EmailAddress = columns[5];
                                contact.SylelorContactRecordID = Convert.ToInt32(columns[0]);  //ContactRecordID
                                // Any value other than "0" counts as true, including an empty
                                // column.
                                contact.IsRegistered = columns[10] != "0";

                                contact.IsOnline = columns[11] != "0";

                                // The maps are case-insensitive, so user IDs differing only in case
                                // count as duplicates and Add throws, which ends loading at the
                                // catch below; a shared email keeps the last contact.
                                _ListContacts.Add(contact.SylelorContactUserID, contact);
                                _ListContactNames.Add(contact.SylelorContactUserID);
                                _ListContactsWithEmailKey[contact.EmailAddress] = contact;
                                _ListContactEmails.Add(contact.EmailAddress);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("AddLinkForm-LoadContacts: " + ex.Message);
            }
        }

        /// <summary>
        /// Loads each group owned by the user with its members, then a Default group with ID 0 for
        /// contacts in no group. A reply is used only if it contains a column separator. Members
        /// come from _ListContacts, so they are the same objects the contact list holds. Any
        /// exception, including a null reply or a duplicate group ID, is logged and skips every
        /// later group and the Default group.
        /// </summary>
        private void LoadGroups()
        {    
            try
            {                
                string messageResponse = _AppShell.GetGroupsByOwner(_UserInfo.UserName);

                if (messageResponse.IndexOf(Library.ColumnSplitCharacter) > -1) //Validate messageResponse
                {
                    // Drops everything up to and including the last MetaSplitCharacter; if there
                    // is none, LastIndexOf gives -1 and Substring(0) keeps the whole reply.
                    messageResponse = messageResponse.Substring(messageResponse.LastIndexOf(Library.MetaSplitCharacter) + 1);
                    string[] list = messageResponse.Split(Library.RecordSplitCharacter.ToCharArray());

                    foreach (string item in list)
                    {
                        string[] columns = item.Split(Library.ColumnSplitCharacter.ToCharArray());

                        // As in LoadContacts, an empty record after the last separator is skipped.
                        if (columns.Length > 1)
                        {

                            ObjGroup group = new ObjGroup();
                            group.GroupID = Convert.ToInt32(columns[0]);
                            group.GroupName = columns[2];
                            group.IsSelected = false;

                            // One shell call per group, so loading time grows with the number of
                            // groups.
                            string groupDetails = _AppShell.GetContactsInGroup(_UserInfo.UserName,group.GroupID);
                            if (groupDetails.IndexOf(Library.ColumnSplitCharacter) > -1) //Validate messageResponse
                            {
                                groupDetails = groupDetails.Substring(groupDetails.LastIndexOf(Library.MetaSplitCharacter) + 1);
                                string[] contactsList = groupDetails.Split(Library.RecordSplitCharacter.ToCharArray());

                                foreach (string contactItem in contactsList)
                                {
                                    columns = contactItem.Split(Library.ColumnSplitCharacter.ToCharArray());
                                    if (columns.Length > 1)
                                    {
                                        if (Convert.ToInt32(columns[7]) == 1)
                                        {
                                            group.Contacts.Add(_ListContacts[columns[3]]);
                                        }
                                    }
                                }
                            }
                            _ListGroups.Add(group.GroupID, group);
                            _ListGroupIDs.Add(group.GroupID);
                        }
                    }
                }

                //Default group
                ObjGroup defaultGroup = new ObjGroup();
                defaultGroup.GroupID = 0;
                defaultGroup.GroupName = "Default";
                defaultGroup.IsSelected = false;

                //Load contact without group
                string defaultContacts = _AppShell.GetContactsNoInGroup(_UserInfo.UserName);

                if (defaultContacts.IndexOf(Library.ColumnSplitCharacter) > -1) //Validate messageResponse
                {
                    defaultContacts = defaultContacts.Substring(defaultContacts.LastIndexOf(Library.MetaSplitCharacter) + 1);
                    string[] contactsList = defaultContacts.Split(Library.RecordSplitCharacter.ToCharArray());

                    foreach (string contactItem in contactsList)
                    {
                        string[] columns = contactItem.Split(Library.ColumnSplitCharacter.ToCharArray());

                        if (columns.Length > 1)
                        {
                            if (Convert.ToInt32(columns[7]) == 1)
                            {
                                defaultGroup.Contacts.Add(_ListContacts[columns[3]]);
                            }
                        }
                    }
                }
                // Added after the loop, so this throws a duplicate-key exception if a loaded group
                // already has ID 0.
                _ListGroups.Add(defaultGroup.GroupID, defaultGroup);
                _ListGroupIDs.Add(defaultGroup.GroupID);
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("AddLinkForm-LoadGroups: " + ex.Message);
            }
        }       

        /// <summary>
        /// Puts the current link's URL on the clipboard as text; passing true to SetDataObject
        /// keeps it there after the application exits. Clipboard errors, for example on a thread
        /// that is not STA, are logged and do not stop the share.
        /// </summary>
        private void LoadURL()
        {
            try
            {
                DataObject dataGetFromClipboard = new DataObject();
                dataGetFromClipboard.SetData(DataFormats.Text, true, _LinkInfo.URL);                
                Clipboard.SetDataObject(dataGetFromClipboard, true);
                                
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("AddLinkForm-btnCopyURL_Click: " + ex.Message);
            }
        }

        
        /// <summary>
        /// Sends one notification per selected contact, in _ListContactNames order. A contact
        /// counts as selected if MergeContacts flagged it or any group added its ID through
        /// MergeGroup. Every recipient gets the same thisURL and _FileName lists covering all
        /// shared files.
        /// </summary>
        private void SendMessage()
        {
            try
            {
                StringBuilder emailSent = new StringBuilder();
                
                ObjectContact recipient;
                foreach(string recipientName in _ListContactNames)
                {                                    
                    recipient = (ObjectContact)_ListContacts[recipientName];
                    if (recipient.IsEmailSelected || recipient.EmailSelectedByGroups.Count>0)
                    {
                        bool isSent = false;                        
                        try
                        {
                            // A throw here is logged and treated as not sent, so the loop moves on
                            // to the next recipient.
                            isSent = SingleInstance.GetZWSInstance().SendEmailNotification(_UserInfo.UserName, recipient.EmailAddress, _UserInfo.UserEmail, thisURL, "(null)", _FileName, "(null)", "(null)");
                        }
                        catch (Exception ex)
                        {
                            TraceLog.WriteToExceptionLog("AddLinkForm-SendEmailNotification: " + ex.Message);
                        }

                        if (isSent)
                        {
                            emailSent.Append(recipient.EmailAddress);
                            emailSent.Append(",");
                        }
                    }
                }
                // Removes any literal "(null)" text from the collected addresses.
                emailSent = emailSent.Replace("(null)", "");
                // With no successful send, _EmailSentString keeps its empty initial value.
                if (emailSent.Length > 0)
                {
                    _EmailSentString = emailSent.ToString();
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("AddLinkForm-SendMessage: " + ex.Message);
            }
        }
        #region "Save our Link and Folder Local DB"
        /// <summary>
        /// Stores a New link in the local database through the shell, as a file link or a directory
        /// link. On either quota result it shows the quota message and leaves DBStatus as New,
        /// which LoadLink reads as failure. Otherwise the returned value becomes LocalDBKey, the
        /// status moves to ReadyToUpload, and a thumbnail is stored against that key. Links that
        /// are not New are left untouched.
        /// </summary>
        private void SaveLink()
        {
            if (_LinkInfo.DBStatus == ObjectLink.DBStatusType.New)
            {
                int iResult = -1;
                if (_LinkInfo.IsDirectory == false)
                {                    
                    iResult = _AppShell.AddLinks(_LinkInfo);
                }
                else
                {
                    iResult = _AppShell.AddDirectory(_LinkInfo);
                }

                if (iResult == (int)SaveLinkResult.UserQuotaExceed || iResult == (int)SaveLinkResult.TotalQuotaExceed)
                {
                    _MessageController.CallMessage((int)MessageKey.QuotaExceed);
                    return;
                }

                // Must be set before SetThumbNail, which stores the thumbnail under LocalDBKey.
                _LinkInfo.LocalDBKey = iResult;
                _LinkInfo.DBStatus = ObjectLink.DBStatusType.ReadyToUpload;

                //Save ThumbNail
                SetThumbNail(_LinkInfo);
            }
        }

        /// <summary>
        /// Only image files are thumbnailed, matched by extension without regard to case:
        /// "Photo.JPG" lowers to ".jpg" and qualifies, while ".tif" does not. Failures are logged
        /// and do not undo the saved link.
        /// </summary>
        private void SetThumbNail(ObjectLink m_ObjectLink)
        {
            try
            {
                TraceLog.WriteToTrace("SetThumbNail: " + m_ObjectLink.DisplayName + " " + m_ObjectLink.LocalDBKey);

                FileInfo fileInfo = new FileInfo(m_ObjectLink.LocalPath);
                if (fileInfo.Extension.ToLower() == ".jpg" || fileInfo.Extension.ToLower() == ".bmp" || fileInfo.Extension.ToLower() == ".gif"
                     || fileInfo.Extension.ToLower() == ".jpeg" || fileInfo.Extension.ToLower() == ".wmf" || fileInfo.Extension.ToLower() == ".png")
                {
                    ThumbNail sizedThumb = new ThumbNail();
                    byte[] thumbnailBytes = sizedThumb.GetThumbNailBytes_New(fileInfo.FullName);
                    _AppShell.SetThumbNail(m_ObjectLink.LocalDBKey, thumbnailBytes);
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("AddLinkForm-SetThumbNail: " + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Creates the link for one file into _LinkInfo. ExsitingLink shows the already-shared
        /// message with the file path and returns false, as do Failed and FailToHashFile.
        /// Successed, and any other result, appends the URL and file name to the running lists and
        /// returns true.
        /// </summary>
        private bool GetLink(string fileName)
        {
            ObjectCreator.LinkCreateResult linkCreateResult = EvteNix.Global.ObjectCreator.CreateLink(fileName, _UserInfo, _LinkInfo);

            if (linkCreateResult == ObjectCreator.LinkCreateResult.Successed)
            {
                //Load list to auto create link
                _ListLinks.Add(_LinkInfo);

            }
            else if (linkCreateResult == ObjectCreator.LinkCreateResult.ExsitingLink)
            {
                string[] param = { fileName };
                _MessageController.CallMessage((int)MessageKey.FileAlreadyShared, param);
                return false;
            }
            else if (linkCreateResult == ObjectCreator.LinkCreateResult.Failed)
            {
                return false;
            }            
            else if (linkCreateResult == ObjectCreator.LinkCreateResult.FailToHashFile)
            {                
                return false;
            }

            thisURL = thisURL + _LinkInfo.URL + ",";
            string linkName = fileName;
            // Keeps the text after the last backslash, so "C:\docs\a.txt" gives "a.txt". A path
            // ending in a backslash is kept whole, and a path with no backslash gives index 0 and
            // stays unchanged.
            if (linkName.Length > linkName.LastIndexOf(@"\") + 1)
            {
                linkName = linkName.Substring(linkName.LastIndexOf(@"\") + 1);
            }
            _FileName = _FileName + linkName + "|";

            return true;
        }

        #endregion

        /// <summary>
        /// Flags each given user ID for a direct email. Lookups are case-insensitive, and each ID
        /// must be a contact loaded by LoadContacts.
        /// </summary>
        private void MergeContacts(string[] contactsArray)
        {            
            ObjectContact contact;
            foreach (string contactName in contactsArray)
            {
                contact = (ObjectContact)_ListContacts[contactName];                
                contact.IsEmailSelected = true;
            }
        }

        /// <summary>
        /// Records the group ID on each member's EmailSelectedByGroups instead of setting
        /// IsEmailSelected, so SendMessage sees a group selection apart from a direct one. ID 0
        /// picks the Default group.
        /// </summary>
        private void MergeGroup(int groupID)
        {
            ObjGroup selectedGroup = (ObjGroup)_ListGroups[groupID];
            // A group that was not loaded selects nobody.
            if (selectedGroup == null)
            {
                return;
            }
            selectedGroup.IsSelected = true;
            foreach (ObjectContact item in selectedGroup.Contacts)
            {
                item.EmailSelectedByGroups.Add(selectedGroup.GroupID);
            }
        }        
        
	}
}
