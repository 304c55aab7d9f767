/*
 * Sends keep-alive pings and logout notices over HTTP to the contact devices listed in the main
 * form's dataset. KeepContactLife walks the client-and-device rows, looks up each user and device
 * name, and passes them to SylelorPingContact. That method checks the address, skips the local
 * machine, builds an ampersand-separated request and starts it asynchronously through a delegate's
 * BeginInvoke. NotifyLogout resets the DIE counter to zero, then sends a DIE request to each
 * recently seen contact and, in RCS mode, to the RCS host; IsSendDiePingFinished reads that
 * counter. Failures go to the exception log and are not thrown to the caller.
 */
using System;
using System.Text;
using System.Threading;
using System.Runtime.Remoting.Messaging;

using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.PWSLibrary;

using EvteNix.XMLSchema;
using EvteNix.Global.Delegates;


namespace EvteNix.Classes.PWS
{
    /// <summary>
    /// Class exposing keep alive message send mechanism 
    /// to contacts after you are logged in.
    /// </summary>
    internal class InfoContacts : IDisposable
    {
        #region Fields

        /// <summary>
        /// Supplies the dataset, the user instance info and the settings that every request is
        /// built from. Dispose(true) sets it to null, so a later send fails with an exception that
        /// is caught and logged.
        /// </summary>
        private MDI _MainForm = null;
        private int _TimesOfPingContact = 0;


        /// <summary>
        /// Set on the first Dispose call so that later calls, including the one from the finalizer,
        /// do nothing.
        /// </summary>
        private bool disposed = false; // To detect redundant calls

        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// Only stores the form; nothing is sent until KeepContactLife or NotifyLogout is called.
        /// </summary>
        internal InfoContacts(MDI mainForm)
        {
            _MainForm = mainForm;
        }

        /// <summary>
        /// Passes false, so only the unmanaged branch would run; there is none, so this just marks
        /// the object disposed.
        /// </summary>
        ~InfoContacts()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposeManagedResources) above.
            Dispose(true);
            // Take yourself off the Finalization queue to prevent finalization code 
            // for this object from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The true path clears the form reference. Both paths end with disposed set, and that flag
        /// makes any repeat call a no-op.
        /// </summary>
        internal virtual void Dispose(bool disposeManagedResources)
        {
            if (!this.disposed)
            {
                // If disposeManagedResources is true, it means that Dispose(bool) 
                // was called directly and not via the finalizer.
                // Thus, both managed and unmanaged resources can be disposed.
                if (disposeManagedResources)
                {
                    // Dispose all managed resources.
                    _MainForm = null;
                }
                // If disposeManagedResources is false, it means that Dispose(bool)
                // was called by the finalizer. 
                // Thus, only unmanaged resources can be disposed.
                disposed = true;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Wraps pingRequest.SendSms in a Handler_SylelorPing delegate and starts it with
        /// BeginInvoke, so the send runs on a thread-pool thread and the caller returns at once.
        /// </summary>
        private void SylelorPing_Thread(RequestGenerator pingRequest)
        {
            try
            {

                Handler_SylelorPing msgNotification = new Handler_SylelorPing(pingRequest.SendSms);
                // No state object is passed, because the callback gets the delegate back from the
                // AsyncResult.
                msgNotification.BeginInvoke(new AsyncCallback(EndInvoke_SylelorPing), null);

                // Blocks the caller for 10 ms after each dispatch, so pinging N contacts in a loop
                // takes at least N × 10 ms.
                Thread.Sleep(10);

            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-SylelorPing_Thread: " + e.Message);
            }
        }
        /// <summary>
        /// EndInvoke completes the asynchronous delegate call and rethrows any exception SendSms
        /// raised, and that exception is logged here.
        /// </summary>
        private void EndInvoke_SylelorPing(IAsyncResult result)
        {
            try
            {
                // The cast holds because delegate BeginInvoke returns an AsyncResult, which
                // exposes the original delegate.
                AsyncResult asyncObj = (AsyncResult)result;
                if (asyncObj.AsyncDelegate is Handler_SylelorPing)
                {
                    ((Handler_SylelorPing)asyncObj.AsyncDelegate).EndInvoke(result);
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-EndInvoke_SylelorPing: " + e.Message);
            }
        }

        /// <summary>
        /// Same dispatch as the ping path, except that every DIE send is counted so that
        /// IsSendDiePingFinished can tell when all of them have completed.
        /// </summary>
        private void SylelorDie_Thread(RequestGenerator dieRequest)
        {
            try
            {

                Handler_SylelorDie msgNotification = new Handler_SylelorDie(dieRequest.SendSms);
                // Incremented before BeginInvoke so that the callback's decrement can never run
                // first and make the count read zero while a send is still pending.
                Interlocked.Increment(ref _SylelorDieThreadCount);
                msgNotification.BeginInvoke(new AsyncCallback(EndInvoke_SylelorDie), null);
                
                Thread.Sleep(10);

            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-SylelorDie_Thread: " + e.Message);
            }
        }
        /// <summary>
        /// Completion callback for DIE sends; it lowers the outstanding count and logs any send
        /// failure.
        /// </summary>
        private void EndInvoke_SylelorDie(IAsyncResult result)
        {
            try
            {
                AsyncResult asyncObj = (AsyncResult)result;
                if (asyncObj.AsyncDelegate is Handler_SylelorDie)
                {
                    // The count is lowered even when EndInvoke rethrows a failed send.
                    try
                    {
                        ((Handler_SylelorDie)asyncObj.AsyncDelegate).EndInvoke(result);
                    }
                    finally
                    {
                        Interlocked.Decrement(ref _SylelorDieThreadCount);
                    }
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-EndInvoke_SylelorDie: " + e.Message);
            }
        }

        /// <summary>
        /// Starts at -1 so IsSendDiePingFinished stays false until NotifyLogout resets it to 0.
        /// Each DIE send raises it by one before dispatch, and the completion callback lowers it
        /// once EndInvoke has returned or thrown.
        /// </summary>
        private int _SylelorDieThreadCount = -1;

        /// <summary>
        /// True only when the counter is exactly 0. It is false at -1, before NotifyLogout has run,
        /// and while any counted DIE send is still pending.
        /// </summary>
        internal bool IsSendDiePingFinished
        {
            get
            {
                if (this._SylelorDieThreadCount == 0)
                {
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Keep contact's device life with message send
        /// </summary>
        internal void KeepContactLife(bool IsHelloPing)
        {
            // The outer try only covers reaching the dataset through _MainForm; each contact has
            // its own try below.
            try
            {

                DsSylelor.ZgClientTableRow zgClientInfo = null;
                DsSylelor.DeviceTableRow deviceInfo = null;

                foreach (EvteNix.XMLSchema.DsSylelor.ZgClientAndDeviceRow dr in _MainForm.ZaprDataSet.DsSylelor1.ZgClientAndDevice.Rows)
                {
                    // A per-row try means a failed lookup or send skips just that contact and the
                    // loop continues.
                    try
                    {
                        // If the email or device code is missing, the typed-table Find returns
                        // null and the dereference below throws, which skips this row.
                        zgClientInfo = _MainForm.ZaprDataSet.DsSylelor1.ZgClientTable.FindByUserEmail(dr.UserEmail);
                        deviceInfo = _MainForm.ZaprDataSet.DsSylelor1.DeviceTable.FindByDeviceCode(dr.DeviceCode);
                        SylelorPingContact(zgClientInfo.UserName, dr.PingIpAddress, deviceInfo.DeviceName, IsHelloPing);
                    }
                    catch (Exception ex)
                    {
                        TraceLog.WriteToExceptionLog("SylelorLiteForm-SendPingToContact: " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-SendPingToContact: " + ex.Message);
            }
        }

        /// <summary>
        /// Send "ping" msg to a contact using the specific IP address of the device
        /// </summary>
        /// <param name="m_sylelorContactName"></param>
        /// <param name="m_Ip_Port"></param>
        /// <param name="contactDeviceFriendlyName"></param>
        /// <param name="isAHelloPing"></param>
        internal void SylelorPingContact(string m_sylelorContactName, string m_Ip_Port, string contactDeviceFriendlyName, bool isAHelloPing)
        {
            try
            {
                //  verify the contact's address
                try
                {
                    System.Net.IPAddress a = System.Net.IPAddress.Parse(m_Ip_Port.Substring(0, m_Ip_Port.IndexOf(":")));
                }
                catch
                {
                    return;
                }

                //contact's address is local system's address so just return from here
                if (IsCheckIPLocalIP(m_Ip_Port))
                {
                    return;
                }

                StringBuilder sbReq = new StringBuilder();
                // A hello ping uses the HC command and a regular ping uses ZINGEEPING; both start
                // the request path with "/".
                if (isAHelloPing)
                {
                    sbReq.Append("/");
                    sbReq.Append(PWSCommands.HC);
                }
                else
                {
                    sbReq.Append("/");
                    sbReq.Append(PWSCommands.ZINGEEPING);
                }
                // The shared fields are own user name, own device, contact name and contact
                // device. Hello then appends own reachable address, public address, record ID,
                // device ID and email. Example: hello → "/HC" + "U&D&C&CD&addr&pub&rec&dev&mail".
                sbReq.Append(_MainForm._UserInstanceInfo.UserName);
                sbReq.Append("&");
                sbReq.Append(_MainForm._UserInstanceInfo.DeviceName);
                sbReq.Append("&");
                sbReq.Append(m_sylelorContactName);
                sbReq.Append("&");
                sbReq.Append(contactDeviceFriendlyName);
                if (isAHelloPing)
                {
                    sbReq.Append("&");
                    // In RCS mode the contact is told the public address; otherwise it is told the
                    // private address.
                    if (_MainForm._UserInstanceInfo.IsRCSMode)
                    {
                        sbReq.Append(_MainForm._UserInstanceInfo.PublicIPAddress);
                    }
                    else
                    {
                        sbReq.Append(_MainForm._UserInstanceInfo.PrivateIPAddress);
                    }
                    sbReq.Append("&");
                    sbReq.Append(_MainForm._UserInstanceInfo.PublicIPAddress);
                    sbReq.Append("&");
                    sbReq.Append(_MainForm._UserInstanceInfo.ZWSUserRecordID.ToString());
                    sbReq.Append("&");
                    sbReq.Append(_MainForm._ObjZaprSettings.DeviceID.ToString());
                    sbReq.Append("&");
                    sbReq.Append(_MainForm._UserInstanceInfo.UserEmail);
                }
                else
                {
                    // A regular ping carries only the device ID and email after the four shared
                    // fields.
                    sbReq.Append("&");
                    sbReq.Append(_MainForm._ObjZaprSettings.DeviceID.ToString());
                    sbReq.Append("&");
                    sbReq.Append(_MainForm._UserInstanceInfo.UserEmail);
                }

                // Send the message through PWS...
                RequestGenerator reqGenerator = new RequestGenerator("http://" + m_Ip_Port.Trim() + "/", sbReq.ToString(), Library.PINGTimeOut);
                // The full request text is written to the trace log before dispatch.
                TraceLog.WriteToTrace("Send SylelorPing: " + m_Ip_Port + " " + sbReq.ToString());
                // Returns right after dispatch; the send's result appears only in the exception
                // log, through the callback.
                SylelorPing_Thread(reqGenerator);

            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-SylelorPing: " + ex.Message);
            }
        }

        /// <summary>
        /// Reports true only outside RCS mode, when the ping address equals the user's public or
        /// private address string. In RCS mode it always returns false, so every contact is
        /// addressed.
        /// </summary>
        private bool IsCheckIPLocalIP(string pingIPAddress)
        {
            if (!_MainForm._UserInstanceInfo.IsRCSMode)
            {
                if (pingIPAddress == _MainForm._UserInstanceInfo.PublicIPAddress ||
                    pingIPAddress == _MainForm._UserInstanceInfo.PrivateIPAddress)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Notify all contacts we are going down
        /// </summary>
        internal void NotifyLogout()
        {
            try
            {
                // Resetting to 0 lets IsSendDiePingFinished report completion once every DIE
                // counted from here has finished; until then the counter stays at -1.
                _SylelorDieThreadCount = 0;
                DsSylelor.ZgClientTableRow zgClientInfo = null;
                DsSylelor.DeviceTableRow deviceInfo = null;

                foreach (EvteNix.XMLSchema.DsSylelor.ZgClientAndDeviceRow dr in _MainForm.ZaprDataSet.DsSylelor1.ZgClientAndDevice.Rows)
                {
                    try
                    {
                        // Used only as validation: a malformed address throws, and the catch below
                        // skips that contact.
                        System.Net.IPAddress a = System.Net.IPAddress.Parse(dr.PingIpAddress.Substring(0, dr.PingIpAddress.IndexOf(":")));
                        // Only contacts updated within the last two minutes get a DIE. Example:
                        // LastUpdate 10:00:00 is sent at 10:01:30 (10:02:00 >= 10:01:30) but
                        // skipped at 10:02:01.
                        if (dr.LastUpdate.AddMinutes(2) >= DateTime.Now)
                        {
                            zgClientInfo = _MainForm.ZaprDataSet.DsSylelor1.ZgClientTable.FindByUserEmail(dr.UserEmail);
                            deviceInfo = _MainForm.ZaprDataSet.DsSylelor1.DeviceTable.FindByDeviceCode(dr.DeviceCode);

                            StringBuilder sbReq = new StringBuilder();
                            // The command is followed directly by user, device, contact name,
                            // contact device, device ID and email, joined with "&".
                            sbReq.Append(PWSCommands.ZINGEEDIE);
                            sbReq.Append(_MainForm._UserInstanceInfo.UserName);
                            sbReq.Append("&");
                            sbReq.Append(_MainForm._UserInstanceInfo.DeviceName);
                            sbReq.Append("&");
                            sbReq.Append(zgClientInfo.UserName);
                            sbReq.Append("&");
                            sbReq.Append(deviceInfo.DeviceName);
                            sbReq.Append("&");
                            sbReq.Append(_MainForm._ObjZaprSettings.DeviceID.ToString());
                            sbReq.Append("&");
                            sbReq.Append(_MainForm._UserInstanceInfo.UserEmail);

                            // The message is built before this check, but local contacts get no
                            // DIE and leave the counter unchanged.
                            if (!IsCheckIPLocalIP(dr.PingIpAddress))
                            {
                                // DIE requests use g_timeOut, not the PINGTimeOut used for pings.
                                RequestGenerator reqGenerator = new RequestGenerator("http://" + dr.PingIpAddress + "/", sbReq.ToString(), Library.g_timeOut);
                                SylelorDie_Thread(reqGenerator);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceLog.WriteToExceptionLog("SylelorLiteForm-NotifyLogout: " + ex.Message);
                    }
                }

                {
                    // The RCS host gets its own DIE only in RCS mode with a non-empty RCSAddress.
                    if (_MainForm._UserInstanceInfo.IsRCSMode && _MainForm._UserInstanceInfo.RCSAddress.Length > 0)
                    {
                        string rcsDieAddr = null;                        
                        {
                            // Keeps the host before the first colon and replaces the port with
                            // RCSSmsPort. Example: "h:9000" becomes "h:" + RCSSmsPort. With no
                            // colon, Substring(0, -1) throws, the outer catch logs it, and no RCS
                            // DIE is sent.
                            int separatorIndex = _MainForm._UserInstanceInfo.RCSAddress.IndexOf(":", 0);
                            rcsDieAddr = _MainForm._UserInstanceInfo.RCSAddress.Substring(0, separatorIndex);
                            rcsDieAddr += ":" + PWSCommands.RCSSmsPort;

                            System.Console.WriteLine("Side Address:{0}", rcsDieAddr);
                                               
                            StringBuilder sbReq = new StringBuilder();
                            // Names the user's own name and device twice, in both the sender and
                            // the target slots.
                            sbReq.Append(PWSCommands.ZC2RCSDIE);
                            sbReq.Append(_MainForm._UserInstanceInfo.UserName);
                            sbReq.Append("&");
                            sbReq.Append(_MainForm._UserInstanceInfo.DeviceName);
                            sbReq.Append("&");
                            sbReq.Append(_MainForm._UserInstanceInfo.UserName);
                            sbReq.Append("&");
                            sbReq.Append(_MainForm._UserInstanceInfo.DeviceName);

                            RequestGenerator reqGenerator = new RequestGenerator("http://" + rcsDieAddr + "/", sbReq.ToString(), Library.g_timeOut);
                            // The server host state is set to RCSerror before the RCS DIE is
                            // dispatched.
                            PWSServerHost.PWSState = PWSStatus.RCSerror;
                            // This send is counted like the contact DIEs, so IsSendDiePingFinished
                            // also waits for the RCS request.
                            SylelorDie_Thread(reqGenerator);
                        }
                    }                    
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-NotifyLogout: " + ex.Message);
            }
        }

        #endregion
    }
}
