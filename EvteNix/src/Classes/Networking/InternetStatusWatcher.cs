/*
 * Polls internet connectivity on a thread-pool timer and raises OnInternetStatusChanged when the
 * result differs from the shared Library.IsInternetConnected flag, which each check then
 * overwrites. Start schedules the first check, and Stop disposes the timer under the same lock the
 * check uses to reschedule it.
 */
using System;
using System.Net.Sockets;

using System.Windows.Forms;
using System.Threading;

using System.Net.NetworkInformation;

using Sylelor.ContentSharing.Common;

namespace EvteNix.Classes.Networking
{
    public class InternetStatusWatcher
    {
        Boolean _IsFirstTime = true;
        System.Threading.Timer _ThreadTimer;
        // Held while the timer is changed or stopped, so a check running during Stop finds it gone.
        readonly object _TimerLock = new object();

        public event Handler_InternetStatusChanged OnInternetStatusChanged; 

        void CheckNetworkConnection(object sender)
        {
            // Pushes the next tick about 46 days out so no second check starts while this one
            // runs; the lock keeps it from touching a timer Stop has already disposed.
            lock (_TimerLock) { if (_ThreadTimer != null) _ThreadTimer.Change(4000000000u, 4000000000u); }

            NetworkInformationCatcher networkInformationCatcher = new NetworkInformationCatcher();
            bool currentStatus = networkInformationCatcher.GetInternetConnectionStatus();

            // The first check only records the status, so no event is raised at start-up.
            if ((_IsFirstTime == false) && (Library.IsInternetConnected != currentStatus))
            {
                if (OnInternetStatusChanged != null)
                {
                    // Handlers run on the timer's thread-pool thread, not on a UI thread.
                    OnInternetStatusChanged.Invoke(currentStatus);
                }
            }

            Library.IsInternetConnected = currentStatus;

            // Later checks run every 20 seconds: after Start at t=0, the first fires near 2 s and
            // the next near 22 s.
            lock (_TimerLock) { if (_ThreadTimer != null) _ThreadTimer.Change(20000, 20000); }

            _IsFirstTime = false;
        }



        internal void InternetStatusChanged(Boolean isInternetConnected)
        {
            if (OnInternetStatusChanged != null)
            {
                OnInternetStatusChanged.Invoke(isInternetConnected);
            }
        }


        public void Start()
        {
            System.Threading.TimerCallback timerDelegate = new System.Threading.TimerCallback(CheckNetworkConnection);

            _ThreadTimer = new System.Threading.Timer(timerDelegate, null, 2000, 2000);
        }


        public void Stop()
        {
            lock (_TimerLock)
            {
                if (_ThreadTimer != null)
                {
                    _ThreadTimer.Dispose();
                    _ThreadTimer = null;
                }
            }
        }

        
        public delegate void Handler_InternetStatusChanged(Boolean isInternetConnected);
    }


}
