/*
 * Holds the event data passed along for GUI updates and a static holder that lazily creates and
 * caches two SOAP service proxies, the domain URL and a profile path for the lifetime of the
 * process. GetZWSInstance writes the service path and domain URL into the AppShell properties. The
 * DomainURL getter reads that domain property when its cache is empty, and CreateURL builds
 * per-user addresses from it. A failed proxy creation is logged and returns null instead of
 * throwing.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using System.IO.IsolatedStorage;
using System.Web.Services.Protocols;
using System.Net;

using Sylelor.ContentSharing.Shell;
using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.ZWSAPI.SylelorWS;
using Sylelor.ContentSharing.ZWSAPI.ZWSAutoUpdate;
using Sylelor.ContentSharing.ZWSAPI;
using EvteNix.Global;

namespace EvteNix.Global
{
    #region Delegates for GUI update process

    public class UpdateGUIArgs : EventArgs
    {
        public string Message;
        public Enums.ActionType Action;
        public Enums.StatusType Status;
        /// <summary>
        /// Stays -1 unless the sender sets a code.
        /// </summary>
        public int ErrorCode = -1;
        public object Data;
        /// <summary>
        /// False by default, so a message box is shown only when the sender sets this.
        /// </summary>
        public bool IsMessageBoxNeeded = false;
    }

    #endregion

    #region SingleInstance Class

    /// <summary>
    /// The class returns an instance(if not created) otherwise retains the same previous instance
    /// </summary>
    public class SingleInstance
    {
        /// <summary>
        /// Each cache is filled on first use and then shared by every caller.
        /// </summary>
        private static ZWService ZWSInstance;
        private static UpdateService ZWSUpdateInstance;
        private static string _DomainURL;
        private static string _ProfileLocation;

        /// <summary>
        /// Internal constructor, and every member is static, so callers use the class without an
        /// instance.
        /// </summary>
        internal SingleInstance()
        {
        }

        #region Helpers

        static internal AppShell GetAppShell()
        {
            return AppShell.GetAppShellInstance();
        }

        #endregion Helpers

        #region Properties

        internal static string DomainURL
        {
            set { _DomainURL = value; }
            get
            {
                // Only null triggers the lookup, so any value read from the shell, even an empty
                // one, is cached and reused.
                if (_DomainURL == null)
                {
                    AppShell appObject = GetAppShell();
                    _DomainURL = appObject.GetPropertyValue(Library.DomainURL);
                }

                return _DomainURL;
            }
        }

        #endregion Properties

        #region Web Service Login Calls

        /// <summary>
        /// The first call builds the proxy with a 5 second timeout, and later calls return that
        /// same object. Callers must handle null, which comes back after any exception.
        /// </summary>
        internal static UpdateService GetZWSUpdateInstance()
        {
            try
            {
                if (ZWSUpdateInstance == null)
                {
                    ZWSUpdateInstance = new UpdateService();
                    ZWSUpdateInstance.Url = "http://contentshare.example/webservice/UpdateService.asmx";
                    ZWSUpdateInstance.Timeout = 5000;
                }

                return ZWSUpdateInstance;
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("SingleInstance-GetZWSInstance: " + ex.Message);
                return null;
            }

        }

        internal static ZWService GetZWSInstance()
        {
            try
            {
                if (ZWSInstance == null)
                {
                    AppShell appObject = GetAppShell();
                    
                    ZWSInstance = new ZWService();
                    // A shared cookie container lets cookies set by one call on this proxy be sent
                    // on later calls.
                    ZWSInstance.CookieContainer = new CookieContainer();

                    // The path is stored in the shell and then read back as the proxy URL. The
                    // domain stored here is what DomainURL reads when its cache is null.
                    appObject.SetPropertyValue(Library.SylelorWebServicePath, "http://www.contentshare.example/webservice/ZWService.asmx");
                    appObject.SetPropertyValue(Library.DomainURL, "http://www.contentshare.example/");
                    ZWSInstance.Url = appObject.GetPropertyValue(Library.SylelorWebServicePath);
                    ZWSInstance.Timeout = 10000;
                    
                    // The URL is recorded and persisted, with the Serialize call locked on the
                    // settings object.
                    ZaprSettings.GetInstance().ZWSLocation = ZWSInstance.Url;
                    lock (ZaprSettings.GetInstance())
                    {
                        ZaprSettings.GetInstance().Serialize();
                    }
                }

                // This runs on every call, not only when the proxy is created.
                TraceLog.WriteToTrace("ZWS URL: " + ZWSInstance.Url);
                return ZWSInstance;
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("SingleInstance-GetZWSInstance: " + ex.Message);
                return null;
            }
        }

        #endregion

        #region Auto Update Script

        internal static string CreateURL(string userName, string fileHashCode)
        {
            StringBuilder Url = new StringBuilder();
            Url.Append(DomainURL.Replace("www.", ""));
            AppShell appObject = GetAppShell();
            string deviceName = appObject.GetPropertyValue(Library.SylelorUserDeviceName);

            Url.Append(userName);
            Url.Append("/");
            Url.Append(deviceName);
            Url.Append("/");

            Url.Append(fileHashCode);

            return Url.ToString();
        }

        #endregion Auto Update Script

        #region Zapr Profile Settings

        private static string GetIsoStorePath()
        {
            // The folder is created if missing, and the computed path is cached after the first
            // call.
            if (_ProfileLocation == null)
            {
                string profileFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                profileFolder += @"\Zapr";

                if (!Directory.Exists(profileFolder))
                {
                    Directory.CreateDirectory(profileFolder);
                }

                string HashCode = SylelorHashCode.GetDirectoryHashCode("Production_Zpar.txt2");
                // The profile file name is the hash returned for a fixed string, placed inside the
                // Zapr folder under the user's application data.
                _ProfileLocation = profileFolder + @"\" + HashCode;
            }

            return _ProfileLocation;
        }

        internal static ZaprSettings GetZaprSetting()
        {
            // Settings are bound to the cached profile path.
            return ZaprSettings.Instance(GetIsoStorePath());
        }

        #endregion Zapr Profile Settings
    }

    #endregion
}
