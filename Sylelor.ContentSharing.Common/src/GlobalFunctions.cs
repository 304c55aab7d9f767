/*
 * Gathers shared constants and static helpers: sort expressions, command prefixes, template and
 * email placeholder tokens, setting key names, and the Library routines for mail, link tokens,
 * hashing, TCP probes and text wrapping. Activation and reset links are built by passing a user ID
 * through Encrypt, URL-encoding the Base64 result and appending it to the configured WebHostURL.
 * Decrypt reverses such a token with the same key and IV. Both mail senders read the SMTP server
 * from app settings and assign the static SmtpMail.SmtpServer before each send. The two connection
 * probes open a TCP socket to an IPv4 address: one only checks that the connect succeeds, while
 * the other also sends a message and inspects the reply.
 */
using System.Text;
using System;
using System.Net;
using System.Net.Sockets;
using System.Web;
using System.Data;

namespace Sylelor.ContentSharing.Common
{
    /// <summary>
    /// Sort expressions made of a column name and an optional direction. FileName gives no
    /// direction, so it sorts ascending, while FileSize and LastModified put the largest or newest
    /// first.
    /// </summary>
    public class SortColumns
    {
        public const string Owner       = "ZUserID ASC";
        public const string FileName    = "LocalPath";
        public const string FileSize    = "FileSize DESC";
        public const string LastModified= "LastModified DESC";
    }

    /// <summary>
    /// Command prefixes. Every string here except AMP ends in "?" so that arguments can follow, and
    /// AMP supplies the "&amp;" separator. NEWCONN is the only prefix that contains a space, after
    /// its leading "GET".
    /// </summary>
    public class PWSCommands
    {
        public const String ZINGEEPING      = "ZING?";
        public const String ZINGEELIST      = "LISTLINKS?";
        public const String ZINGEEDIE       = "DIE?";
        public const String ZINGEEGET       = "GETLINK?";
        public const String AMP             = "&";
        public const String ZINGEETHUMB     = "GETTHUMB?";
        public const String GET             = "GET?";
        public const String GETF            = "GETF?";
        public const String GETD            = "GETD?";
        public const String GETKA           = "RCSKA?";
        public const String ZC2RCSDIE       = "RCSDIE?";
        public const String ZAPRAC          = "ZAPRAC?";
        public const String CHECKZWS2ZC     = "CHECKZC?";
        public const String NEWCONN         = "GET NEWCONN?";
        public const String HC              = "HC?";
        public const string ZINGREPLY       = "ZINGREPLY?";
        /// <summary>
        /// A static readonly field rather than a const, so other assemblies read the current value
        /// at run time instead of a copy fixed when they were compiled.
        /// </summary>
        public static readonly int RCSSmsPort       = 82;
    }

    public class RCSProtocolMessages
    {
        public const string pRCSCheck   = "RCSCheck";
        public const string pRCSConnect = "RCSConnect";
    }

    public class ThumbNails
    {
        /// <summary>
        /// The thumbnail to be used for any file
        /// For example:- A pdf file associated with absence of thumbnail image
        /// </summary>
        public static readonly string GenericThumbNail      = "images/thumbnail-genericfile.gif"; 

        /// <summary>
        /// The thumbnail to be used for a folder
        /// i.e., Folders associated with absence of thumbnail image
        /// </summary>
        public static readonly string FolderThumbnail       = "images/thumbnail-filefolder.gif";

        /// <summary>
        /// Sizes are stored as strings, so any caller that needs arithmetic must parse them first.
        /// </summary>
        public static readonly string DefaultThumbnailWidth = "64";
        public static readonly string DefaultThumbnailHeight= "64";

    }

    /// <summary>
    /// Placeholder tokens that are replaced inside email templates, together with the subjects,
    /// template file names and link fragments used to compose messages.
    /// </summary>
    public class EmailTags
    {
        //User Name
        public const string UserName                    = "<< VAR_UserName >>";
        public const string Links                       = "<< VAR_link >>";
        public const string UserEmail                   = "<< VAR_UserEmail >>";

        public const string UserRoot                    = "<< VAR_UserRoot >>";
        public const string OptionalMessage             = "<< VAR_OptionalMessage >>";
        public const string ToAddress                   = "<< VAR_toAddress >>";
        public const string Title                       = "<< VAR_Title >>";
        public const string EmailBody                  = "<< VAR_EmailBody >>";
        public const string Description                 = "<< VAR_Description >>";

        /// <summary>
        /// Both subjects start with a space so they read correctly when appended directly after a
        /// name.
        /// </summary>
        public const string NotificationSubjectSingle   =   " has shared new file with you via Zapr";
        public const string NotificationSubjectMultiple =   " has shared some files with you via Zapr";        
        public const string NotificationTemplateSingle  =   "emailtemplatesingle.htm";
        public const string NotificationTemplateMultiple=   "emailtemplatemultiple.htm";

        /// <summary>
        /// Ends with "email=", so the address is appended directly as the query value.
        /// </summary>
        public const string UnSubscribelink             = "unsubscribe.aspx?email=";

        public const string AccountActivationTemplate   = "accountActivationtemplate.htm";
        public const string ActivationSubject =    "Zapr Account Activation.";


        /// <summary>
        /// Reset User Password or reset email address.
        /// </summary>
        public const string ResetPasswordSubject        = "Zapr: Username reminder and password reset link";
        public const string ResetPasswordTemplateName   = "resetPasswordTemplate.html";

        /// <summary>
        /// Used to notify a Email to a Beta Tester who has been invited to download and test Zapr.
        /// </summary>
        public const string BetaTesterInvitationTemplate= "betatesterInvitationTemplate.html";
        public const string BetaTesterInvitationSubject = "Zapr Sign Up - Email Confirmation";

        /// <summary>
        /// For notifying user of a SYLELOR SMTP error.
        /// </summary>
        public const string EmailException = "Exception in Client";
    }

    /// <summary>
    /// Most string fields below are key or file names, not values; RCSPublicPort is a port number
    /// held as a string. The three split characters are distinct single control characters, so rows
    /// can be split on RecordSplitCharacter and each row on ColumnSplitCharacter, as long as field
    /// values never contain them.
    /// </summary>
    public class Library
    {
        public static readonly string SylelorUserName                = "UserName";
        public static readonly string SylelorUserID                  = "UserID";
        public static readonly string SylelorUserEmail               = "UserEmail";
        public static readonly string RCSAddress                    = "RCSAddress";
        public static readonly string RCSPublicPort                 = "81";
        public static readonly string SylelorUserPWSIPAddress        = "PWSIPAddress";
        public static readonly string SylelorUserPublicIP            = "PublicIP";
        public static readonly string SylelorWebServicePath          = "WebServicePath";
        public static readonly string SylelorUserDeviceGUID          = "DeviceID";
        public static readonly string SylelorUserPublicKey           = "PublicKey";
        public static readonly string SylelorUserPvtKey              = "PrivateKey";
        /// <summary>
        /// Meta Character for splitting UserName, UserID, UserEmail and RCS nAddress
        /// </summary>
        public static readonly string MetaSplitCharacter            = ((char)0x1C).ToString();
        /// <summary>
        /// Split char to separate userinfo rows received via from RCS
        /// </summary>
        public static readonly string RecordSplitCharacter          = ((char)0x1D).ToString();
        /// <summary>
        /// Split Char to Seperate Columns in a record
        /// </summary>
        public static readonly string ColumnSplitCharacter          = ((char)0x1E).ToString();
        public static readonly string SylelorUserDeviceName          = "UserDevice:";
        public static readonly string SylelorPhysicalPath            = "physicalPath";
        public static readonly string LastOpenDirectory             = "LastOpenDirectory";
        public static readonly string AutoLogin                     = "AutoLogin";
        public static readonly string UserOfPasswordSaved           = "UserOfPasswordSaved";
        public static readonly string PasswordOfUser                = "PasswordOfUser";
        public static readonly string StartMinized                  = "StartMinized";
        public static readonly string SylelorShortcut                = "Zapr.lnk";
        public static readonly string VersionDate                   = "17/01/2006";
        public static readonly string SylelorTitle                   = "Zapr Beta";
        public static readonly string DefaultEmailAdddress          = "SylelorAdmin"; 
        public static readonly string DomainURL                     = "DomainURL";
        public static readonly string AutoUpdateURL                 = "AutoUpdateURL";
        public static readonly string IsFirstDB                     = "IsFirstDB";
        public static readonly string VersionNumber                 = "VersionNumber";
        public static readonly string MainProgram                   = "ZaprApp.exe";
        public static readonly string UpdateFolder                  = "UpdateFolder";
        public static readonly string StartupProgram                = "Zapr.exe";
        public static readonly string ShowUpdateMessageAgain        = "ShowUpdateMessageAgain";
        public static readonly string IsCompulsaryUpdate            = "IsCompulsaryUpdate";
        public static readonly string LastUpdateVersion             = "LastUpdateVersion";
        public static readonly string WinImageResourceDLL           = "zpirc.dll";
        public static readonly string WinMessageResourceDLL         = "zpmrc.dll";
        public static readonly string ErrorMessagesPath             = "ZaprErrorMessage.xml";
        public static readonly string TemplateUpdateFile            = "TempleteUpdate.sql";
        public static readonly string StyleSheetUpdatefile          = "StyleSheetUpdate.sql";

        public static readonly int DIETimeOut                       = 2000;
        public static readonly int RCSResponseTimeOut               = 2000;
        public static readonly int ZWS2ZCCheckTimeOut               = 5000;
        public static readonly int PINGTimeOut                      = 20000;
        public static readonly int RCSKATimer                       = 5000;
        public static readonly int g_timeOut                        = 5000;
        public static readonly int online_timeout                   = 2;
        public static readonly int ZWSKeepLive_Timer                = 1;
        public static readonly int KeepLifeInContacts_Timer         = 1;
        public static readonly int RefreshContactOnlineStatus_Timer = 1;
        public static readonly int RCSKAResposneTimeOut             = 5;
        /// <summary>
        /// Uses a 12-hour clock with an AM/PM designator, and the MMM month abbreviation follows
        /// the current culture.
        /// </summary>
        public static readonly string DateFormatString              = "dd-MMM-yyyy hh:mm tt";
        public static readonly string default_PWSRoot               = "root";

        /// <summary>
        /// A public mutable static shared by all code in the process; nothing here synchronises
        /// access to it.
        /// </summary>
        public static bool IsInternetConnected = false;
        /// <summary>
        /// An 8-byte key and an 8-byte IV, the sizes DES requires. Encrypt and Decrypt both use
        /// this pair, so changing either one makes every token issued before the change fail to
        /// decrypt.
        /// </summary>
        private static byte[] KEY_64 = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
        private static byte[] IV_64 = new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 };

        public static void RecordDBException(string source, string message)
        {
        }

        /// <summary>
        /// Sends an activation email to new users of Sylelor.
        /// </summary>
        /// <param name="toAddress">Email id of user to send activation email to.</param>
        /// <param name="sylelorUserID">The user to be activated.</param>
        public static void SendActivationMail(string toAddress, string sylelorUserID)
        {
            // The catch only logs, then uses a bare throw, which keeps the original stack trace;
            // the caller still sees the failure.
            try
            {
                System.Web.Mail.MailMessage email   = new System.Web.Mail.MailMessage();
                email.From                          = System.Configuration.ConfigurationManager.AppSettings["FromAddress"];
                email.To                            = toAddress;
                email.Subject                       = Sylelor.ContentSharing.Common.EmailTags.ActivationSubject;
                email.BodyFormat                    = System.Web.Mail.MailFormat.Html;
                // The link comes from createActivationLink, so the body carries the encrypted,
                // URL-encoded user ID, not the raw ID.
                email.Body =    "<HTML><BODY><B> Please click on below given link or copy and paste it in your browser to activate your Zapr Account:<br> " + createActivationLink(sylelorUserID) + "</B></BODY></HTML>";

                // SmtpServer is static, so this assignment applies to every later send in the
                // process. A missing SMTPServer key makes ToString throw a NullReferenceException,
                // which the catch rethrows.
                System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationManager.AppSettings["SMTPServer"].ToString();
                System.Web.Mail.SmtpMail.Send(email);
                email = null;
            }
            catch (Exception exp)
            {
                // Prints the inner exception, which is null for unwrapped errors, not exp itself.
                System.Console.WriteLine("{0} Exception caught.", exp.InnerException);
                throw;
            }
        }

        public static string createActivationLink(string sylelorUserID)
        {
            // Encrypt returns Base64, and its '+', '/' and '=' characters would be misread in a
            // query string, so the token is URL-encoded before it is inserted.
            string encUserID = encryptSylelorUserID(sylelorUserID);
            encUserID = HttpUtility.UrlEncode(encUserID);
            // WebHostURL is concatenated with no separator, so the configured value must end with
            // "/" for the page name to join correctly. The same URL is written both as the href
            // and as the visible link text.
            string activationLink = "<a target=_blank href=\"" + System.Configuration.ConfigurationManager.AppSettings["WebHostURL"] + "ActivateUserAccount.aspx?code=" + encUserID + "\" >" +
                System.Configuration.ConfigurationManager.AppSettings["WebHostURL"] + "ActivateUserAccount.aspx?code=" + encUserID + "</a>";
            return activationLink;
        }

        public static string createResetPasswordLink(string sylelorUserID)
        {
            // The expiry is local time three days from now, expressed as DateTime ticks
            // (100-nanosecond units). It travels in clear text as lexp next to the encrypted code,
            // which carries no time of its own.
            long ticks;
            DateTime dtNow  = DateTime.Now;
            DateTime dtExp  = dtNow.AddDays(3);
            ticks           = dtExp.Ticks;

            string accesscode, link;
            accesscode = encryptSylelorUserID(sylelorUserID);
            accesscode = HttpUtility.UrlEncode(accesscode);
            link = "<a target=_blank href=" + 
                System.Configuration.ConfigurationManager.AppSettings["WebHostURL"] + 
                "resetpassword.aspx?code=" + 
                accesscode + 
                "&lexp=" +
                ticks + 
                " >" + 
                System.Configuration.ConfigurationManager.AppSettings["WebHostURL"] + 
                "resetpassword.aspx?code=" + 
                accesscode + 
                "&lexp=" + 
                ticks + "</a>";
            return link;
        }

        /// <summary>
        /// Link tokens go through this wrapper and Encrypt, so an empty ID yields an empty token.
        /// </summary>
        public static string encryptSylelorUserID(string sylelorUserID)
        {
            string encUserID;
            encUserID = Encrypt(sylelorUserID);
            return encUserID;
        }

        /// <summary>
        /// Counterpart of encryptSylelorUserID; it only returns the original ID for tokens made
        /// with the same key and IV.
        /// </summary>
        public static string decryptSylelorUserID(string encSylelorUserID)
        {
            string userID;
            userID = Decrypt(encSylelorUserID);
            return userID;
        }

        /// <summary>
        /// Encypt a string using DES encryption
        /// </summary>
        /// <param name="value">Byte Array that needs to be encrypted</param>
        /// <returns>Base 64 encoded string</returns>
        public static string Encrypt(string value)
        {
            // An empty string returns string.Empty without encrypting, so Encrypt("") and
            // Decrypt("") both give "". Null is not equal to "", so it continues and throws an
            // ArgumentNullException when GetBytes is called.
            if (value != "")
            {
                // Text is written as UTF-16LE (Encoding.Unicode). Decrypt reads with the same
                // encoding, and a different one would garble the result.
                System.Text.Encoding encoding = System.Text.Encoding.Unicode;
                byte[] buffer = encoding.GetBytes(value);

                System.Security.Cryptography.DESCryptoServiceProvider crypto = new System.Security.Cryptography.DESCryptoServiceProvider();
                System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
                System.Security.Cryptography.CryptoStream cryptoStreame = new System.Security.Cryptography.CryptoStream(memoryStream,
                    crypto.CreateEncryptor(KEY_64, IV_64),
                    System.Security.Cryptography.CryptoStreamMode.Write);

                System.IO.StreamWriter writer = new System.IO.StreamWriter(cryptoStreame, encoding);
                writer.Write(value);
                writer.Flush();
                // Writes the padded final block. Without this call the last partial block would be
                // missing and Decrypt would fail. The ciphertext length is therefore always a
                // multiple of the 8-byte DES block.
                cryptoStreame.FlushFinalBlock();
                memoryStream.Flush();

                return Convert.ToBase64String(memoryStream.ToArray(), 0, Convert.ToInt32(memoryStream.Length));
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Decypt a string using DES encryption
        /// </summary>
        /// <param name="value">Byte Array that needs to decrypted</param>
        /// <returns>dencrypted asccii string</returns>
        public static string Decrypt(string value)
        {
            // Malformed Base64 throws a FormatException from FromBase64String. A token not
            // produced with this key and IV can throw a CryptographicException while it is read.
            if (value != "")
            {
                System.Security.Cryptography.DESCryptoServiceProvider crypto = new System.Security.Cryptography.DESCryptoServiceProvider();
                byte[] buffer = System.Convert.FromBase64String(value);
                System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(buffer);
                System.Security.Cryptography.CryptoStream cryptoStreame = new System.Security.Cryptography.CryptoStream(memoryStream,
                    crypto.CreateDecryptor(KEY_64, IV_64),
                    System.Security.Cryptography.CryptoStreamMode.Read);
                System.IO.StreamReader reader = new System.IO.StreamReader(cryptoStreame, System.Text.Encoding.Unicode);

                return reader.ReadToEnd();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Converts the int value from the XML file or database or any other storage to the 
        /// reference defined by this application object.
        /// </summary>
        /// <param name="value">value retreived from the storage</param>
        /// <returns>Defined object SylelorContactStatus</returns>
        public static ContactStatus ConvertToSylelorContactStatus(int value)
        {
            //convert the flag to object
            switch (value)
            {
                // Codes 1 to 4 mirror the numbers ConvertFromSylelorContactStatus writes, so those
                // four round-trip unchanged.
                case 1:
                    return ContactStatus.Visible;

                case 2:
                    return ContactStatus.Invisible;

                case 3:
                    return ContactStatus.Blocked;

                case 4:
                    return ContactStatus.Deleted;

                // Any other stored value, such as 0 or 9, reads back as Visible, and writing that
                // status back stores 1.
                default:
                    return ContactStatus.Visible;
            }
        }

        /// <summary>
        /// Converts the SylelorContactStatus to int so that it can be stored in xml file,
        /// database or any other storage
        /// </summary>
        /// <param name="cStatus">Enum of type SylelorContactStatus</param>
        /// <returns>int value assigned to the SylelorContactStatus object defined</returns>
        public static int ConvertFromSylelorContactStatus(ContactStatus cStatus)
        {
            switch (cStatus)
            {
                case ContactStatus.Visible:
                    return 1;

                case ContactStatus.Invisible:
                    return 2;

                case ContactStatus.Blocked:
                    return 3;

                case ContactStatus.Deleted:
                    return 4;

                // Any enum value not listed is stored as 1, the same code as Visible.
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Send an email to the shared addresses
        /// </summary>
        /// <param name="fromAddress">Sylelor From address</param>
        /// <param name="toAddress">Email To email Address</param>
        /// <param name="subject">Email Subject</param>
        /// <param name="messageBody">Format of the notification email</param>
            public static bool SendEmail(string fromAddress, string toAddress, string subject, string messageBody)
        {
            // Failure is reported only by exception, so every normal return gives true and callers
            // never see false.
            try
            {
                System.Web.Mail.MailMessage MessageObject = new System.Web.Mail.MailMessage();

                MessageObject.From          = fromAddress;
                MessageObject.To            = toAddress;
                MessageObject.Subject       = subject;
                MessageObject.BodyFormat    = System.Web.Mail.MailFormat.Html;
                MessageObject.Body          = messageBody;
                System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationManager.AppSettings["SMTPServer"].ToString();
                System.Web.Mail.SmtpMail.Send(MessageObject);
                MessageObject               = null;
            }
            catch (Exception exp)
            {
                // When the exception wraps another, the inner one is thrown instead, so callers
                // see the underlying error; throwing it this way records a new stack trace. An
                // unwrapped exception is rethrown with its original trace.
                if (exp.InnerException == null) throw;
                throw exp.InnerException;
            }
            return true;
        }

        #region TEST TCP CONNECTION
        /// <summary>
        /// Returns true only if a TCP connect to the address and port succeeds, and a failed
        /// connect is caught as a SocketException and gives false. A malformed address makes
        /// IPAddress.Parse throw a FormatException, and an out-of-range port makes IPEndPoint throw
        /// an ArgumentOutOfRangeException; neither is caught here.
        /// </summary>
        public static bool TestClientConnection(String publicIPAddress, int port)
        {
            Boolean bRes = false;
            Socket testConnection = null;
            try
            {
                IPAddress ipAddress = IPAddress.Parse(publicIPAddress);
                IPEndPoint endpoint = new IPEndPoint(ipAddress, port);

                // The InterNetwork address family limits the probe to IPv4 addresses.
                testConnection = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                testConnection.Connect(endpoint);

                if (testConnection.Connected == true)
                {
                    bRes = true;
                }
            }
            catch (SocketException ex)
            {
                Console.WriteLine("Error Code is: " + ex.ErrorCode.ToString());
            }
            finally
            {
                //shut down and release socket, also one that never connected
                if (testConnection != null)
                {
                    // Shutdown is called only on a connected socket, because on one that never
                    // connected it would throw inside finally. Close runs either way.
                    if (testConnection.Connected) testConnection.Shutdown(SocketShutdown.Both);
                    testConnection.Close();
                }
            }
            return bRes;
        }


        #region TEST CONNECTION BEHIND RCS
        /// <summary>
        /// Connects the same way as TestClientConnection, then sends ZCUserInfo2RCS and returns
        /// true only if the reply contains "YES".
        /// </summary>
        public static bool TestClientConnectionBehindRCS(String publicIPAddress, int port, String ZCUserInfo2RCS)
        {
            Boolean bRes = false;
            Socket testConnection = null;
            try
            {
                IPAddress ipAddress = IPAddress.Parse(publicIPAddress);
                IPEndPoint endpoint = new IPEndPoint(ipAddress, port);

                testConnection = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                testConnection.Connect(endpoint);

                if (testConnection.Connected == true)
                {
                    // ASCII encoding turns any non-ASCII character into '?' before sending.
                    byte[] Data = Encoding.ASCII.GetBytes(ZCUserInfo2RCS);
                    byte[] buffer = new byte[50];
                    //Send UserInfo to RCS
                    testConnection.Send(Data);
                    // A single Receive of at most 50 bytes, and only that first chunk is checked.
                    // If the peer closes without sending anything, Receive returns 0, the string
                    // is empty and the result stays false.
                    int bytesReceived  = testConnection.Receive(buffer, buffer.Length, SocketFlags.None);
                    string receivedData = Encoding.ASCII.GetString(buffer, 0, bytesReceived);
                    // The match is case-sensitive and can occur anywhere in the reply, so "YES"
                    // inside a longer reply counts but "yes" does not.
                    if (receivedData.IndexOf("YES") > -1)
                    {
                        bRes = true;
                    }
                }
            }
            catch (SocketException ex)
            {
                Console.WriteLine("Error Code is: " + ex.ErrorCode.ToString());
            }
            finally
            {
                //shut down and release socket, also one that never connected
                if (testConnection != null)
                {
                    if (testConnection.Connected) testConnection.Shutdown(SocketShutdown.Both);
                    testConnection.Close();
                }
            }
            return bRes;
        }
        #endregion
        #endregion

       

        /// <summary>
        /// Calculates sha1 hash of input string
        /// </summary>
        /// <param name="strPlain">plain string</param>
        /// <returns>Hex representation of hash in string</returns>
        public static string GetSHA1(string strPlain)
        {
            // Hashes the UTF-16LE bytes of the string, so the digest differs from one computed
            // over the UTF-8 bytes of the same text; anything comparing hashes must encode the
            // text the same way. The result is lowercase hex, 40 characters for SHA-1, and null
            // input throws from GetBytes.
            System.Text.UnicodeEncoding ue = new System.Text.UnicodeEncoding();
            byte[] hashValue, message = ue.GetBytes(strPlain);
            System.Security.Cryptography.SHA1Managed sha1hasher = new System.Security.Cryptography.SHA1Managed();
            string strHex = "";

            hashValue = sha1hasher.ComputeHash(message);
            foreach (byte x in hashValue)
            {
                // The x2 format pads to two digits: byte 10 becomes "0a", not "a", which keeps the
                // output length fixed.
                strHex += String.Format("{0:x2}", x);
            }
            return strHex;
        }

        /// <summary>
        /// Calculates sha256 hash of input string
        /// </summary>
        /// <param name="strPlain">plain string</param>
        /// <returns>Hex representation of hash in string</returns>
        public static string GetSHA256(string strPlain)
        {
            // Works like GetSHA1 but with SHA-256, whose 32 bytes give 64 hex characters.
            System.Text.UnicodeEncoding ue = new System.Text.UnicodeEncoding();
            byte[] hashValue, message = ue.GetBytes(strPlain);
            System.Security.Cryptography.SHA256Managed sha256hasher = new System.Security.Cryptography.SHA256Managed();
            string strHex = "";

            hashValue = sha256hasher.ComputeHash(message);
            foreach (byte x in hashValue)
            {
                strHex += String.Format("{0:x2}", x);
            }
            return strHex;
        }

        /// <summary>
        /// Text no longer than maxWidth comes back unchanged. Otherwise each '\n' line becomes HTML
        /// ending in "&lt;br /&gt;", and breaks are inserted only inside words longer than
        /// maxWidth. Shorter words are kept whole and rejoined with single spaces, so a long line
        /// of short words is not broken between words.
        /// </summary>
        public static string Wrap(string originalText, int maxWidth)
        {
            string ret = "";

            // easy case
            if (originalText.Length <= maxWidth)
            {
                // This path adds no "<br />", while longer text always ends with one. Null input
                // throws a NullReferenceException on Length.
                return originalText;
            }

            // many lines
            string s = originalText;
            string[] lines = s.Split('\n');
            System.Collections.ArrayList modifiedLines = new System.Collections.ArrayList();

            for (int i = 0; i < lines.Length; i++)
            {
                // A line exactly maxWidth long goes to the word branch, which returns it unchanged
                // apart from a trailing space.
                if (lines[i].Length < maxWidth)
                {
                    // Inserting at i is the same as appending here, because exactly one entry is
                    // added per line, in order.
                    modifiedLines.Insert(i, lines[i]);
                }
                else
                {
                    string[] words = lines[i].Split(' ');
                    int counter = 0;
                    string temp = "";

                    for (; counter < words.Length; counter++)
                    {
                        if (words[counter].Length > maxWidth)
                        {
                            //split this word here and there, by inserting successive line breaks
                            for (int j = 0; j < words[counter].Length; j++)
                            {
                                int res = 1;
                                // res is (j + 1) mod maxWidth, so a break goes before each
                                // character whose one-based position is a multiple of maxWidth.
                                // For example, with maxWidth 3, a 7-character word gets breaks
                                // before positions 3 and 6. A maxWidth of 0 throws a
                                // DivideByZeroException here.
                                Math.DivRem((j + 1), maxWidth, out res);
                                if (res == 0)
                                {
                                    temp += "<br />";
                                }
                                temp += words[counter].Substring(j, 1);
                            }
                            // Each word, split or not, is followed by one space, so every
                            // processed line ends with a trailing space.
                            temp += " ";
                        }
                        else
                        {
                            temp = temp + words[counter] + " ";
                        }
                    }
                    modifiedLines.Insert(i, temp);
                }
            }

            foreach (string currModifiedLine in modifiedLines)
            {
                // Every line, including the last, is followed by "<br />".
                ret = ret + currModifiedLine + "<br />";
            }

            return ret;
        }
    }

    /// <summary>
    /// Contains the value for thumnail name that need to be replcaed in the FRAME WINDOW
    /// </summary>
    public class PWSImages
    {
        /// <summary>
        /// Image file names and a ready-made attribute fragment; downloadImgCss already includes
        /// "class=", so it goes inside a tag as a whole attribute.
        /// </summary>
        public const string folderImage         = "tile-filefolder.gif";
        public const string deviceImage         = "tile-device_online.gif";
        public const string downloadImgCss      = "class='hide'";

    }
}
