/*
 * Signs the user out for the MDI main form on a background thread. AttempSignout chooses the path:
 * with the peer server On it runs the full sign-out, and with a reconnect in progress it only
 * resets the form's state. The full path marks the panel SigningOut, logs out of the web service
 * and notifies contacts, then waits for both to finish. It then shuts the server down and returns
 * the panel to NotSignedin.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Runtime;

using ZaprUserControls.Global.Enums;
using EvteNix.Global;

using Sylelor.ContentSharing;
using Sylelor.ContentSharing.Common;


namespace EvteNix.Classes
{
    public class SignOut : IDisposable
    {
        private Boolean disposed = false;

        private MDI _MainForm;

        internal SignOut(MDI mainForm)
        {
            _MainForm = mainForm;
        }

        ~SignOut()
        {
            Dispose(false);
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        internal virtual void Dispose(Boolean disposeManagedResources)
        {
            if (this.disposed == false)
            {
                if (disposeManagedResources)
                {
                    _MainForm = null;
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Logs out only when IP information is present and the internet is up; otherwise it
        /// returns at once and the callback goes straight to shutdown.
        /// </summary>
        private void DoSignOut()
        {
            try
            {
                if( (_MainForm._IPInfo !=null) && Library.IsInternetConnected == true)
                {
                    _MainForm.Obj_ZWSStatusHandler.LogoutZWS_Thread();
                    _MainForm.Obj_PWSStatusHandler.Obj_InfoContacts.NotifyLogout();

                    // Polls every 100 ms with no time limit until the logout ping to contacts has
                    // finished and IsSucessfullyLogged reads true.
                    while ((_MainForm.Obj_PWSStatusHandler.Obj_InfoContacts.IsSendDiePingFinished == false) || (_MainForm.Obj_ZWSStatusHandler.IsSucessfullyLogged == false))
                    {
                        Thread.Sleep(100);
                    }
                }

            }
            catch (Exception err)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-SignOut: " + err.Message);
            }
        }


        private void SignOut_Thread()
        {
            try
            {
                // Only a SignedIn panel proceeds; any other state returns without stopping the
                // timers.
                if (_MainForm.LoginStatus != LoginPanelStatus.SignedIn)
                {
                    return;
                }

                _MainForm.LoginStatus = LoginPanelStatus.SigningOut;

                _MainForm.StopTimers();

                Global.Delegates.Handler_SignOut SingOut = new Global.Delegates.Handler_SignOut(DoSignOut);
                SingOut.BeginInvoke(new AsyncCallback(this.EndInvoke_SignOut), null);
            }
            catch (Exception err)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-SignOut_Thread: " + err.Message);
            }
        }


        private void EndInvoke_SignOut(IAsyncResult result)
        {
            try
            {
                System.Runtime.Remoting.Messaging.AsyncResult asyncResult = (System.Runtime.Remoting.Messaging.AsyncResult)result;

                if (asyncResult.AsyncDelegate is Global.Delegates.Handler_SignOut)
                {
                    ((Global.Delegates.Handler_SignOut)asyncResult.AsyncDelegate).EndInvoke(result);

                    // The server is terminated with Closing unless its status is already None; the
                    // panel and reconnect resets follow in either case.
                    if (_MainForm.Obj_PWSStatusHandler.PWSStatus != Global.Enums.PWSStatus.None)
                    {
                        _MainForm.Obj_PWSStatusHandler.TerminatePWS(Global.Enums.PWSStatus.Closing);
                    }


                    _MainForm.LoginStatus = LoginPanelStatus.NotSignedin;
                    _MainForm.Obj_PWSStatusHandler.PWSReConnectStatus = Global.Enums.PWSStatus.None;
                }

            }
            catch (Exception err)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-EndInvoke_SignOut: " + err.Message);
            }
        }

        internal void AttempSignout()
        {
            if (_MainForm.Obj_PWSStatusHandler.PWSStatus == Global.Enums.PWSStatus.On)
            {
                this.SignOut_Thread();
            }
            else if (_MainForm.Obj_PWSStatusHandler.PWSReConnectStatus != Global.Enums.PWSStatus.None)
            {
                // With the server not On but a reconnect status set, no logout reaches the web
                // service or contacts and the form is only reset; with neither set, nothing
                // happens.
                _MainForm.StopTimers();
                _MainForm.LoginStatus = LoginPanelStatus.NotSignedin;
                _MainForm.Obj_PWSStatusHandler.PWSReConnectStatus = Global.Enums.PWSStatus.None;
            }
        }

        private delegate void Handler_SignIn();
    }
}
