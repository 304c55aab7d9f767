/*
 * Builds ObjectLink records that describe a local file or folder to be shared. Both methods check
 * that the path exists, hash it as a file or a directory, and ask the app shell whether that user
 * already has an item with the hash. A reply containing the column separator means a stored record
 * exists. CreateLinkWithFlag returns a LinkCreateOject holding the outcome and a new link, and in
 * edit mode fills that link from the stored record. CreateLink fills a link the caller supplies
 * and refuses any path already stored; both map the user's transfer mode to a security type and
 * report failure through LinkCreateResult rather than by throwing.
 */
namespace EvteNix.Global
{
    using System;
    using System.IO;
    using Sylelor.ContentSharing.Common;
    using Sylelor.ContentSharing.Common.Objects;
    using Sylelor.ContentSharing.Shell;

    /// <summary>
    /// This class include logics to creating ObjectLink
    /// </summary>
    public class ObjectCreator
    {
        /// <summary>
        /// Create ObjectLink object by local file for new link, or from database when editing an existing link
        /// </summary>
        public static  LinkCreateOject CreateLinkWithFlag(string filename,UserInstanceInfo userInfo,bool isForLinkEdit)
        {
            // The returned wrapper starts with a fresh LinkObject, and Result is assigned on every
            // return path below.
            LinkCreateOject createOject = new LinkCreateOject();

            ObjectLink objLink = createOject.LinkObject;
            objLink.LocalPath = filename;           

            // Only the exact, case-sensitive string "Public" yields Public. "Secure" and any other
            // value, including "public" or null, yield Secure. Edit mode may override this from
            // the stored record.
            string security = userInfo.Basic2AdvancedTransferMode;

            if (security == "Secure")
            {
                objLink.Security = ObjectLink.SecurityType.Secure;
            }
            else if (security == "Public")
            {
                objLink.Security = ObjectLink.SecurityType.Public;
            }
            else
            {
                objLink.Security = ObjectLink.SecurityType.Secure;
            }          

            try
            {                                
                // DirectoryInfo or FileInfo
                object fileOrFolderObj = null;
                AppShell appShell = SingleInstance.GetAppShell();
              
                // Directories are checked first, so a path naming a folder is hashed as a
                // directory.
                if (Directory.Exists(filename))
                {
                    fileOrFolderObj = new DirectoryInfo(filename);
                }
                else if (File.Exists(filename))
                {
                    fileOrFolderObj = new FileInfo(filename);
                }

                // When neither a folder nor a file exists, the method returns NotAvailableFile
                // with only LocalPath and Security set on the link.
                if (fileOrFolderObj == null)
                {
                    createOject.Result = LinkCreateResult.NotAvailableFile;
                    return createOject;
                }

                string hashCode = "";

                if (fileOrFolderObj is FileInfo)
                {
                    FileInfo fi = (FileInfo)fileOrFolderObj;
                    hashCode = SylelorHashCode.GetFileHashCode(fi.FullName);
                }

                if (fileOrFolderObj is DirectoryInfo)
                {
                    DirectoryInfo di = (DirectoryInfo)fileOrFolderObj;
                    hashCode = SylelorHashCode.GetDirectoryHashCode(di.FullName);
                }

                // An empty hash means hashing failed.
                if (hashCode.Length == 0)
                {
                    createOject.Result =LinkCreateResult.FailToHashFile;
                    return createOject;
                }

                string retrieveItem = appShell.ItemFromHash(hashCode, userInfo.UserName);
                // Any column separator in the lookup reply means this user already has a stored
                // item with the same hash.
                if (retrieveItem.IndexOf(Library.ColumnSplitCharacter) > -1)
                {
                    if(!isForLinkEdit)
                    {
                        createOject.Result = LinkCreateResult.ExsitingLink;
                        return createOject;
                    }

                    //This is for link edit
                    retrieveItem = retrieveItem.Substring(retrieveItem.LastIndexOf(Library.MetaSplitCharacter) + 1);
                    // Edit mode keeps the text after the last meta separator and splits it into
                    // columns. Index 2 holds the display name, 4 and 5 the modified and created
                    // times as tick counts, 6 the size, 7 the comment, 9 the folder flag, 10 the
                    // local database key and 11 the security code.
                    string[] arr = retrieveItem.Split(Library.ColumnSplitCharacter.ToCharArray());

                    objLink.SylelorUserName = userInfo.UserName;                   
                    // Codes 0, 1 and 2 map to Public, Hidden and Secure; any other code keeps the
                    // transfer-mode value set above. A record with fewer than twelve columns, or a
                    // non-numeric tick, size or key field, throws and ends in Failed.
                    switch (arr[11])
                    {
                        case "0":
                            objLink.Security = ObjectLink.SecurityType.Public;
                            break;
                        case "1":
                            objLink.Security = ObjectLink.SecurityType.Hidden;
                            break;
                        case "2":
                            objLink.Security = ObjectLink.SecurityType.Secure;
                            break;
                    }
                    objLink.LocalPath = filename;
                    objLink.DisplayName = arr[2];
                    objLink.IsDirectory = arr[9] == "1";
                    // Stored times are DateTime tick counts, so a stored "0" becomes
                    // DateTime.MinValue.
                    objLink.DateModified = new DateTime(Convert.ToInt64(arr[4]));
                    objLink.DateCreated = new DateTime(Convert.ToInt64(arr[5]));
                    objLink.FileSize = Convert.ToInt64(arr[6]);
                    objLink.Comment = arr[7];
                    objLink.FileHashCode = hashCode;
                    objLink.LocalDBKey = Convert.ToInt32(arr[10]);
                    // IsFromDB, together with the stored key, marks the link as loaded from an
                    // existing record.
                    objLink.DBStatus = ObjectLink.DBStatusType.IsFromDB;
                    objLink.URL = SingleInstance.CreateURL(userInfo.UserName, hashCode);

                    createOject.Result = LinkCreateResult.Successed;
                    return createOject;
                }

                // seted all properties //                    
                objLink.SylelorUserName = userInfo.UserName;
                
                // Folders get size 0; files use their byte length.
                if (fileOrFolderObj is FileInfo)
                {
                    objLink.FileSize = ((FileInfo)fileOrFolderObj).Length;
                    objLink.IsDirectory = false;
                }
                else
                {
                    objLink.FileSize = 0;
                    objLink.IsDirectory = true;
                }  
                                
                objLink.FileHashCode = hashCode;
                // Key -1 with status None marks a link not yet stored.
                objLink.LocalDBKey = -1;
                objLink.DBStatus = ObjectLink.DBStatusType.None;
                objLink.URL = SingleInstance.CreateURL(userInfo.UserName, hashCode);              
                objLink.DateModified = DateTime.Now;
                objLink.DateCreated = DateTime.Now;
              
                objLink.LocalPath = filename;
                // The literal "(null)" is the placeholder for display name and comment on a new
                // link.
                objLink.DisplayName = "(null)";
                objLink.Comment = "(null)";
                objLink.URL = SingleInstance.CreateURL(userInfo.UserName, hashCode);
                createOject.Result = LinkCreateResult.Successed;
                return createOject;
              
            }
            catch (Exception e)
            {
                // Any exception, including a malformed stored record in edit mode, is logged and
                // becomes Failed.
                TraceLog.WriteToExceptionLog("ObjectCreator-CreateLink: " + e.Message);
                createOject.Result = LinkCreateResult.Failed;
                return createOject;
            }
        }

        /// <summary>
        /// Create ObjectLink object by local file for new link, not from database
        /// </summary>
        public static  LinkCreateResult CreateLink(string filename,UserInstanceInfo userInfo, ObjectLink linkObject)
        {            
            // All checks run before linkObject is touched, so a NotAvailableFile, FailToHashFile
            // or ExsitingLink result leaves it unchanged. An exception after the assignments start
            // can leave it partly filled.
            try
            {
               
                // DirectoryInfo or FileInfo
                object fileOrFolderObj = null;
                AppShell appShell = SingleInstance.GetAppShell();
              
                if (Directory.Exists(filename))
                {
                    fileOrFolderObj = new DirectoryInfo(filename);
                }
                else if (File.Exists(filename))
                {
                    fileOrFolderObj = new FileInfo(filename);
                }

                if (fileOrFolderObj == null)
                {
                    return LinkCreateResult.NotAvailableFile;
                }

                string hashCode = "";

                if (fileOrFolderObj is FileInfo)
                {
                    FileInfo fi = (FileInfo)fileOrFolderObj;
                    hashCode = SylelorHashCode.GetFileHashCode(fi.FullName);
                }

                if (fileOrFolderObj is DirectoryInfo)
                {
                    DirectoryInfo di = (DirectoryInfo)fileOrFolderObj;
                    hashCode = SylelorHashCode.GetDirectoryHashCode(di.FullName);
                }

                if (hashCode.Length == 0)
                {
                    return LinkCreateResult.FailToHashFile;
                }

                string retrieveItem = appShell.ItemFromHash(hashCode, userInfo.UserName);
                // An existing stored item is always rejected here, because this method has no edit
                // mode.
                if (retrieveItem.IndexOf(Library.ColumnSplitCharacter) > -1)
                {
              
                    return LinkCreateResult.ExsitingLink;
                }

                // seted all properties //                    
                linkObject.SylelorUserName = userInfo.UserName;
                
                if (fileOrFolderObj is FileInfo)
                {
                    linkObject.FileSize = ((FileInfo)fileOrFolderObj).Length;
                    linkObject.IsDirectory = false;
                }
                else
                {
                    linkObject.FileSize = 0;
                    linkObject.IsDirectory = true;
                }               

                // Same mapping as CreateLinkWithFlag: only the exact string "Public" gives Public,
                // and everything else gives Secure.
                if(userInfo.Basic2AdvancedTransferMode == "Public")
                {
                    linkObject.Security = ObjectLink.SecurityType.Public;
                }
                else if(userInfo.Basic2AdvancedTransferMode == "Secure")
                {
                    linkObject.Security = ObjectLink.SecurityType.Secure;
                }
                else
                {
                    linkObject.Security = ObjectLink.SecurityType.Secure;
                }
            
                linkObject.FileHashCode = hashCode;
                linkObject.LocalDBKey = -1;
                linkObject.DBStatus = ObjectLink.DBStatusType.None;
                linkObject.URL = SingleInstance.CreateURL(userInfo.UserName, hashCode);              
                linkObject.DateModified = DateTime.Now;
                linkObject.DateCreated = DateTime.Now;

                // Display name and comment are reset to "(null)" only when the link had no path or
                // a different one, so calling again for the same path keeps text the caller
                // already set.
                if (linkObject.LocalPath == null || (linkObject.LocalPath != filename))
                {
                    linkObject.LocalPath = filename;
                    linkObject.DisplayName = "(null)";
                    linkObject.Comment = "(null)";
          
                }                
                return LinkCreateResult.Successed;
              
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("ObjectCreator-CreateLink: " + e.Message);
                return LinkCreateResult.Failed;
            }
        }     

        #region LinkCreateOject Class

        /// <summary>
        /// Wrapper returned by CreateLinkWithFlag; LinkObject starts as a fresh ObjectLink. A new
        /// instance's Result reads as ExsitingLink until assigned, because that member's value is
        /// 0.
        /// </summary>
        public class LinkCreateOject
        {
            public  LinkCreateResult Result;
            public  ObjectLink LinkObject = new ObjectLink();
        }   

        #endregion

        #region LinkCreateResult Class

        /// <summary>
        /// Values are explicit, and ExsitingLink is 0, the default for an unset field of this type.
        /// </summary>
        public enum LinkCreateResult
        {
            ExsitingLink =  0,
            NotAvailableFile =  1,
            FailToHashFile =  2,
            Successed =  3,
            Failed =  4,
        }   

        #endregion    
    }
}
