/*
 * Handles the client's session with the ZWS web service returned by SingleInstance.GetZWSInstance.
 * LoginZWS authenticates with the credentials typed on the main form's login panel and copies the
 * returned account, address and device data into the form's user info, settings and app shell. It
 * then either refreshes a registered device or walks the user through registering one.
 * Registration runs a modal dialog on the UI thread while the login thread polls a shared status
 * field. Logout runs asynchronously on a delegate and retries up to three times through a shared
 * counter, while a public flag keeps a second logout from starting until the first completes.
 * Smaller wrappers fetch RCS data and update device details, returning null or -1 when the service
 * call throws.
 */
using System;
using System.Text;
using EvteNix.Global;
using Sylelor.ContentSharing.Common;

namespace EvteNix.Classes.ZWS
{
    internal class ZWSStatusHandler:IDisposable
    {
        /// <summary>
        /// Number of failed logout attempts in the current LogoutZWS run; it is shared across the
        /// recursive calls and reset to 0 on success or when LogoutZWS gives up.
        /// </summary>
        private int _TryZWSCounter = 0;
        /// <summary>
        /// Supplies the login panel, user info, settings and app shell that most methods read; it
        /// is set by the constructor and cleared only by Dispose(true).
        /// </summary>
        private MDI _MainForm = null;
        /// <summary>
        /// Starts true so the first LogoutZWS_Thread call proceeds. LogoutZWS_Thread sets it false
        /// when it starts a logout, and EndInvoke_LogoutZWS sets it back to true when that logout
        /// finishes, so calls made in between do nothing.
        /// </summary>
        internal bool IsSucessfullyLogged = true;
        private bool disposed;
        /// <summary>
        /// Written by RegisterDevice, possibly on the UI thread, and polled by LoginZWS until it
        /// leaves Start.
        /// </summary>
        private Global.Enums.RegisterDeviceStatus _StausOfRegisterDevice;


        internal ZWSStatusHandler(MDI mainForm)
        {
            _MainForm = mainForm;
        }
        ~ZWSStatusHandler()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal for readability and maintainability.
            Dispose(false);
        }
        public void Dispose()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(true) is optimal for readability and maintainability.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only the first call does anything; the disposed flag turns later calls into no-ops. The
        /// finalizer path passes false and leaves _MainForm alone. After a true call _MainForm is
        /// null, and most other methods dereference it, so call them before Dispose.
        /// </summary>
        internal virtual void Dispose(bool disposeManagedResources)
        {
            // Process only if mananged and unmanaged resources have
            // not been disposed of.
            if (!this.disposed)
            {
                if (disposeManagedResources)
                {
                    this._MainForm = null;
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Shows the add-device dialog and records the outcome in _StausOfRegisterDevice: OK gives
        /// Success, any other dialog result gives Cancel, and an exception gives Fail. Any of these
        /// values ends the polling loop in LoginZWS.
        /// </summary>
        private void RegisterDevice(int deviceID)
        {
            try
            {
                // Off the UI thread, the method re-queues itself on the form's thread with
                // BeginInvoke and returns at once. The status then stays at whatever the caller
                // set (Start in LoginZWS) until the queued call shows the dialog and records an
                // outcome.
                if (!_MainForm.InvokeRequired)
                {
                    AddDeviceForm addDevice = new AddDeviceForm(_MainForm._UserInstanceInfo.UserName, _MainForm._UserInstanceInfo.ZWSUserRecordID, deviceID, _MainForm._UserInstanceInfo);
                    if (addDevice.ShowDialog(_MainForm) == System.Windows.Forms.DialogResult.OK)
                    {
                        _StausOfRegisterDevice = EvteNix.Global.Enums.RegisterDeviceStatus.Success;
                        // Pushes the device ID held in settings to the app shell once the dialog
                        // reports OK.
                        _MainForm._AppShell.SetDeviceID(_MainForm._ObjZaprSettings.DeviceID.ToString());
                    }
                    else
                    {
                        _StausOfRegisterDevice = EvteNix.Global.Enums.RegisterDeviceStatus.Cancel;
                    }
                    addDevice.Dispose();
                }
                else
                {
                    _MainForm.BeginInvoke(new Global.Delegates.Handler_RegisterDeviceForm(RegisterDevice), new object[] { deviceID });
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-RegisterDevice: " + e.Message);
                _StausOfRegisterDevice = Global.Enums.RegisterDeviceStatus.Fail;
            }
        }
        /// <summary>
        /// Calls LogOut and recurses on failure, counting attempts in _TryZWSCounter. Trace: a
        /// failing LogOut runs at counts 0, 1 and 2, and the next entry sees 3, logs that it gave
        /// up and resets to 0, so at most three logout calls are made. An exception thrown inside
        /// the try counts as a failure the same way.
        /// </summary>
        private void LogoutZWS()
        {
            try
            {
                if (_TryZWSCounter > 2)
                {
                    _TryZWSCounter = 0;
                    TraceLog.WriteToExceptionLog("SylelorLiteForm-LogoutZWS: no logout after three tries");
                    return;
                }

                if (!SingleInstance.GetZWSInstance().LogOut(_MainForm._UserInstanceInfo.ZWSUserRecordID, _MainForm._ObjZaprSettings.DeviceID))
                {
                    _TryZWSCounter++;
                    LogoutZWS();
                }
                else
                {
                    _TryZWSCounter = 0;
                }
            }
            catch (Exception ex)
            {
                if (_TryZWSCounter > 2)
                {
                    _TryZWSCounter = 0;
                    TraceLog.WriteToExceptionLog("SylelorLiteForm-LogoutZWS: " + ex.Message);
                }
                else
                {
                    _TryZWSCounter++;
                    LogoutZWS();
                }
            }
        }
        /// <summary>
        /// Completion callback for the delegate started by LogoutZWS_Thread. It recovers that
        /// delegate from the AsyncResult to call EndInvoke, then re-arms IsSucessfullyLogged so the
        /// next logout can start.
        /// </summary>
        private void EndInvoke_LogoutZWS(IAsyncResult result)
        {
            try
            {
                System.Runtime.Remoting.Messaging.AsyncResult asyncResult = (System.Runtime.Remoting.Messaging.AsyncResult)result;
                if (asyncResult.AsyncDelegate is EvteNix.Global.Delegates.Handler_LogoutZWS)
                {
                    ((EvteNix.Global.Delegates.Handler_LogoutZWS)asyncResult.AsyncDelegate).EndInvoke(result);
                    IsSucessfullyLogged = true;
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-EndInvoke_LogoutZWS: " + ex.Message);
            }
        }
        /// <summary>
        /// Returns true after a full login. On failure it returns false with errorCode set to 10
        /// when the service cannot be reached, any exception is thrown, or the RCS address is
        /// empty. It uses 16 when the service rejects the user, 44 when the registered device comes
        /// back with ID -2 (also filling m_ReplaceStrings with the user name and device friendly
        /// name), and 15 when device registration does not succeed. It blocks while registration
        /// runs.
        /// </summary>
        internal bool LoginZWS( ref int errorCode, ref string[] m_ReplaceStrings)
        {

            try
            {
                Sylelor.ContentSharing.ZWSAPI.SylelorWS.ZWService zWService = SingleInstance.GetZWSInstance();
                Sylelor.ContentSharing.ZWSAPI.SylelorWS.LoginResult loginResult = null;



                int connectionFailCounter = 0;
                Exception connectionFailException = new Exception();
                // Up to three authentication attempts. Only a thrown exception triggers another
                // try; any returned value, even null, ends the loop.
                while (connectionFailCounter < 3)
                {
                    try
                    {
                        connectionFailCounter++;
                        loginResult = zWService.AuthenticateUser(_MainForm.pnlLogin.UserName, Library.GetSHA1(_MainForm.pnlLogin.Password), _MainForm._ObjZaprSettings.DeviceID, _MainForm._UserInstanceInfo.PrivateIPAddress, ZaprSettings.GetVersionNumber());
                        break;
                    }
                    catch (Exception connectException)
                    {
                        connectionFailException = connectException;
                    }
                }
                

                // Null means no attempt returned a result. Rethrowing sends control to the outer
                // catch, which sets errorCode 10. If AuthenticateUser returned null without
                // throwing, the thrown object is the plain Exception created above.
                if (loginResult == null)
                {
                    throw connectionFailException;
                }

                // A user ID of -1 or lower means the service refused the login.
                if (loginResult.sylelorUserID > -1)
                {
                    Library.IsInternetConnected = true;                   

                    _MainForm._ObjZaprSettings.DeviceFriendlyName = loginResult.deviceFriendlyName;
                    // Serialization runs while holding the lock on the object
                    // ZaprSettings.GetInstance returns, so it is exclusive only against code that
                    // locks that same object.
                    lock (ZaprSettings.GetInstance())
                    {
                        _MainForm._ObjZaprSettings.Serialize();
                    }


                    #region Set data from loginResult to _UserInstanceInfo

                    //Display the Login Result Step-by-Step
                    StringBuilder stringBuiProgress = new StringBuilder();
                    stringBuiProgress.Append("ZWSLoginResult: ");
                    stringBuiProgress.Append(" deviceFriendlyName " + loginResult.deviceFriendlyName);
                    stringBuiProgress.Append(" deviceID " + loginResult.deviceID);
                    stringBuiProgress.Append(" displayName " + loginResult.displayName);
                    stringBuiProgress.Append(" Email " + loginResult.Email);
                    stringBuiProgress.Append(" isDeviceRegistered " + loginResult.isDeviceRegistered);
                    stringBuiProgress.Append(" IsRCSMode " + loginResult.IsRCSMode);
                    stringBuiProgress.Append(" PublicIPAddress " + loginResult.PublicIPAddress);
                    stringBuiProgress.Append(" RCSIPAddress " + loginResult.RCSIPAddress);
                    stringBuiProgress.Append(" sylelorUserID " + loginResult.sylelorUserID);
                    stringBuiProgress.Append(" sylelorUserName " + loginResult.sylelorUserName);
                    TraceLog.WriteToTrace(stringBuiProgress.ToString());

                    _MainForm._UserInstanceInfo.ZWSUserRecordID = loginResult.sylelorUserID;
                    _MainForm._UserInstanceInfo.UserEmail = loginResult.Email;
                    _MainForm._UserInstanceInfo.UserName = loginResult.sylelorUserName;


                    _MainForm._UserInstanceInfo.IsRCSMode = loginResult.IsRCSMode;
                    _MainForm._ObjZaprSettings.IsRCSMode = _MainForm._UserInstanceInfo.IsRCSMode;
                    lock (ZaprSettings.GetInstance())
                    {
                        _MainForm._ObjZaprSettings.Serialize();
                    }

                    // A null RCSIPAddress throws on Trim here and also ends with errorCode 10
                    // through the outer catch.
                    _MainForm._UserInstanceInfo.RCSAddress = loginResult.RCSIPAddress.Trim();
                    if (_MainForm._UserInstanceInfo.RCSAddress == null || _MainForm._UserInstanceInfo.RCSAddress.Length == 0)
                    {
                        // Modified to handle when RCS is down.
                        errorCode = 10;
                        return false;
                    }
                    _MainForm._UserInstanceInfo.PublicIPAddress = loginResult.PublicIPAddress.Trim();
                    // The gateway address keeps the service-reported public address even when the
                    // RCS branch below rewrites PublicIPAddress.
                    _MainForm._UserInstanceInfo.GatewayPublicIPAddress = loginResult.PublicIPAddress.Trim();

                    if (_MainForm._UserInstanceInfo.IsRCSMode)
                    {
                        // Keeps the RCS host up to and including its first colon and appends the
                        // RCS public port. With RCSAddress "host:8080" the result is "host:"
                        // followed by Library.RCSPublicPort. Without a colon, IndexOf gives -1,
                        // the substring is empty, and only the port remains.
                        _MainForm._UserInstanceInfo.PublicIPAddress = _MainForm._UserInstanceInfo.RCSAddress.Substring(0, _MainForm._UserInstanceInfo.RCSAddress.IndexOf(":") + 1) + Library.RCSPublicPort;
                    }
                    else
                    {
                        _MainForm._UserInstanceInfo.PublicIPAddress = loginResult.PublicIPAddress.Trim();
                    }
                    #endregion

                    // Publishes the logged-in identity to the app shell; the public IP set here is
                    // read back below when the device name is updated.
                    _MainForm._AppShell.SetPropertyValue(Library.SylelorUserID, loginResult.sylelorUserID.ToString());
                    _MainForm._AppShell.SetPropertyValue(Library.SylelorUserEmail, loginResult.Email);
                    _MainForm._AppShell.SetPropertyValue(Library.SylelorUserName, _MainForm._UserInstanceInfo.UserName);
                    _MainForm._AppShell.SetPropertyValue(Library.RCSAddress, _MainForm._UserInstanceInfo.RCSAddress);
                    _MainForm._AppShell.SetPropertyValue(Library.SylelorUserPublicIP, _MainForm._UserInstanceInfo.PublicIPAddress);

                    _MainForm.SaveUserPasswordAfterLogin();


                    if (loginResult.isDeviceRegistered)
                    {
                        // Device ID -2 on a registered device is reported to the caller as error
                        // 44.
                        if (loginResult.deviceID == -2)
                        {
                            m_ReplaceStrings = new string[] { this._MainForm._UserInstanceInfo.UserName, loginResult.deviceFriendlyName };
                            errorCode = 44;
                            return false;
                        }

                        // In RCS mode the RCS address is sent in place of the private IP.
                        string publicIP = _MainForm._UserInstanceInfo.IsRCSMode ? _MainForm._UserInstanceInfo.RCSAddress : _MainForm._UserInstanceInfo.PrivateIPAddress;
                        int updateDeviceIDNum = zWService.UpdateDeviceName(loginResult.sylelorUserID, loginResult.deviceID, loginResult.deviceFriendlyName, _MainForm._AppShell.GetPropertyValue(Library.SylelorUserPublicIP), publicIP, ZaprSettings.GetVersionNumber());
                        _MainForm._ObjZaprSettings.DeviceFriendlyName = loginResult.deviceFriendlyName;

                        // A -2 from UpdateDeviceName is only logged, and login continues.
                        if (updateDeviceIDNum == -2)
                        {
                            TraceLog.WriteToExceptionLog("m_zwService.UpdateDeviceName: " + loginResult.sylelorUserID.ToString() + "-" + updateDeviceIDNum.ToString() + " -" + loginResult.deviceFriendlyName);
                        }

                        _MainForm._AppShell.SetPropertyValue(Library.SylelorUserDeviceName, loginResult.deviceFriendlyName);

                    }
                    else
                    {
                        // The status must be Start before RegisterDevice runs so the loop below
                        // waits. When this runs on the UI thread, RegisterDevice has already
                        // finished and the loop is skipped. Otherwise the loop polls every 100 ms
                        // until the dialog on the UI thread records an outcome.
                        _StausOfRegisterDevice = EvteNix.Global.Enums.RegisterDeviceStatus.Start;
                        RegisterDevice(loginResult.deviceID);

                        while (_StausOfRegisterDevice == EvteNix.Global.Enums.RegisterDeviceStatus.Start)
                        {
                            System.Threading.Thread.Sleep(100);
                        }

                        if (_StausOfRegisterDevice != EvteNix.Global.Enums.RegisterDeviceStatus.Success)
                        {
                            errorCode = 15;
                            return false;
                        }
                    }

                    // DeviceName is read back from the app shell property, which the
                    // registered-device branch above sets.
                    _MainForm._UserInstanceInfo.DeviceName = _MainForm._AppShell.GetPropertyValue(Library.SylelorUserDeviceName);
                    _MainForm._UserInstanceInfo.UserContacts = zWService.GetContacts(_MainForm._UserInstanceInfo.ZWSUserRecordID);
                }
                else
                {
                    errorCode = 16;
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-LoginExecute: " + e.Message);
                errorCode = 10;
                return false;
            }
        }

        /// <summary>
        /// Starts LogoutZWS through the delegate's BeginInvoke and returns without waiting. The
        /// flag is cleared before the call, so a second call arriving before EndInvoke_LogoutZWS
        /// runs skips the logout.
        /// </summary>
        internal void LogoutZWS_Thread()
        {
            try
            {
                 if (IsSucessfullyLogged)
                 {
                     IsSucessfullyLogged = false;
                     EvteNix.Global.Delegates.Handler_LogoutZWS delegate_LogoutZWS = new EvteNix.Global.Delegates.Handler_LogoutZWS(LogoutZWS);
                     delegate_LogoutZWS.BeginInvoke(new AsyncCallback(EndInvoke_LogoutZWS), null);
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-LogoutZWS_Thread: " + e.Message);
            }
        }
        /// <summary>
        /// Returns the service's RCS list, or null if the call throws.
        /// </summary>
        internal string[] GetRCSsFromZWS()
        {
            string[] result = null;

            try
            {
                Sylelor.ContentSharing.ZWSAPI.SylelorWS.ZWService zWService = SingleInstance.GetZWSInstance();
                result = zWService.GetRCSs();
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-GetRCSsFromZWS: " + e.Message);
            }
            return result;

        }
        /// <summary>
        /// Asks the service for an RCS IP given the previous one, and returns null if the call
        /// throws.
        /// </summary>
        internal string GetRCSIPFromZWS(string oldRCSIP)
        {
            string result = null;
            try
            {
                Sylelor.ContentSharing.ZWSAPI.SylelorWS.ZWService zWService = SingleInstance.GetZWSInstance();
                result = zWService.GetRCSIP(oldRCSIP);
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-GetRCSIPFromZWS: " + e.Message);
            }
            return result;
        }

        /// <summary>
        /// Sends the device name and the public and private IPs from userInfo, with the device ID
        /// taken from settings rather than from userInfo. Returns the service's result, or -1 if
        /// the call throws.
        /// </summary>
        internal int UpdateDeviceInfo(UserInstanceInfo userInfo)
        {
            int result = -1;
            try
            {
                Sylelor.ContentSharing.ZWSAPI.SylelorWS.ZWService zWService = SingleInstance.GetZWSInstance();
                result = zWService.UpdateDeviceName(userInfo.ZWSUserRecordID, _MainForm._ObjZaprSettings.DeviceID, userInfo.DeviceName, userInfo.PublicIPAddress, userInfo.PrivateIPAddress, ZaprSettings.GetVersionNumber());
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-GetRCSIPFromZWS: " + e.Message);
            }
            return result;
        }


    }
}
