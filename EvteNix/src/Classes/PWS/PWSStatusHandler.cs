/*
 * Runs a local peer web server host for the main window and keeps the window, the contact data set
 * and the tray status in step with it. PWS_Thread or RCS_Thread builds a PWSServerHost, wires its
 * startup, failure, exception, health-check, die and reply callbacks to this class, and starts it
 * asynchronously; when that Start call returns, EndInvoke_PWS marks the status Off. Host callbacks
 * arrive off the UI thread and are marshalled onto the main form with BeginInvoke before they
 * touch controls or the data set. PWSStatus and PWSReConnectStatus are shared between these
 * threads: a restart records its kind, waits for Off and relaunches, and a successful startup
 * clears the kind back to None.
 */
namespace EvteNix.Classes.PWS
{
    using System;
    using System.Net;
    using Sylelor.ContentSharing.Common;
    using Sylelor.ContentSharing.PWSLibrary;
    using ZaprUserControls.Global.Enums;
    using System.Runtime.Remoting.Messaging;
    using System.Windows.Forms;
    using ZaprTree.Enums;
    using EvteNix.Global;
    using EvteNix.Global.Enums;
    using EvteNix.Global.Delegates;
    using System.Text;
    using EvteNix.XMLSchema;
    using System.Threading;
    using System.Data;
    using PWSStatus = EvteNix.Global.Enums.PWSStatus;

    /// <summary>
    /// Owns the current server host and the handlers that react to its events, and disposes the
    /// contact helper it creates.
    /// </summary>
    public class PWSStatusHandler : IDisposable
    {
        /// <summary>
        /// Main window through which every UI update, the data set and the user instance info are
        /// reached; it is null after managed disposal, so handlers that reach it inside their try
        /// blocks then only log.
        /// </summary>
        private MDI _MainForm;
        private bool disposed;
        /// <summary>
        /// Current server host; each launch replaces it with a new instance, and stop requests go
        /// to whichever instance is current.
        /// </summary>
        internal PWSServerHost PWSServer;
        /// <summary>
        /// Kind of restart still pending, PWSRestart or RCSRestart; None means none is pending, and
        /// both startup-complete handlers reset it to None.
        /// </summary>
        internal PWSStatus PWSReConnectStatus = PWSStatus.None;
        /// <summary>
        /// Launch lifecycle: Launching while starting, On after startup completes, Off once the
        /// Start call has returned or launching failed; RestartPWS polls it for Off.
        /// </summary>
        internal PWSStatus PWSStatus;
        internal InfoContacts Obj_InfoContacts;
        /// <summary>
        /// Gate for the ping and reply handlers, which spin in 10 ms sleeps on their calling thread
        /// until it becomes true.
        /// </summary>
        internal bool IsGUIAvailable;

        /// <summary>
        /// The contact helper is created at once with the same form, so Obj_InfoContacts is usable
        /// before any server is launched.
        /// </summary>
        internal PWSStatusHandler(MDI mainForm)
        {
            this._MainForm = mainForm;
            this.Obj_InfoContacts = new InfoContacts(this._MainForm);
        }

        /// <summary>
        /// Finalizer path: passes false, so only the disposed flag is set and no managed objects
        /// are touched.
        /// </summary>
        ~PWSStatusHandler()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Dispose(true) has already released everything, so the finalizer does not need to
            // run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag turns every call after the first into a no-op; only the managed path
        /// drops the form reference and disposes the contact helper.
        /// </summary>
        internal virtual void Dispose(bool disposeManagedResources)
        {
            if (!this.disposed)
            {
                if (disposeManagedResources)
                {
                    this._MainForm = null;
                    if (this.Obj_InfoContacts != null)
                    {
                        this.Obj_InfoContacts.Dispose();
                        this.Obj_InfoContacts = null;
                    }
                }
                this.disposed = true;
            }
        }

        /// <summary>
        /// Completion callback for PWSServer.Start run through BeginInvoke; Start returning,
        /// normally or by throwing, is what moves the status to Off, which RestartPWS waits for.
        /// </summary>
        private void EndInvoke_PWS(IAsyncResult result)
        {
            try
            {
                AsyncResult ar = (AsyncResult)result;
                // The callback only receives IAsyncResult, so the delegate that ran Start is
                // recovered from it to call EndInvoke.
                Handler_LaunchPWS caller = (Handler_LaunchPWS)ar.AsyncDelegate;
                // EndInvoke rethrows any exception raised inside Start, which lands in the catch
                // below; both paths end with status Off.
                caller.EndInvoke(result);

                PWSStatus = PWSStatus.Off;
                TraceLog.WriteToTrace("SET_PWS_Status: " + PWSStatus.ToString());


            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-EndInvoke_PWS: " + ex.Message);
                PWSStatus = PWSStatus.Off;
            }
        }

        /// <summary>
        /// Stores the given status before stopping, so the caller decides what state is left
        /// behind. Passing Off sets the status but skips StopPWS; any other value stops the current
        /// host, if there is one.
        /// </summary>
        internal void TerminatePWS(PWSStatus pWSStatus)
        {
            try
            {
                //if this call from GUI then set PWSStatus as GUI
                //so it will not try to relaunch PWS
                PWSStatus = pWSStatus;
                if (PWSServer != null)
                {
                    if (PWSStatus != PWSStatus.Off)
                    {
                        PWSServer.StopPWS();

                        System.Threading.Thread.Sleep(10);
                    }

                }

            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-TerminatePWS: " + e.Message);
            }

        }

        /// <summary>
        /// Zing reply callback from the host; it is processed the same way as a ping handled on the
        /// window thread, through Delegate_GUIZingReplyRecieved.
        /// </summary>
        private void Delegate_PWSZingReplyRecieved(string paramRecieved)
        {
            Delegate_GUIZingReplyRecieved(paramRecieved);
        }

        private void Delegate_GUIZingReplyRecieved(string paramRecieved)
        {
            try
            {
                // Blocks this callback thread until the window reports ready; there is no timeout,
                // so it waits as long as IsGUIAvailable stays false.
                while (!this.IsGUIAvailable)
                    Thread.Sleep(10);

                if (this._MainForm.LoginStatus == LoginPanelStatus.Login)
                {
                    // Data-set and tree updates must run on the window's thread, so off-thread
                    // calls are queued with BeginInvoke and return without waiting for the result.
                    if (this._MainForm.InvokeRequired)
                    {
                        _MainForm.BeginInvoke(new Handler_PWSDiePingReceived(this.Delegate_GUIPingReceived), new object[] { paramRecieved });
                    }
                    else
                    {
                        this.Delegate_GUIPingReceived(paramRecieved);
                    }
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("Sylelor-Delegate_GUIZingReplyRecieved:" + e.Message);
            }
        }

        /// <summary>
        /// Launches a plain server host: sets Launching, builds the host from the form's IP info,
        /// subscribes the startup, failure and exception events and the three InformMe callbacks,
        /// then starts it on a thread-pool thread.
        /// </summary>
        internal void PWS_Thread()
        {

            try
            {
                PWSStatus = PWSStatus.Launching;

                PWSServer = new PWSServerHost(this._MainForm._IPInfo);
                PWSServer.PWSStartupComplete += new PWSServerHost.PWSStartupCompleteHandler(Delegate_PWSStartupCompleted);
                PWSServer.PWSStartupFail += new PWSServerHost.PWSStartupFailHandler(Delegate_PWSStartupFailed);
                PWSServer.PWSServerException += new PWSServerHost.PWSServerExceptionHandler(Delegate_PWSException);
                InformMe pingHandler = new InformMe(Delegate_PWSPingReceived);
                PWSServer.SetHCHandler(pingHandler);
                InformMe dieHandler = new InformMe(Delegate_PWSDiePingReceived);
                PWSServer.SetDieHandler(dieHandler);
                InformMe replyHandler = new InformMe(Delegate_PWSZingReplyRecieved);
                PWSServer.SetZingReplyHandler(replyHandler);

                // Start runs on a thread-pool thread and EndInvoke_PWS fires when it returns; the
                // state object passed here is not read by that callback.
                Handler_LaunchPWS launcher = new Handler_LaunchPWS(PWSServer.Start);
                launcher.BeginInvoke(new AsyncCallback(this.EndInvoke_PWS), true);

                TraceLog.WriteToTrace("GUI Launch PWS");
            }
            catch (Exception ex)
            {
                // Setting Off here also releases a RestartPWS call that is polling for Off.
                TraceLog.WriteToExceptionLog("PWSStatusHandler-LaunchPWS: " + ex.Message);
                PWSStatus = PWSStatus.Off;
                TraceLog.WriteToTrace("SET_PWS_Status: " + PWSStatus.ToString());
            }

        }

        /// <summary>
        /// Same launch sequence as PWS_Thread but in relay mode: the host gets the user's
        /// RCSAddress, startup completion goes to Delegate_RCSPWSStartupCompleted, and relay
        /// connection-state changes are also subscribed.
        /// </summary>
        internal void RCS_Thread()
        {

            try
            {
                PWSStatus = PWSStatus.Launching;

                PWSServer = new PWSServerHost(this._MainForm._IPInfo);
                // The relay address is set before Start is invoked and is read from user instance
                // info, which Delegate_GUIStartupFailed may just have replaced with a new relay.
                PWSServer.SetRCSProperties(this._MainForm._UserInstanceInfo.RCSAddress, true);
                PWSServer.PWSStartupComplete += new PWSServerHost.PWSStartupCompleteHandler(Delegate_RCSPWSStartupCompleted);
                PWSServer.PWSStartupFail += new PWSServerHost.PWSStartupFailHandler(Delegate_PWSStartupFailed);
                PWSServer.PWSServerException += new PWSServerHost.PWSServerExceptionHandler(Delegate_PWSException);
                PWSServer.RCSConnectionStatus += new PWSServerHost.RCSReconnectionHandler(Delegate_RCSConnectionStatus);
                InformMe pingHandler = new InformMe(Delegate_PWSPingReceived);
                PWSServer.SetHCHandler(pingHandler);
                InformMe dieHandler = new InformMe(Delegate_PWSDiePingReceived);
                PWSServer.SetDieHandler(dieHandler);
                InformMe replyHandler = new InformMe(Delegate_PWSZingReplyRecieved);
                PWSServer.SetZingReplyHandler(replyHandler);


                Handler_LaunchPWS launcher = new Handler_LaunchPWS(PWSServer.Start);
                // As in PWS_Thread, the state object is not read by EndInvoke_PWS.
                launcher.BeginInvoke(new AsyncCallback(this.EndInvoke_PWS), ThreadStateType.RCSPWS);

                Thread.Sleep(10);
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-LaunchRCSPWS: " + ex.Message);
                PWSStatus = PWSStatus.Off;
            }


        }

        /// <summary>
        /// Relay connection-state event raised on the host's thread; it is forwarded to the window
        /// thread the same way as the startup events.
        /// </summary>
        private void Delegate_RCSConnectionStatus(Sylelor.ContentSharing.Common.PWSStatus pWSState)
        {
            try
            {
                if (this._MainForm.InvokeRequired)
                {
                    this._MainForm.BeginInvoke(new Handler_RCSConnectionStatus(Delegate_UpdateRCSConnectionStatus), new object[] { pWSState });
                }
                else
                {
                    Delegate_UpdateRCSConnectionStatus(pWSState);
                }

            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-Delegate_RCSConnectionStatus: " + e.Message);
            }
        }
        /// <summary>
        /// Only Die and Started change the tray and status bar; every other state is ignored.
        /// </summary>
        private void Delegate_UpdateRCSConnectionStatus(Sylelor.ContentSharing.Common.PWSStatus pWSState)
        {
            if (pWSState == Sylelor.ContentSharing.Common.PWSStatus.Die)
            {
                this._MainForm.ChangeSystemTray(false);
                this._MainForm.ChangeStatusBar("Offline");
            }
            else if (pWSState == Sylelor.ContentSharing.Common.PWSStatus.Started)
            {
                this._MainForm.ChangeSystemTray(true);
                this._MainForm.ChangeStatusBar("Ready");
            }
        }

        /// <summary>
        /// Clears any pending restart kind on the host's thread, then leaves address handling and
        /// the switch to On to Delegate_GUIStartupCompleted on the window thread.
        /// </summary>
        private void Delegate_PWSStartupCompleted(String PWSIPAddress)
        {
            try
            {
                this.PWSReConnectStatus = PWSStatus.None;
                if (this._MainForm.InvokeRequired)
                {
                    this._MainForm.BeginInvoke(new Handler_PWSStartupCompleted(this.Delegate_GUIStartupCompleted), new object[] { PWSIPAddress });
                }
                else
                {
                    Delegate_GUIStartupCompleted(PWSIPAddress);
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-Delegate_PWSStartupCompleted: " + e.Message);
            }
        }

        /// <summary>
        /// Relay startup sets On right here on the host's thread, before the tray update is queued,
        /// and stores no address.
        /// </summary>
        private void Delegate_RCSPWSStartupCompleted(string PWSIPAddress)
        {
            try
            {
                this.PWSReConnectStatus = PWSStatus.None;
                this.PWSStatus = PWSStatus.On;
                TraceLog.WriteToTrace("SET_PWS_Status: " + this.PWSStatus.ToString());
                if (this._MainForm.InvokeRequired)
                {
                    this._MainForm.BeginInvoke(new Handler_PWSStartupCompleted(this.Delegate_RCSConnectionComplete), new object[] { PWSIPAddress });

                }
                else
                {
                    Delegate_RCSConnectionComplete(PWSIPAddress);
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-Delegate_RCSPWSStartupCompleted: " + e.Message);
            }
        }

        private void Delegate_RCSConnectionComplete(string IPAddress)
        {
            try
            {
                this._MainForm.ChangeSystemTray(true);
                this._MainForm.ChangeStatusBar("Ready");
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-Delegate_RCSConnectionComplete: " + e.Message);
            }
        }

        /// <summary>
        /// Stores the address the host reports as the user's private address and saves it to
        /// settings before marking On; a parse failure is logged and the status never reaches On.
        /// </summary>
        private void Delegate_GUIStartupCompleted(String PWSIPAddress)
        {
            try
            {
                TraceLog.WriteToTrace("MDI PWS Started: " + PWSIPAddress);

                string[] ipPort = PWSIPAddress.Split(':');
                int portValue = Convert.ToInt32(ipPort[1].Trim());
                if (portValue < 0)
                {
                    _MainForm._UserInstanceInfo.PrivateIPAddress = ipPort[0] + ":" + ((portValue) * (-1)).ToString();
                }
                else
                {
                    _MainForm._UserInstanceInfo.PrivateIPAddress = PWSIPAddress.Trim();
                }

                _MainForm._AppShell.SetPropertyValue(Library.SylelorUserPWSIPAddress, _MainForm._UserInstanceInfo.PrivateIPAddress);
                TraceLog.WriteToTrace("MDI PWS Started: " + PWSIPAddress);

                PWSStatus = PWSStatus.On;
                TraceLog.WriteToTrace("SET_PWS_Status: " + PWSStatus.ToString());
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-Delegate_GUIStartupCompleted: " + e.Message);
            }
        }

        /// <summary>
        /// Sends a zing reply to one contact device. Only the part before the first colon must
        /// parse as an IP address; anything else, including a value with no colon, makes the method
        /// return silently.
        /// </summary>
        private void GenerateReplyRequest(string m_sylelorContactName, string m_Ip_Port, string contactDeviceFriendlyName, string EmailAddress, string DeviceCode, bool isAHelloPing)
        {
            try
            {
                try
                {
                    IPAddress.Parse(m_Ip_Port.Substring(0, m_Ip_Port.IndexOf(":")));
                }
                catch
                {
                    return;
                }

                StringBuilder strBuilder = new StringBuilder();
                // Path format: "/" + ZINGREPLY + own user name & own device name & contact name &
                // contact device name & own device ID & own email, joined with '&'.
                strBuilder.Append(("/"));
                strBuilder.Append(PWSCommands.ZINGREPLY);
                strBuilder.Append(this._MainForm._UserInstanceInfo.UserName);
                strBuilder.Append("&");
                strBuilder.Append(this._MainForm._UserInstanceInfo.DeviceName);
                strBuilder.Append("&");
                strBuilder.Append(m_sylelorContactName);
                strBuilder.Append("&");
                strBuilder.Append(contactDeviceFriendlyName);
                strBuilder.Append("&");
                strBuilder.Append(_MainForm._ObjZaprSettings.DeviceID.ToString());
                strBuilder.Append("&");
                strBuilder.Append(this._MainForm._UserInstanceInfo.UserEmail);

                RequestGenerator objPingRequest = new RequestGenerator("http://" + m_Ip_Port.Trim() + "/", strBuilder.ToString(), Library.PINGTimeOut);
                TraceLog.WriteToTrace("Send SylelorPing: " + m_Ip_Port + " " + strBuilder.ToString());
                SylelorPing_Thread(objPingRequest);
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-SylelorReply: " + ex.Message);
            }
        }

        /// <summary>
        /// Answers an incoming health-check ping: fields 0 and 1 of the '&amp;'-separated parameter
        /// are matched against the user name and device name of every known contact device, and
        /// each match gets its own reply. At least four fields are needed; fewer throw before the
        /// loop, into the caller's catch.
        /// </summary>
        private void CreateSendReplyRequest(string paramRecieved)
        {
            string requestString = paramRecieved;
            string[] SylelorReply_Info = requestString.Split(new char[] { '&' });

            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append(("/"));
            strBuilder.Append(PWSCommands.ZINGREPLY);
            strBuilder.Append(SylelorReply_Info[0].ToString());
            strBuilder.Append("&");
            strBuilder.Append(SylelorReply_Info[3].ToString());
            strBuilder.Append("&");
            strBuilder.Append(SylelorReply_Info[2].ToString());
            strBuilder.Append("&");
            strBuilder.Append(SylelorReply_Info[1].ToString());

            // A match does not end the loop, so several rows with the same name pair each get a
            // reply.
            foreach (DsSylelor.ZgClientAndDeviceRow clientandDevice in this._MainForm.ZaprDataSet.DsSylelor1.ZgClientAndDevice.Rows)
            {
                try
                {
                    DsSylelor.ZgClientTableRow client = this._MainForm.ZaprDataSet.DsSylelor1.ZgClientTable.FindByUserEmail(clientandDevice.UserEmail);
                    DsSylelor.DeviceTableRow device = this._MainForm.ZaprDataSet.DsSylelor1.DeviceTable.FindByDeviceCode(clientandDevice.DeviceCode);

                    // A missing client or device row throws here; the per-row catch logs it and
                    // the loop moves on to the next row.
                    client.UserName.ToString();
                    device.DeviceName.ToString();
                    if ((client.UserName == SylelorReply_Info[0].ToString()) && (device.DeviceName.ToString() == SylelorReply_Info[1].ToString()))
                    {
                        string userName = client.UserName.ToString();
                        string deviceName = device.DeviceName.ToString();
                        string deviceCode = device.DeviceCode.ToString(); ;
                        // The reply goes to the stored ping address of the matched row, not to an
                        // address taken from the incoming parameter.
                        string pingIPAddress = clientandDevice.PingIpAddress.ToString();
                        string contactEmailAddress = client.UserEmail.ToString();
                        string clientID = client.ZgClientID.ToString();

                        this.GenerateReplyRequest(userName, pingIPAddress, deviceName, contactEmailAddress, deviceCode, false);
                    }
                }
                catch (Exception e)
                {
                    TraceLog.WriteToExceptionLog("SylelorLiteForm-SendPingToContact: " + e.Message);

                }
            }

        }

        /// <summary>
        /// Fire-and-forget send: SendSms runs on a thread-pool thread, and this method returns
        /// after a 10 ms pause without waiting for the result.
        /// </summary>
        private void SylelorPing_Thread(RequestGenerator pingRequest)
        {
            try
            {
                Handler_SylelorPing Pinger = new Handler_SylelorPing(pingRequest.SendSms);
                Pinger.BeginInvoke(new AsyncCallback(this.EndInvoke_SylelorPing), null);

                Thread.Sleep(10);
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("Sylelor Ping Thread:" + ex.Message);
            }
        }

        /// <summary>
        /// Completes the asynchronous send so an exception from SendSms surfaces here and is only
        /// logged; results from other delegate types are ignored.
        /// </summary>
        private void EndInvoke_SylelorPing(IAsyncResult result)
        {
            try
            {
                AsyncResult ar = (AsyncResult)result;
                if (ar.AsyncDelegate is Handler_SylelorPing)
                {
                    Handler_SylelorPing caller = (Handler_SylelorPing)ar.AsyncDelegate;
                    caller.EndInvoke(result);
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-EndInvoke:" + ex.Message);
            }
        }

        /// <summary>
        /// Startup failure from the host, with message and socket error code; forwarded to the
        /// window thread like the other events.
        /// </summary>
        private void Delegate_PWSStartupFailed(String errMessage, Int32 SocketErrorCode)
        {
            try
            {
                if (this._MainForm.InvokeRequired)
                {
                    this._MainForm.BeginInvoke(new Handler_PWSStartupFailed(this.Delegate_GUIStartupFailed), new object[] { errMessage, SocketErrorCode });
                }
                else
                {
                    Delegate_GUIStartupFailed(errMessage, SocketErrorCode);
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-Delegate_PWSStartupFailed: " + e.Message);

            }
        }

        /// <summary>
        /// In relay mode, asks ZWS for a replacement relay, updates the user's relay and public
        /// addresses, relaunches asynchronously in relay mode and reports the new device info.
        /// Outside relay mode with no restart pending, the user is logged out and the status set
        /// Off; with a restart already pending, nothing more happens after the stop.
        /// </summary>
        private void Delegate_GUIStartupFailed(string errMessage, Int32 socketErrorCode)
        {
            string suggestedService = String.Empty;

            try
            {
                // A failed relay is replaced below: marked before the server stops, so that
                // sign-in waits for the restart instead of taking Off as the end.
                if (this._MainForm._UserInstanceInfo.IsRCSMode)
                {
                    this.PWSReConnectStatus = PWSStatus.RCSRestart;
                }

                if (this.PWSServer != null)
                {
                    this.PWSServer.StopPWS();
                }

                try
                {
                    if (this._MainForm._UserInstanceInfo.IsRCSMode)
                    {
                        //..RCSAddress contains host:port
                        //...so need only the host part towards GetRCSIPFromZWS call
                        string rcsAddress = this._MainForm._UserInstanceInfo.RCSAddress.Substring(0,
                            this._MainForm._UserInstanceInfo.RCSAddress.IndexOf(":"));
                        // The lookup returns host:port, for example "relayhost:9000"; the public
                        // address keeps the host and its colon and appends the fixed relay public
                        // port. A reply with no colon leaves only the port, and an RCSAddress with
                        // no colon throws before the lookup and is logged by the inner catch.
                        suggestedService = this._MainForm.Obj_ZWSStatusHandler.GetRCSIPFromZWS(rcsAddress);
                        this._MainForm._UserInstanceInfo.RCSAddress = suggestedService;
                        this._MainForm._UserInstanceInfo.PublicIPAddress = suggestedService.Substring(0,
                            suggestedService.IndexOf(":") + 1) + Library.RCSPublicPort;

                        //..retry this with new RCS
                        new Handler_PWSRestart_Main(RestartPWS).BeginInvoke(PWSStatus.RCSRestart, null, null);

                        //..send update to ZWS
                        this._MainForm.Obj_ZWSStatusHandler.UpdateDeviceInfo(this._MainForm._UserInstanceInfo);

                        // Contact keep-alive is restarted only for a signed-in user; the relaunch
                        // itself runs either way.
                        if (this._MainForm.LoginStatus == LoginPanelStatus.Login)
                        {
                            this.Obj_InfoContacts.KeepContactLife(true);
                        }
                    }
                    else if (this.PWSReConnectStatus == PWSStatus.None)
                    {
                        // Outside relay mode, a failed startup with no pending restart ends the
                        // session.
                        this._MainForm.LoginStatus = LoginPanelStatus.Logout;
                        PWSStatus = PWSStatus.Off;
                    }
                }
                catch (Exception c)
                {
                    TraceLog.WriteToExceptionLog("PWSStatusHandler-Delegate_GUIStartupFailed-LogOutUserSession: " + c.Message);
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-Delegate_GUIStartupFailed: " + e.Message);
            }
        }

        /// <summary>
        /// Health-check ping from another device, raised on the host's thread. After waiting for
        /// the window it replies only when the user is signed in and the call is off the window
        /// thread, and the reply work runs on this thread rather than being marshalled.
        /// </summary>
        private void Delegate_PWSPingReceived(String paramReceived)
        {
            try
            {
                while (!IsGUIAvailable)
                    Thread.Sleep(10);

                if (this._MainForm.LoginStatus == LoginPanelStatus.Login)
                {
                    if (this._MainForm.InvokeRequired)
                    {
                        CreateSendReplyRequest(paramReceived);
                    }

                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-Delegate_PWSPingReceived: " + e.Message);
            }
        }

        /// <summary>
        /// Processes a zing reply on the window thread: checks the field count, builds a
        /// contact-device object, makes sure the client, client-and-device and device rows exist
        /// and are marked logged in, refreshes the contact's tree node if visible and writes the
        /// result to the local database.
        /// </summary>
        private void Delegate_GUIPingReceived(string sylelorResponse)
        {
            try
            {
                while (!IsGUIAvailable)
                    Thread.Sleep(10);

                if (this._MainForm.LoginStatus == LoginPanelStatus.Login)
                {
                    //..sylelorResponse = UserName + "&" + MachineName + "&" + SylelorContactID + "&" + SylelorContactUserID + "&" + ContactDevGUID + "&" + EmailAddress + "&" + PrivateIp:Port + "&" + PublicIp:Port;

                    string[] strSylelorRes = sylelorResponse.Split(new char[] { '&' });

                    string ContactDevGUID = null;
                    string EmailAddress = null;
                    // Six fields carry the email and device GUID at positions 5 and 4 and no
                    // addresses, and the tree is flagged for a refresh; nine fields are the full
                    // form above; any other count is dropped.
                    if (strSylelorRes.Length == 6)//for un changed response reply
                    {
                        EmailAddress = strSylelorRes[5];
                        ContactDevGUID = strSylelorRes[4];
                        _MainForm.pnlLogin.ZaprTreeView.UpdateNeeded = true;
                    }
                    else
                    {
                        if (strSylelorRes.Length != 9)
                        {
                            //..doesn't has a valid response
                            return;
                        }
                    }

                    Sylelor.ContentSharing.Common.Objects.ObjectContactDevice pwsResult = DataConverting.LoadPWSDataToObject(this._MainForm._UserInstanceInfo.UserName, strSylelorRes, true, false, false, PWSDelegateType.PingReceived);
                    if (ContactDevGUID != null)
                    {
                        pwsResult.ContactDevGUID = ContactDevGUID;
                    }
                    if (EmailAddress != null)
                    {
                        pwsResult.EmailAddress = EmailAddress;
                    }
                    // Both keys are needed for the lookups below; a six-field reply supplies them
                    // directly, while a nine-field reply must get them from LoadPWSDataToObject.
                    if (pwsResult.ContactDevGUID == null || pwsResult.EmailAddress == null)
                    {
                        return;
                    }
                    //..Fill data into Client Table
                    DsSylelor.ZgClientTableRow cltRow = this._MainForm.ZaprDataSet.DsSylelor1.ZgClientTable.FindByUserEmail(pwsResult.EmailAddress);
                    if (cltRow == null)
                    {
                        cltRow = this._MainForm.ZaprDataSet.AddContact(pwsResult);
                    }
                    cltRow.IsLogin = true;
                    //..Fill data into ClientAndDevice Table
                    DsSylelor.ZgClientAndDeviceRow cadRow = this._MainForm.ZaprDataSet.DsSylelor1.ZgClientAndDevice.FindByUserEmailDeviceCode(pwsResult.EmailAddress, pwsResult.ContactDevGUID);
                    if (cadRow == null)
                    {
                        cadRow = this._MainForm.ZaprDataSet.AddContactAndDevice(pwsResult);
                    }
                    // Refreshing LastUpdate keeps this device counted as recently seen by the
                    // two-minute check in the die-ping handler.
                    cadRow.LastUpdate = DateTime.Now;
                    if (strSylelorRes.Length == 9)
                    {
                        // Public and private addresses share the single reported port; the ping
                        // address is then chosen from the pair by DataConverting.GetPingIPAddress.
                        cadRow.PublicIpAddress = pwsResult.ContactPublicIP + ":" + pwsResult.ContactPort;
                        cadRow.PrivateIpAddress = pwsResult.ContactPrivateIP + ":" + pwsResult.ContactPort;
                        cadRow.PingIpAddress = DataConverting.GetPingIPAddress(cadRow.PublicIpAddress, cadRow.PrivateIpAddress);
                    }

                    DsSylelor.DeviceTableRow dvcRow = this._MainForm.ZaprDataSet.DsSylelor1.DeviceTable.FindByDeviceCode(pwsResult.ContactDevGUID);
                    if (dvcRow == null)
                    {
                        //..Fill data into Device Table
                        dvcRow = _MainForm.ZaprDataSet.AddDevice(pwsResult);
                    }
                    else
                    {
                        // An existing device row is overwritten from the reply instead of a second
                        // one being added.
                        DataConverting.LoadObjectToDataSet(pwsResult, dvcRow, false);
                    }
                    dvcRow.IsLogin = true;

                    //..Update Treeview
                    if (cltRow.Isvisible)
                    {
                        // Same call as in the die-ping handler except for the fourth argument,
                        // which is true here and false there.
                        this._MainForm.pnlLogin.ZaprTreeView.UpdateNodes(pwsResult.EmailAddress, pwsResult.SylelorContactUserID, NodeType.Contact, true, true, -1);
                        this._MainForm.pnlLogin.ZaprTreeView.Update();
                    }

                    //..Update Local DB
                    DataConverting.UpdateLocalDBAfterPingReceived(this._MainForm._UserInstanceInfo.UserName, pwsResult);
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-Delegate_GUIPingReceived: " + e.Message);
            }
        }

        /// <summary>
        /// Die ping from another device, raised on the host's thread; it is ignored unless the user
        /// is signed in, and otherwise queued to the window thread.
        /// </summary>
        private void Delegate_PWSDiePingReceived(string paramReceived)
        {
            try
            {
                if (this._MainForm.LoginStatus == LoginPanelStatus.Login)
                {
                    if (this._MainForm.InvokeRequired)
                    {
                        this._MainForm.BeginInvoke(new Handler_PWSDiePingReceived(this.Delegate_GUIDiePingReceived), new object[] { paramReceived });
                    }
                    else
                    {
                        this.Delegate_GUIDiePingReceived(paramReceived);
                    }
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-Delegate_PWSDiePingReceived: " + e.Message);
            }
        }

        /// <summary>
        /// Marks one contact device as gone and works out again whether the contact still counts as
        /// signed in from its other devices. The parameter needs at least six '&amp;'-separated
        /// fields, or the index throws and is logged.
        /// </summary>
        private void Delegate_GUIDiePingReceived(string paramReceived)
        {
            try
            {
                if (this._MainForm.LoginStatus == LoginPanelStatus.Login)
                {
                    //..paramReceived = UserName + "&" + MachineName + "&" + SylelorContactID + "&" + SylelorContactUserID + "&" + ContactDevGUID + "&" + EmailAddress
                    string[] strSylelorRes = paramReceived.Split(new char[] { '&' });
                    string EmailAddress = strSylelorRes[5];
                    string ContactDevGUID = strSylelorRes[4];
                    if (ContactDevGUID != null && EmailAddress != null)
                    {
                        Sylelor.ContentSharing.Common.Objects.ObjectContactDevice pwsResult = DataConverting.LoadPWSDataToObject(this._MainForm._UserInstanceInfo.UserName, strSylelorRes, false, false, false, PWSDelegateType.DiePingReceived);
                        pwsResult.ContactDevGUID = ContactDevGUID;
                        pwsResult.EmailAddress = EmailAddress;

                        DsSylelor.DeviceTableRow dvcRow = this._MainForm.ZaprDataSet.DsSylelor1.DeviceTable.FindByDeviceCode(pwsResult.ContactDevGUID);
                        DsSylelor.ZgClientTableRow cltRow = this._MainForm.ZaprDataSet.DsSylelor1.ZgClientTable.FindByUserEmail(pwsResult.EmailAddress);
                        DsSylelor.ZgClientAndDeviceRow cadRow = this._MainForm.ZaprDataSet.DsSylelor1.ZgClientAndDevice.FindByUserEmailDeviceCode(pwsResult.EmailAddress, pwsResult.ContactDevGUID);
                        // If any of the three rows is missing, the data set is left unchanged, but
                        // the local database below is still updated.
                        if (cltRow != null && dvcRow != null && cadRow != null)
                        {
                            // Backdating by a day takes this device out of the two-minute window
                            // below, so it cannot keep its own contact online.
                            cadRow.LastUpdate = DateTime.Now.AddDays(-1);
                            dvcRow.IsLogin = false;
                            // Single quotes are doubled so that the email is a valid string
                            // literal in the RowFilter expression.
                            string queryStr = "UserEmail = '" + pwsResult.EmailAddress.Replace("'", "''") + "'";
                            DataView devcView = this._MainForm.ZaprDataSet.GetContactAndDeviceDataView();
                            devcView.RowFilter = queryStr;
                            int _Counter = 0;
                            if (devcView.Count > 0)
                            {
                                foreach (DataRowView RowView in devcView)
                                {
                                    DateTime ti_me = (DateTime)RowView["LastUpdate"];
                                    // The contact stays logged in if any of its devices was
                                    // updated in the last two minutes. Example: another device
                                    // last pinged 30 seconds ago gives a time that, plus 2
                                    // minutes, is still at or after now, so the counter becomes 1
                                    // and IsLogin stays true.
                                    if (ti_me.AddMinutes(2) >= DateTime.Now)
                                    {
                                        _Counter++;
                                        break;
                                    }
                                }
                            }
                            devcView.Dispose();
                            if (_Counter == 0)
                            {
                                cltRow.IsLogin = false;
                            }
                            else
                            {
                                cltRow.IsLogin = true;
                            }

                            //..Update Treeview
                            if (cltRow.Isvisible)
                            {
                                this._MainForm.pnlLogin.ZaprTreeView.UpdateNodes(pwsResult.EmailAddress, pwsResult.SylelorContactUserID, NodeType.Contact, false, true, -1);
                                this._MainForm.pnlLogin.ZaprTreeView.Update();
                            }
                        }

                        //..Update Local DB
                        DataConverting.UpdateLocalDBAfterRecivedSylelorDie(this._MainForm._UserInstanceInfo.UserName, pwsResult);
                    }
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-Delegate_GUIDiePingReceived: " + e.Message);
            }
        }

        /// <summary>
        /// Host exception event: a fault in the Launched state relaunches as a plain server and one
        /// in the Running state relaunches in relay mode; any other state is only traced. Restarts
        /// run on a thread-pool thread, so this event returns at once.
        /// </summary>
        private void Delegate_PWSException(String exception, Sylelor.ContentSharing.Common.PWSStatus pWSStatus)
        {
            try
            {
                TraceLog.WriteToTrace("PWS Exception:" + pWSStatus);

                if (pWSStatus == Sylelor.ContentSharing.Common.PWSStatus.Launched)
                {
                    //re create PWS
                    new Handler_PWSRestart_Main(RestartPWS).BeginInvoke(PWSStatus.PWSRestart, null, null);
                }
                else if (pWSStatus == Sylelor.ContentSharing.Common.PWSStatus.Running)
                {
                    //re create RCS with out testing ZWS
                    new Handler_PWSRestart_Main(RestartPWS).BeginInvoke(PWSStatus.RCSRestart, null, null);
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-Delegate_PWSException: " + exception + " : " + e.Message);
            }
        }

        /// <summary>
        /// Retries a pending restart only once the previous host is fully Off, so the wait in
        /// RestartPWS ends at once. With nothing pending it stops the main form's progress bar, and
        /// a pending restart whose host is not yet Off is left alone.
        /// </summary>
        private void TryTurnRCSAgain(object sender)
        {
            try
            {
                if (this.PWSReConnectStatus != PWSStatus.None && this.PWSStatus == PWSStatus.Off)
                {
                    this.RestartPWS(this.PWSReConnectStatus);
                }
                else if (this.PWSReConnectStatus == PWSStatus.None)
                {
                    this._MainForm.ProcessBarStop();
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-TryTurnRCSAgain: " + e.Message);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so its wait for Off does not hold up the window.
        /// </summary>
        private void RestartPWS(PWSStatus pWSStatus)
        {
            try
            {
                if (this.PWSServer != null)
                {
                    this.PWSServer.StopPWS();
                }

                this._MainForm.ChangeSystemTray(false);
                this._MainForm.ChangeStatusBar("Offline");


                // Recorded before the wait; other handlers read it to tell a pending restart from
                // a final stop, and the next startup completion resets it to None.
                this.PWSReConnectStatus = pWSStatus;

                // Polls every 100 ms with no timeout until EndInvoke_PWS or a failed launch sets
                // Off; if the status never reaches Off, this thread keeps waiting.
                while (this.PWSStatus != PWSStatus.Off)
                {
                    Thread.Sleep(100);
                }

                // Only PWSRestart and RCSRestart relaunch; any other value leaves the host stopped
                // with that value recorded as the pending restart.
                if (pWSStatus == PWSStatus.PWSRestart)
                {
                    this.PWS_Thread();
                }
                else if (pWSStatus == PWSStatus.RCSRestart)
                {
                    this.RCS_Thread();
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("PWSStatusHandler-RestartPWS: " + e.Message);
            }
        }
    }
}
