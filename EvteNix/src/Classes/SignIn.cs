/*
 * Runs the sign-in sequence for the MDI main form on a background thread. SignIn_Thread checks
 * that no sign-in is pending and that the panel is NotSignedin, marks it Signingin, stops the
 * form's timers and starts DoSignIn through an asynchronous delegate. EndInvoke_SignIn clears the
 * busy flag and saves the settings. DoSignIn starts the peer server when needed, then logs in to
 * the web service and, in RCS mode, restarts the server through a relay before finalising. Where a
 * login helper fails, it returns the panel to NotSignedin and shows a numbered message.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Runtime;

using ZaprUserControls.Global.Enums;
using EvteNix.Global;

using Sylelor.ContentSharing;
using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.Shell;
using Sylelor.ContentSharing.ZWSAPI.SylelorWS;

namespace EvteNix.Classes
{
    public class SignIn : IDisposable
    {
        /// <summary>
        /// Set by the first Dispose call so a second call does nothing.
        /// </summary>
        private Boolean disposed = false;

        private MDI _MainForm;
        /// <summary>
        /// Busy flag set just before the asynchronous start and cleared in EndInvoke_SignIn; while
        /// it is set, another SignIn_Thread call returns at once.
        /// </summary>
        private Boolean _IsDoingLogin = false;


        internal SignIn(MDI mainForm)
        {
            _MainForm = mainForm;
        }


        /// <summary>
        /// The finalizer path only marks the object disposed; the form reference is managed and
        /// needs no release here.
        /// </summary>
        ~SignIn()
        {
            Dispose(false);
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// After Dispose(true) the form reference is null, so later sign-in calls throw inside
        /// their try blocks and are only logged.
        /// </summary>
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




        internal void SignIn_Thread()
        {
            try
            {
                if (this._IsDoingLogin == true)
                {
                    return;
                }

                // Only a panel in NotSignedin can start a sign-in; any other state returns
                // quietly.
                if (_MainForm.LoginStatus != LoginPanelStatus.NotSignedin)
                {
                    return;
                }


                this._MainForm.LoginStatus = LoginPanelStatus.Signingin;

                this._MainForm.StopTimers();


                _IsDoingLogin = true;

                Handler_SignIn SignIn = new Handler_SignIn(this.DoSignIn);
                // BeginInvoke runs DoSignIn on a thread-pool thread and calls EndInvoke_SignIn
                // when it returns; delegate BeginInvoke is supported only on .NET Framework.
                SignIn.BeginInvoke(new AsyncCallback(this.EndInvoke_SignIn), null);
            }
            catch (Exception err)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-Thread_SignIn: " + err.Message);
            }
        }


        private void EndInvoke_SignIn(IAsyncResult result)
        {
            try
            {
                // EndInvoke has to be called on the same delegate that began the call, and the
                // remoting AsyncResult exposes that delegate.
                System.Runtime.Remoting.Messaging.AsyncResult asyncResult = (System.Runtime.Remoting.Messaging.AsyncResult)result;

                if (asyncResult.AsyncDelegate is Handler_SignIn)
                {
                    ((Handler_SignIn)asyncResult.AsyncDelegate).EndInvoke(result);
                }

                // The busy flag is cleared and the settings are serialized whatever the login
                // outcome, under a lock on the settings object itself.
                _IsDoingLogin = false;
                lock (_MainForm._ObjZaprSettings)
                {
                    _MainForm._ObjZaprSettings.Serialize();
                }
            }
            catch (Exception err)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-EndInvoke_SignIn: " + err.Message);
            }
        }

  

        /// <summary>
        /// Starts the peer server first when its status is None or Off, and logs in directly when
        /// it is On. For any other status message 10 is shown and the panel returns to NotSignedin.
        /// </summary>
        private void DoSignIn()
        {
            try
            {
                if (_MainForm.Obj_PWSStatusHandler.PWSStatus == EvteNix.Global.Enums.PWSStatus.None || _MainForm.Obj_PWSStatusHandler.PWSStatus == EvteNix.Global.Enums.PWSStatus.Off)
                {
                    LoginBeforePWSLaunch();
                }
                else if (_MainForm.Obj_PWSStatusHandler.PWSStatus == EvteNix.Global.Enums.PWSStatus.On)
                {
                    LoginAfterPWSLaunch();
                }
                else
                {
                    _MainForm._MessageController.CallMessage(10, null);
                    _MainForm.LoginStatus = LoginPanelStatus.NotSignedin;
                }
            }
            catch (Exception err)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-SignIn: " + err.Message);
            }
        }


        private void LoginBeforePWSLaunch()
        {
            try
            {
                // When the network device fails to load, message 14 is shown and the server is
                // never started.
                if (_MainForm.LoadNetWorkDevice() == true)
                {
                    _MainForm.Obj_PWSStatusHandler.PWS_Thread();

                    // Polls every 10 ms until the server leaves Launching. Login continues only if
                    // the server ended On; otherwise message 10 is shown.
                    while (_MainForm.Obj_PWSStatusHandler.PWSStatus == EvteNix.Global.Enums.PWSStatus.Launching)
                    {
                        Thread.Sleep(10);
                    }

                    if (_MainForm.Obj_PWSStatusHandler.PWSStatus == EvteNix.Global.Enums.PWSStatus.On)
                    {
                        LoginAfterPWSLaunch();
                    }
                    else
                    {
                        _MainForm._MessageController.CallMessage(10, null);
                        _MainForm.LoginStatus = LoginPanelStatus.NotSignedin;
                    }
                }
                else
                {
                    _MainForm._MessageController.CallMessage(14, null);

                    _MainForm.LoginStatus = LoginPanelStatus.NotSignedin;
                }
            }
            catch (Exception err)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-LoginBeforePWSLaunch: " + err.Message);

                if (_MainForm != null)
                {
                    _MainForm._MessageController.CallMessage(14, null);

                    _MainForm.LoginStatus = LoginPanelStatus.NotSignedin;
                }
            }
        }


        private void LoginAfterPWSLaunch()
        {
            try
            {
                //User Name Empty ...
                if (_MainForm.pnlLogin.UserName.Length == 0)
                {
                    _MainForm._MessageController.CallMessage(2, null);
                    _MainForm.LoginStatus = LoginPanelStatus.NotSignedin;
                    return;

                }

                //Password Length is Zero ...
                if (_MainForm.pnlLogin.Password.Length == 0)
                {
                    _MainForm._MessageController.CallMessage(3, null);
                    _MainForm.LoginStatus = LoginPanelStatus.NotSignedin;
                    return;
                }

                // LoginZWS fills Error and ErrorMessage by reference; on failure they go straight
                // to the message controller, so the message shown comes from the web-service
                // login.
                Int32 Error = -1;
                String[] ErrorMessage = null;
                if (_MainForm.Obj_ZWSStatusHandler.LoginZWS(ref Error,ref ErrorMessage))
                {
                    if (_MainForm._UserInstanceInfo.IsRCSMode == true)
                    {
                        // In RCS mode the running server is shut down with RCSRedirecting, and the
                        // loop waits until the status leaves both Closing and RCSRedirecting
                        // before the relay thread starts.
                        _MainForm.Obj_PWSStatusHandler.TerminatePWS(Global.Enums.PWSStatus.RCSRedirecting);
                        while ((_MainForm.Obj_PWSStatusHandler.PWSStatus == EvteNix.Global.Enums.PWSStatus.Closing) || (_MainForm.Obj_PWSStatusHandler.PWSStatus == Global.Enums.PWSStatus.RCSRedirecting))
                        {
                            Thread.Sleep(10);
                        }

                        _MainForm.Obj_PWSStatusHandler.RCS_Thread();

                        // Waits while the status is Launching or still None, or while a failed relay
                        // is being replaced. LoginFinalising runs only if the status ends On;
                        // otherwise message 10 is shown.
                        while ((_MainForm.Obj_PWSStatusHandler.PWSStatus == EvteNix.Global.Enums.PWSStatus.Launching) || (_MainForm.Obj_PWSStatusHandler.PWSStatus == EvteNix.Global.Enums.PWSStatus.None) || (_MainForm.Obj_PWSStatusHandler.PWSReConnectStatus == EvteNix.Global.Enums.PWSStatus.RCSRestart))
                        {
                            Thread.Sleep(10);
                        }

                        if (_MainForm.Obj_PWSStatusHandler.PWSStatus == EvteNix.Global.Enums.PWSStatus.On)
                        {
                            _MainForm.LoginFinalising();
                        }
                        else
                        {
                            _MainForm._MessageController.CallMessage(10, null);
                            _MainForm.LoginStatus = LoginPanelStatus.NotSignedin;
                        }
                    }
                    else
                    {
                        // Outside RCS mode the server keeps running and is only given the RCS
                        // address, with false as the second argument, before finalising.
                        _MainForm.Obj_PWSStatusHandler.PWSServer.SetRCSProperties(_MainForm._UserInstanceInfo.RCSAddress, false);
                        _MainForm.LoginFinalising();
                    }

                    // Runs after either branch once the web-service login has succeeded, including
                    // when the RCS wait ended with message 10.
                    String[] RCS = _MainForm.Obj_ZWSStatusHandler.GetRCSsFromZWS();

                    _MainForm.Obj_PWSStatusHandler.PWSServer.SetRCSList(RCS);

                }
                else
                {
                    _MainForm.LoginStatus = LoginPanelStatus.NotSignedin;
                    _MainForm._MessageController.CallMessage(Error,ErrorMessage);
                }
            }
            catch (Exception err)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-LoginExecute: " + err.Message);

                if (_MainForm != null)
                {
                    _MainForm._MessageController.CallMessage(10, null);
                    _MainForm.LoginStatus = LoginPanelStatus.NotSignedin;
                }
            }
        }


        /// <summary>
        /// Parameterless delegate matching DoSignIn, used only to run it asynchronously.
        /// </summary>
        private delegate void Handler_SignIn();
    }
}
