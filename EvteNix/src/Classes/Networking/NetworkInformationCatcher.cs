/*
 * Decides whether the machine can reach one fixed host by pinging it, and describes the network
 * adapters that are up. GetInternetConnectionStatus starts an asynchronous ping through
 * CheckHostReachable and then polls _IsPingFinished. That flag is set again by
 * m_Ping_PingCompleted, or by the catch in CheckHostReachable, and the method returns the
 * _IsInternetConnected value they leave. GetIPAddress and the previous-info constructor run that
 * check first and scan only after it succeeds. Both keep an adapter only when it has a MAC, an
 * IPv4 gateway, an IPv4 address and a mask.
 */
using System;
using System.Runtime.InteropServices;
using Sylelor.ContentSharing.Common.Objects;
using System.Net.NetworkInformation;
using System.Collections;
using Sylelor.ContentSharing.Common;
using System.Net.Sockets;
using System.Threading;

namespace EvteNix.Classes.Networking
{
    /// <summary>
    /// Instances carry the outcome of one check through IsInternetConnected and
    /// IsNetworkInterfaceChanged, while the static members wrap WinINet calls and hold the shared
    /// Ping.
    /// </summary>
    public class NetworkInformationCatcher
    {
        /// <summary>
        /// WinINet reports through this call whether the system has a connection; the out parameter
        /// receives connection flags and the second argument is reserved, so callers pass 0.
        /// </summary>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

        //Defined in WinInet.h
        [DllImport("wininet.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern CallBackDelegate InternetSetStatusCallback(int hInternet, CallBackDelegate del);

        /// <summary>
        /// Matches the WinINet status callback: an internet handle, a context pointer, a status
        /// code, and a pointer to status data with its length.
        /// </summary>
        public delegate bool CallBackDelegate(int hinternet, IntPtr dwcontext, int
dwstatus, IntPtr lpv, int dwstatuslength);
        /// <summary>
        /// Shared by all instances, and each CheckHostReachable call replaces it with a new Ping,
        /// so it refers only to the most recent ping.
        /// </summary>
        static Ping m_Ping;

        public static CallBackDelegate CallBack;

        /// <summary>
        /// Asks WinINet directly instead of pinging as GetInternetConnectionStatus does, and
        /// returns only the boolean result.
        /// </summary>
        public static bool IsIConnected()
        {
            int myFlags = 0;
            return InternetGetConnectedState(out myFlags, 0);
        }

        /// <summary>
        /// Returns true for every status notification without reading any of its arguments.
        /// </summary>
        public static bool CallBackFunction(int hinternet, IntPtr dwcontext, int dwstatus, IntPtr lpv, int dwstatuslength)
        {
            return true;
        }

        #region Class Members

        /// <summary>
        /// Written by the ping completion handler, by the failure path in CheckHostReachable and by
        /// the previous-info constructor, and read through IsInternetConnected.
        /// </summary>
        private bool _IsInternetConnected;

        private bool _IsNetworkInterfaceChanged;

        /// <summary>
        /// Starts true so a new instance is not treated as mid-check. GetInternetConnectionStatus
        /// clears it before pinging, and the completion handler or the catch in CheckHostReachable
        /// sets it true, which ends the wait loop.
        /// </summary>
        private bool _IsPingFinished = true;

        #endregion Class Members

        #region Constructors

        public NetworkInformationCatcher()
        {

        }

        #endregion Constructors

        #region Public Methods


        /// <summary>
        /// Blocks the calling thread until the asynchronous ping reports back. It clears the flag,
        /// starts the ping and then checks the flag every 10 ms, returning the result the handler
        /// stored.
        /// </summary>
        public bool GetInternetConnectionStatus()
        {
            // Must be cleared before the ping starts; if it were cleared afterwards, a handler
            // that finished first would have its true overwritten and the loop below would keep
            // waiting.
            _IsPingFinished = false;

            CheckHostReachable();

            while (!_IsPingFinished)
            {
                System.Threading.Thread.Sleep(10);
            }

            return _IsInternetConnected;
        }

        /// <summary>
        /// Get all IP addresses of the network adapter
        /// </summary>
        /// <returns>ObjectIPInfo</returns>
        public ObjectIPInfo GetIPAddress()
        {
            try
            {
                // Holds the best adapter found so far. It stays null when the ping fails or when
                // no adapter passes every check, and the caller gets that null.
                ObjectIPInfo ipInformation = null;
                bool isValid;
                // Adapters are examined only after the ping succeeded, so this call also blocks
                // for the duration of that ping.
                if (GetInternetConnectionStatus())
                {
                    NetworkInterface[] wiredNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                    foreach (NetworkInterface ni in wiredNetworkInterfaces)
                    {
                        // Each up adapter starts valid, and any missing MAC, gateway address,
                        // address or mask clears isValid for that adapter alone.
                        if (ni.OperationalStatus == OperationalStatus.Up)
                        {
                            isValid = true;
                            ObjectIPInfo localIPInformation = new ObjectIPInfo();

                            if (ni.GetPhysicalAddress() == null || ni.GetPhysicalAddress().ToString().Length == 0)
                            {
                                isValid = false;
                            }
                            else
                            {
                                localIPInformation.MACAddress = ni.GetPhysicalAddress().ToString();
                            }

                            // A gateway entry with an empty address disqualifies the adapter. Of
                            // the remaining entries only IPv4 ones are recorded, and with several
                            // the last one wins.
                            foreach (GatewayIPAddressInformation gia in ni.GetIPProperties().GatewayAddresses)
                            {
                                if (gia.Address == null || gia.Address.ToString().Length == 0)
                                {
                                    isValid = false;
                                }
                                else if (gia.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                {
                                    localIPInformation.GateWay = gia.Address.ToString();
                                }
                            }

                            // An address without an IPv4 mask disqualifies the adapter; otherwise
                            // only IPv4 addresses are stored, and the last IPv4 address with its
                            // mask wins.
                            foreach (UnicastIPAddressInformation addr in ni.GetIPProperties().UnicastAddresses)
                            {
                                if (addr.Address == null || addr.Address.ToString().Length == 0 || addr.IPv4Mask == null || addr.IPv4Mask.ToString().Length == 0)
                                {
                                    isValid = false;
                                }
                                else if (addr.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                {
                                    localIPInformation.IPAddress = addr.Address.ToString();
                                    localIPInformation.Mask = addr.IPv4Mask.ToString();
                                }
                            }

                            localIPInformation.Speed = ni.Speed;

                            // All four strings must be set, so an adapter with only IPv6 gateways
                            // or addresses never qualifies even when isValid is still true.
                            if (isValid && localIPInformation.GateWay != null && localIPInformation.IPAddress != null && localIPInformation.MACAddress != null && localIPInformation.Mask != null)
                            {
                                // The fastest adapter wins, and ties keep the earlier one. Speed
                                // is in bits per second, so a 1000000000 adapter replaces a
                                // 100000000 one, but a second 1000000000 adapter does not.
                                if (ipInformation == null)
                                {
                                    ipInformation = localIPInformation;
                                }
                                else if (localIPInformation.Speed > ipInformation.Speed)
                                {
                                    ipInformation = localIPInformation;
                                }
                            }
                        }
                    }
                }
                return ipInformation;
            }
            catch (Exception ex)
            {
                // Any exception here, including one raised during the ping check, is logged and
                // reported to the caller as null.
                TraceLog.WriteToExceptionLog("ConnectionChecker-GetIPAddress:" + ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Runs a complete check at construction time. When the ping succeeds, the current adapters
        /// are listed and compared with previousIPInfo. When it fails, both IsInternetConnected and
        /// IsNetworkInterfaceChanged stay false.
        /// </summary>
        public NetworkInformationCatcher(ObjectIPInfo previousIPInfo)
        {
            try
            {
                if (!_IsPingFinished)
                {
                    return;
                }

                if (GetInternetConnectionStatus())
                {
                    _IsInternetConnected = true;

                    ArrayList iPAddresses = GetIPAddresses();

                    if (previousIPInfo == null)
                    {
                        // With no earlier adapter to compare against, the first check always
                        // reports a change.
                        _IsNetworkInterfaceChanged = true;
                    }
                    else
                    {
                        _IsNetworkInterfaceChanged = CheckNetworkInterfaceSwitch(previousIPInfo, iPAddresses);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("ConnectionChecker-ConnectionChecker:" + ex.Message);
            }
        }

        /// <summary>
        /// Check the server is reachable by pinging
        /// </summary>
        /// <returns></returns>
        private void CheckHostReachable()
        {
            try
            {
                string serverWSURL = "server.example";

                m_Ping = new Ping();
                m_Ping.PingCompleted += new PingCompletedEventHandler(m_Ping_PingCompleted);
                // SendAsync returns at once. The result arrives in m_Ping_PingCompleted after a
                // reply or after the 10*1000 = 10000 ms timeout, and the handler does not read the
                // null user token.
                m_Ping.SendAsync(serverWSURL, 10*1000, null);
            }
            catch
            {
                // When the ping cannot be started, the result is set here instead, so the wait
                // loop in GetInternetConnectionStatus still ends.
                _IsInternetConnected = false;
                _IsPingFinished = true;
            }
        }

        void m_Ping_PingCompleted(object sender, PingCompletedEventArgs e)
        {
            // Reply is read only when Error is null, and any status other than Success, such as
            // TimedOut, counts as not connected.
            if (e.Error == null && e.Reply.Status == IPStatus.Success)
            {
                _IsInternetConnected = true;
            }
            else
            {
                _IsInternetConnected = false;
            }

            // Set after the result is stored, so the waiting loop never returns an
            // _IsInternetConnected value from an earlier check.
            _IsPingFinished = true;
            // Each check makes a new Ping, so this one is released once it has answered.
            ((Ping)sender).PingCompleted -= m_Ping_PingCompleted;
            ((Ping)sender).Dispose();
        }

        /// <summary>
        /// Check the it is the resopnderinterface change
        /// </summary>
        /// <returns></returns>
        private bool CheckNetworkInterfaceSwitch(ObjectIPInfo previousIPInfo, ArrayList iPAddresses)
        {
            try
            {
                // Reports a switch unless some current adapter matches the previous one on
                // gateway, address, MAC and mask, and Speed plays no part. A null list, meaning no
                // adapter qualified, counts as a switch, while an exception counts as no switch.
                bool isNetworkInterfaceSwitch = true;
                if (iPAddresses != null)
                {
                    foreach (ObjectIPInfo ipInfo in iPAddresses)
                    {
                        if (ipInfo.GateWay == previousIPInfo.GateWay &&
                            ipInfo.IPAddress == previousIPInfo.IPAddress &&
                            ipInfo.MACAddress == previousIPInfo.MACAddress &&
                            ipInfo.Mask == previousIPInfo.Mask)
                        {
                            isNetworkInterfaceSwitch = false;
                            break;
                        }
                    }
                }
                return isNetworkInterfaceSwitch;
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("ConnectionChecker-CheckNetworkInterfaceSwitch:" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Get all IP addresses of the network adapter
        /// </summary>
        /// <returns>ArrayList of IPinformation object</returns>
        private ArrayList GetIPAddresses()
        {
            try
            {
                // Applies the same per-adapter checks as GetIPAddress, but keeps every qualifying
                // adapter in enumeration order and does not ping first. The list is created only
                // when the first adapter qualifies, so null means none qualified or an exception
                // was logged.
                ArrayList ipInformationList = null;
                bool isValid;
                NetworkInterface[] wiredNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface ni in wiredNetworkInterfaces)
                {
                    if (ni.OperationalStatus == OperationalStatus.Up)
                    {
                        isValid = true;
                        ObjectIPInfo ipInformation = new ObjectIPInfo();

                        if (ni.GetPhysicalAddress() == null || ni.GetPhysicalAddress().ToString().Length == 0)
                        {
                            isValid = false;
                        }
                        else
                        {
                            ipInformation.MACAddress = ni.GetPhysicalAddress().ToString();
                        }

                        // As in GetIPAddress, only IPv4 gateways and addresses are kept, so the
                        // comparison in CheckNetworkInterfaceSwitch matches the stored info.
                        foreach (GatewayIPAddressInformation gia in ni.GetIPProperties().GatewayAddresses)
                        {
                            if (gia.Address == null || gia.Address.ToString().Length == 0)
                            {
                                isValid = false;
                            }
                            else if (gia.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                            {
                                ipInformation.GateWay = gia.Address.ToString();
                            }
                        }

                        foreach (UnicastIPAddressInformation addr in ni.GetIPProperties().UnicastAddresses)
                        {
                            if (addr.Address == null || addr.Address.ToString().Length == 0 || addr.IPv4Mask == null || addr.IPv4Mask.ToString().Length == 0)
                            {
                                isValid = false;
                            }
                            else if (addr.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                            {
                                ipInformation.IPAddress = addr.Address.ToString();
                                ipInformation.Mask = addr.IPv4Mask.ToString();
                            }
                        }

                        ipInformation.Speed = ni.Speed;

                        if (isValid && ipInformation.GateWay != null && ipInformation.IPAddress != null && ipInformation.MACAddress != null && ipInformation.Mask != null)
                        {
                            if (ipInformationList == null)
                            {
                                ipInformationList = new ArrayList();
                            }
                            ipInformationList.Add(ipInformation);
                        }
                    }
                }
                return ipInformationList;
            }
            catch (Exception ex)
            {
                TraceLog.WriteToExceptionLog("ConnectionChecker-GetIPAddresses:" + ex.Message);
                return null;
            }
        }

        #endregion Public Methods

        #region Public Properties

        public bool IsInternetConnected
        {
            get { return _IsInternetConnected; }
            set { _IsInternetConnected = value; }
        }

        public bool IsNetworkInterfaceChanged
        {
            get { return _IsNetworkInterfaceChanged; }
            set { _IsNetworkInterfaceChanged = value; }
        }

        #endregion Public Properties
    }
}
