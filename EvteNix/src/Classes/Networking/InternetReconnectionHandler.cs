/*
 * Runs a reconnection sequence for the main form on a worker thread. InternetReconnect_Thread
 * stops the form's timers, sets the reconnecting flag and starts InternetReconnectting through an
 * asynchronous delegate. The completion callback clears the flag again, even when the worker
 * threw. The worker shows the offline state, logs out and waits for the logout and die-ping to
 * finish when the internet is reachable, and closes PWS if it is not off. It then waits on the
 * flag before stopping the progress bar. While the flag is set, later calls start no second
 * worker.
 */
using System;
using System.Threading;
using System.Runtime.Remoting.Messaging;

using EvteNix.Global;
using EvteNix.Global.Enums;
using EvteNix.Global.Delegates;
using Sylelor.ContentSharing.Common;
using ZWSAPI = Sylelor.ContentSharing.ZWSAPI;


namespace EvteNix.Classes.Networking
{
    internal class InternetReconnectionHandler
    {
        private MDI _MainForm;
        private bool _IsReconnecting;


        internal InternetReconnectionHandler(MDI mainForm)
        {
            _MainForm = mainForm;
        }

        /// <summary>
        /// Only drops the form reference, so no method that reads _MainForm may run after this.
        /// </summary>
        internal void Dispose()
        {
            _MainForm = null;
        }

        internal bool IsReconnecting
        {
            get { return _IsReconnecting; }
            set { _IsReconnecting = value; }
        }

        /// <summary>
        /// Internet Reconnection
        /// </summary>
        internal void InternetReconnectting()
        {
            _MainForm.ChangeSystemTray(false);

            _MainForm.ProcessBarStart("Offline, Reconnecting ");

            if (Library.IsInternetConnected)
            {
                _MainForm.Obj_ZWSStatusHandler.LogoutZWS_Thread();
                _MainForm.Obj_PWSStatusHandler.Obj_InfoContacts.NotifyLogout();

                // Polls every 100 ms with no timeout and leaves only when both flags read true.
                while (!_MainForm.Obj_ZWSStatusHandler.IsSucessfullyLogged ||
                        !_MainForm.Obj_PWSStatusHandler.Obj_InfoContacts.IsSendDiePingFinished)
                {
                    Thread.Sleep(100);
                }
            }

            // Fully qualified because Sylelor.ContentSharing.Common, imported above, also declares
            // a PWSStatus.
            if (_MainForm.Obj_PWSStatusHandler.PWSStatus != EvteNix.Global.Enums.PWSStatus.Off)
            {
                _MainForm.Obj_PWSStatusHandler.TerminatePWS(EvteNix.Global.Enums.PWSStatus.Closing);
            }

            // Polls every 100 ms with no timeout until the flag reads false, so the progress bar
            // stays shown until then.
            while (_IsReconnecting)
            {
                Thread.Sleep(100);
            }

            _MainForm.ProcessBarStop();
        }



        /// <summary>
        /// Internet Reconnect with thread
        /// </summary>
        private void EndInvoke_InternetReconnect(IAsyncResult result)
        {
            try
            {
                // The IAsyncResult from a delegate's BeginInvoke is an AsyncResult, which exposes
                // the delegate that was invoked.
                AsyncResult externalDelegate = (AsyncResult)result;

                // The flag is cleared only when the delegate is a Handler_InternetReconnect, also
                // when EndInvoke rethrows an exception from the worker.
                if (externalDelegate.AsyncDelegate is Handler_InternetReconnect)
                {
                    try
                    {
                        ((Handler_InternetReconnect)externalDelegate.AsyncDelegate).EndInvoke(result);
                    }
                    finally
                    {
                        _IsReconnecting = false;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-EndInvoke_InternetReconnect: " + ex.Message);
            }

        }

        internal void InternetReconnect_Thread()
        {
            try
            {
                if (!_IsReconnecting)
                {
                    _MainForm.StopTimers();
                    // Set before the worker starts, so calls made while it runs skip the block
                    // above.
                    _IsReconnecting = true;
                    Handler_InternetReconnect reconnection = new Handler_InternetReconnect(InternetReconnectting);
                    // Runs InternetReconnectting on a thread-pool thread; the callback receives
                    // the result and no state object.
                    reconnection.BeginInvoke(new AsyncCallback(EndInvoke_InternetReconnect), null);
                    Thread.Sleep(10);
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("SylelorLiteForm-InternetReconnect_Thread: " + ex.Message);
            }
        }
    }
}
