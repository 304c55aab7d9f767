/*
 * Keeps the application's settings in one shared object and saves it to a file as Base64 text of a
 * BinaryFormatter stream. Instance(path) loads that object once and caches it, or builds defaults
 * when loading fails. It fills in a default local database path. On a first run or a change of
 * assembly version, it creates folders, copies the database file from the program folder if none
 * exists, resets window values and saves. Deserialize reads back only the types listed in a
 * binder. GetInstance returns null until Instance has run.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

namespace Sylelor.ContentSharing.Common
{
    [Serializable]
    public class ZaprSettings
    {
        /// <summary>
        /// The explicit numbers fix the stored values, so reordering the names would not change
        /// what existing files mean.
        /// </summary>
        public enum SharingWizardType { Basic = 0, Advance = 1 };
        /// <summary>
        /// The cached object that Instance fills and GetInstance returns; it is null until Instance
        /// has run.
        /// </summary>
        [NonSerialized]
        static ZaprSettings _Instance;

        // serialized
        private string _Path;
        private string _LocalDBPath;
        private int _DeviceID;
        private int _PortNumber;
        private bool _IsShowDialogBox_ShareAItem = true;
        private bool _IsRCSMode = false;
        private string _VersionNumber;
        private string _ZWSLocation;
        private Size _MySize;
        private Point _MyLocation;
        private FormWindowState _MyState;
        private string _DeviceFriendlyName;
        private bool _IsAutoUpdate;
        private bool _IsNeedDataBaseUpdate;
        private bool _IsStartWithMinimised;
        private bool _IsAutoStart;
        private bool _IsWarningSeen;

        /// <summary>
        /// Field initializers do not run when BinaryFormatter rebuilds an object, so a loaded
        /// object can hold null here; the getter then reports "".
        /// </summary>
        private string _DirectoryLoaction = "";
        public string DirectoryLoaction 
        {
            get
            {
                if (_DirectoryLoaction == null) return "";
                return _DirectoryLoaction;
            }
            set
            {
                _DirectoryLoaction = value;
            }
        }

        private SharingWizardType _SharingWizard;
        public SharingWizardType SharingWizard
        {
            get
            {
                return _SharingWizard;
            }
            set
            {
                _SharingWizard = value;
            }
        }

        public bool IsNeedDataBaseUpdate
        {
            get
            {
                return _IsNeedDataBaseUpdate;
            }
            set
            {
                _IsNeedDataBaseUpdate = value;
            }
        }

        public bool IsStartWithMinimised
        {
            get
            {
                return _IsStartWithMinimised;
            }
            set
            {
                _IsStartWithMinimised = value;
            }
        }

        public bool IsAutoStart
        {
            get
            {
                return _IsAutoStart;
            }
            set
            {
                _IsAutoStart = value;
            }
        }

        public bool IsWarningSeen
        {
            get
            {
                return _IsWarningSeen;
            }
            set
            {
                _IsWarningSeen = value;
            }
        }

        public bool IsAutoUpdate
        {
            get
            {
                return _IsAutoUpdate;
            }
            set
            {
                _IsAutoUpdate = value;
            }
        }

        public string DeviceFriendlyName
        {
            get
            {
                // The getter writes the shortened name back into the field, so the next Serialize
                // stores it; e.g. "LivingRoomLaptop" (16 characters) is read as "LivingRoomLa". A
                // longer value set through the setter stays whole until the getter is first read.
                if (_DeviceFriendlyName != null && _DeviceFriendlyName.Length > 12)
                {
                    _DeviceFriendlyName = _DeviceFriendlyName.Substring(0, 12);
                }
                return _DeviceFriendlyName;
            }
            set
            {
                _DeviceFriendlyName = value;
            }
        }

        public string LocalDBPath
        {
            get
            {
                // A stored null is replaced by "" for good. Instance relies on this, because it
                // tests LocalDBPath.Length to decide whether to fill in the default path.
                if (_LocalDBPath == null) _LocalDBPath = "";
                return _LocalDBPath;
            }
            set
            {
                _LocalDBPath = value;
            }
        }

        public int DeviceID
        {
            get
            {
                return _DeviceID;
            }
            set
            {
                _DeviceID = value;
            }
        }

        public int PortNumber
        {
            get
            {
                return _PortNumber;
            }
            set
            {
                _PortNumber = value;
            }
        }

        public bool IsShowDialogBox_ShareAItem
        {
            get
            {
                return _IsShowDialogBox_ShareAItem;
            }
            set
            {
                _IsShowDialogBox_ShareAItem = value;
            }
        }

        public bool IsRCSMode
        {
            get
            {
                return _IsRCSMode;
            }
            set
            {
                _IsRCSMode = value;
            }
        }

        public string VersionNumber
        {
            get
            {
                return _VersionNumber;
            }
            set
            {
                _VersionNumber = value;
            }
        }

        public string ZWSLocation
        {
            get
            {
                return _ZWSLocation;
            }
            set
            {
                _ZWSLocation = value;
            }
        }

        public Size MySize
        {
            get
            {
                return _MySize;
            }
            set
            {
                _MySize = value;
            }
        }

        public Point MyLocation
        {
            get
            {
                return _MyLocation;
            }
            set
            {
                _MyLocation = value;
            }
        }

        public FormWindowState MyState
        {
            get
            {
                return _MyState;
            }
            set
            {
                _MyState = value;
            }
        }

        /// <summary>
        /// There is no setter, so this object changes only through its own fields; the getter
        /// recreates it when a loaded file left it null.
        /// </summary>
        VersionUpdate _UpdateFreeVersion = new VersionUpdate();
        public VersionUpdate UpdateFreeVersion
        {
            get
            {
                if (_UpdateFreeVersion == null) _UpdateFreeVersion = new VersionUpdate();
                return _UpdateFreeVersion;
            }
        }

        private ZaprUser _LastUser;
        public ZaprUser LastUser
        {
            get
            {
                if (_LastUser == null) _LastUser = new ZaprUser();
                return _LastUser;
            }
            set
            {
                _LastUser = value;
            }
        }

        ZaprUser _SavedUser;
        public ZaprUser SavedUser
        {
            get
            {
                // The constructor always sets _SavedUser, so this branch runs only when a loaded
                // file held null or null was assigned. It also resets SharingWizard to Basic and
                // saves the whole settings file at once, so reading this property can write to
                // disk.
                if (_SavedUser == null)
                {
                    _SavedUser = new ZaprUser();
                    _SavedUser.IsUseWizard = true;
                    _SavedUser.IsNoDialog = false;
                    _SavedUser.IsEmailConfirm = true;
                    _SavedUser.IsAutoLogin = false;
                    SharingWizard = ZaprSettings.SharingWizardType.Basic;
                    Serialize();
                }
                return _SavedUser;
            }
            set
            {
                _SavedUser = value;
            }
        }


        /// <summary>
        /// Defaults for a settings object that was not loaded from a file; the port is stored as -1
        /// until set.
        /// </summary>
        public ZaprSettings(string path)
        {
            _Path = path;
            _DeviceID = 0;
            _IsShowDialogBox_ShareAItem = true;
            _PortNumber = -1;
            _VersionNumber = ZaprSettings.GetVersionNumber();
            _ZWSLocation = "";
            _DeviceFriendlyName = "";
            _MyState = FormWindowState.Normal;
            _LastUser = new ZaprUser();
            _SavedUser = new ZaprUser();
        }

        /// <summary>
        /// The version of the assembly that contains this class; Instance compares it with the
        /// saved _VersionNumber to detect a change of program version.
        /// </summary>
        public static string GetVersionNumber()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public static ZaprSettings Instance(string path)
        {
            bool isVersionDetected = false;
            if (_Instance == null)
            {
                _Instance = ZaprSettings.Deserialize(path);
                if (_Instance == null)
                {
                    _Instance = new ZaprSettings(path);
                    isVersionDetected = true;
                }
                else // update version number
                {
                    string  versionNumber = ZaprSettings.GetVersionNumber();
                    if (_Instance._VersionNumber != versionNumber)
                    {
                        _Instance._VersionNumber = versionNumber;
                        isVersionDetected = true;
                    }
                }
            }
            // This check runs on every call, but after the first fill the path is never empty
            // again, so the default is written once.
            if(_Instance.LocalDBPath.Length == 0)
            {
                // Initialize local database in application data
                string myDocs = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // The file name here must match the one stripped again in the version-change
                // block, which derives the folder by removing "\sylelor.dat"; changing one
                // without the other leaves the folder path wrong.
                myDocs += "\\Zapr\\sylelor.dat";
                _Instance.LocalDBPath = myDocs;
                _Instance.Serialize();
            }
            if(isVersionDetected)
            {
                try
                {
                    // Always update local database file
                    _Instance._IsNeedDataBaseUpdate = true;
                    // This size remains only when _IsAutoUpdate is true; the other branch below
                    // sets it to 0 by 0.
                    _Instance._MySize = new Size(242, 484);
                    // Set Window State
                    _Instance._MyState = FormWindowState.Normal;
                    // Create the local database directory if necessary
                    string strMyDoc = _Instance.LocalDBPath.Replace("\\sylelor.dat","");
                    DirectoryInfo info;
                    // File.Copy does not create folders, so the database folder must exist before
                    // the copy.
                    if (!Directory.Exists(strMyDoc))
                    {
                        info = new DirectoryInfo(strMyDoc);
                        info.Create();
                    }
                    // Both branches copy the database only when none exists yet. Only the
                    // non-auto-update branch also zeroes the window size and location.
                    if (!_Instance._IsAutoUpdate)
                    {
                        // The database file is copied from the program's folder, whatever the
                        // working directory, and only when no copy exists yet, so an existing user
                        // database is never overwritten here.
                        if (!File.Exists(_Instance.LocalDBPath))
                        {
                            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sylelor.dat"), 
                                _Instance.LocalDBPath, true);
                        }
                        _Instance._MySize = new Size(0, 0);
                        _Instance._MyLocation = new Point(0, 0);
                        _Instance._MyState = FormWindowState.Normal;
                    }
                    else
                    {
                        if (!File.Exists(_Instance.LocalDBPath))
                        {
                            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sylelor.dat"),
                                _Instance.LocalDBPath, true);
                        }
                    }
                    // The flag is cleared here and saved below, so it affects a single setup pass
                    // only.
                    _Instance._IsAutoUpdate = false;
                    // With the default path "%AppData%\Zapr\sylelor.dat", strMyDoc is
                    // "%AppData%\Zapr" and becomes "%AppData%\Zapr\Zapr" here, and that folder is
                    // created too.
                    strMyDoc += "\\Zapr";
                    if (!Directory.Exists(strMyDoc))
                    {
                        info = new DirectoryInfo(strMyDoc);
                        info.Create();
                    }
                }
                catch (Exception ex)
                {
                    // Assignments made before the failure stay in place and are saved below
                    // together with the empty version.
                    TraceLog.WriteToExceptionLog("ZaprSettings-Instance: " + ex.Message);
                    // No version is saved, so the next start sees a change and runs the setup again.
                    _Instance._VersionNumber = "";
                }
            }
            // The object is saved only when setup ran; a plain load with an unchanged version
            // writes nothing except the LocalDBPath fill above.
            if (isVersionDetected) _Instance.Serialize();
            return _Instance;
        }

        public static ZaprSettings GetInstance()
        {
            return _Instance;
        }
        
        /// <summary>
        /// The whole object graph, including _Path and both users, is written as a single Base64
        /// line and replaces the file's contents. There is no catch here, so a write failure
        /// reaches the caller after the finally block closes the streams.
        /// </summary>
        public void Serialize()
        {
            StreamWriter writer = null;
            MemoryStream memoryString = null;
            try
            {
                writer = new StreamWriter(_Path, false);
                memoryString = new MemoryStream();
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memoryString, this);
                string str = Convert.ToBase64String(memoryString.GetBuffer());
                writer.Write(str);
                writer.Flush();
            }
            finally
            {
                if (writer != null) writer.Close();
                if (memoryString != null)
                {
                    memoryString.Close();
                    memoryString.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns null for a missing file and also for any failure while reading: bad Base64, a
        /// disallowed type or a failed cast. Instance treats null as a first run, so an unreadable
        /// file is replaced with defaults when it is next saved.
        /// </summary>
        public static ZaprSettings Deserialize(string filename)
        {
            if (!File.Exists(filename))
            {
                return null;
            }
            ZaprSettings instance = null;
            StreamReader reader = null;
            MemoryStream memoryStream = null;
			try
			{
				reader = new StreamReader(filename);
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				// The binder must be set before Deserialize, so that every type named in the
				// stream passes through BindToType.
				binaryFormatter.Binder = new ZaprSettingsBinder();
				String strBinaryData = reader.ReadToEnd();
				byte[] binaryData = Convert.FromBase64String(strBinaryData);
                memoryStream = new MemoryStream(binaryData);
				instance = (ZaprSettings)binaryFormatter.Deserialize(memoryStream);
			}
			catch
			{
				instance = null;
			}
			finally
			{
				if (reader!=null)
				{
					reader.Close();
				}
                if (memoryStream != null) 
				{
					memoryStream.Close();
					memoryStream.Dispose();
				}
			}
			
            return instance;
        }

        // Only the types that make up the settings may be read back.
        private sealed class ZaprSettingsBinder : SerializationBinder
        {
            /// <summary>
            /// A new serialized field whose class, struct or enum is missing from this list makes
            /// every load throw, which Deserialize turns into null. The settings would then reset
            /// to defaults on each start.
            /// </summary>
            private static readonly Type[] AllowedTypes = new Type[]
            {
                typeof(ZaprSettings),
                typeof(ZaprSettings.SharingWizardType),
                typeof(ZaprUser),
                typeof(VersionUpdate),
                typeof(Size),
                typeof(Point),
                typeof(FormWindowState)
            };

            /// <summary>
            /// Matching uses only the type's full name and ignores assemblyName, so files written
            /// under another assembly version still bind to the current types.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (Type allowed in AllowedTypes)
                {
                    if (allowed.FullName == typeName)
                    {
                        return allowed;
                    }
                }
                throw new SerializationException("Unexpected type in settings file: " + typeName);
            }
        }
    } // end ZaprSettings

    /// <summary>
    /// The public fields are serialized as they are; Password holds the Base64 text of the
    /// protected bytes, not the typed password.
    /// </summary>
    [Serializable]
    public class ZaprUser
    {
        public string UserName = "";
        public string Password = "";
        public bool IsUseWizard = true; 
        public bool IsEmailConfirm = true;
        public bool IsAutoLogin = false;
		public bool IsNoDialog = false;
		public bool IsNotShowWarning = false;
        public ZaprUser()
        {

        }

        /// <summary>
        /// The saved password as typed. Password holds it protected for this computer's user
        /// account, so the settings file does not give it away; a password saved unprotected by
        /// an earlier version is read as it stands.
        /// </summary>
        public string PlainPassword
        {
            get
            {
                try
                {
                    // Any failure returns the raw stored text, including a value protected under
                    // another Windows account, where the Base64 ciphertext itself comes back. An
                    // empty Password gives "".
                    return Password.Length == 0 ? "" : Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(Password), null, DataProtectionScope.CurrentUser));
                }
                catch (Exception)
                {
                    return Password;
                }
            }
            set
            {
                // An empty value is stored as "", not as protected bytes, so the getter's empty
                // check returns it unchanged. A null value throws on value.Length.
                Password = value.Length == 0 ? "" : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser));
            }
        }
    }

    /// <summary>
    /// Part of the saved settings graph through UpdateFreeVersion, which is why it appears in the
    /// binder's allowed types. UpdateNeeded starts as true for a new object.
    /// </summary>
    [Serializable]
    public class VersionUpdate
    {
        public string VersionNumber = "";
        public bool UpdateNeeded = true;
    }
} // end
