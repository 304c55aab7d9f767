/*
 * Runs a small peer web server in one of two modes and routes the incoming request lines to local
 * handlers or to a WebServer. In direct mode HandleGUI gets a port through UPnP, listens, and
 * reads each accepted socket. In relay (RCS) mode Connect2RCSServer opens outbound sockets to a
 * relay, keeps them in pTableConnections, and reads request lines from them, while a background
 * keep-alive thread watches when the last reply arrived. Both modes share static state: PWSState,
 * the connection count, the reset events, and a static cache of MIME types. Start blocks until
 * StopPWS sets the threadsTerminated event.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Specialized;
using System.Web;
using System.Diagnostics;
using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.Common.Objects;
using Sylelor.ContentSharing.Networking.UPnP;
using Sylelor.ContentSharing.Shell;

namespace Sylelor.ContentSharing.PWSLibrary
{
    /// <summary>
    /// Most state is static and so shared by every instance; the constructor resets that shared
    /// state each time a new host is built.
    /// </summary>
    public class PWSServerHost
    {
        /// <summary>
        /// Port returned by UPnP; after a negative result it holds the positive value.
        /// </summary>
        private int PWSPort;
        private Boolean isStarted = false;
        private Socket listenerSocket;
        /// <summary>
        /// Public static table; nothing in this class reads or writes it.
        /// </summary>
        public static Hashtable htThreads = new Hashtable();
        /// <summary>
        /// Static key/value cache shared by all hosts; it holds MIME types and any data added
        /// through AddDataToCache.
        /// </summary>
        private static Hashtable htPWSCache;
        /// <summary>
        /// Created on the first getUpnpPort call and reused for renewals.
        /// </summary>
        private UPnPPort newUPnPPort;
        private ObjectIPInfo _IPInfo;
        /// <summary>
        /// Delegates for the four events; subscribers are invoked on whichever pool or background
        /// thread detects the change.
        /// </summary>
        public delegate void PWSServerExceptionHandler(String message, PWSStatus PWSState);
        public delegate void PWSStartupCompleteHandler(String PWSIPAddress);
        public delegate void PWSStartupFailHandler(String errMessage, int SocketErrorCode);
        public delegate void RCSReconnectionHandler(PWSStatus PWSState);
        public static Hashtable templateTags;
        /// <summary>
        /// Lock object for the in-process flag and for the connection counter.
        /// </summary>
        private object SyncRoot = new Object();
        /// <summary>
        /// The three InformMe handlers are called from ProcessSms without a null check, so they
        /// must be set before any one-way command arrives.
        /// </summary>
        private InformMe HC_ZINGReceivedHandler;
        private InformMe DIEReceivedHandler;
        private InformMe ZINGReplyRecievedHandler;
        private Thread keepAliveThread;
        /// <summary>
        /// Time of the last GETKA reply, or of the last reconnect or keep-alive start; the
        /// keep-alive loop measures its 3- and 5-minute windows from it.
        /// </summary>
        private DateTime lastReplytime;
        /// <summary>
        /// Replaced as a whole by SetRCSList rather than cleared.
        /// </summary>
        internal static ArrayList RCSList = new ArrayList();
        public static int PageSize = 20;

        /// <summary>
        /// Read by every loop in this class as its stop signal; StopPWS sets it to PWSSTATUS_ENDED.
        /// </summary>
        public static PWSStatus PWSState = PWSStatus.PWSSTATUS_NOTSTARTED;
        /// <summary>
        /// Live relay connections keyed by the socket's hash code, each wrapped in a Connection;
        /// keys are case-insensitive, which has no effect on integer keys.
        /// </summary>
        public static Hashtable pTableConnections = CollectionsUtil.CreateCaseInsensitiveHashtable(); //List of Connections
        /// <summary>
        /// Kept equal to the number of entries in pTableConnections by AddConnection and
        /// RemoveConnection; zero means no relay link is up.
        /// </summary>
        public static int pNumPermConns = 0;
        /// <summary>
        /// True while a relay connection attempt is queued or running; it stops the receive loop
        /// and keep-alive thread from queuing a second attempt.
        /// </summary>
        private static bool isConnRequestInProcess = false;

        /// <summary>
        /// A line matches when it starts with GET or POST, then whitespace, a path of word
        /// characters and slashes, '?', three groups of word characters, hyphens or parentheses
        /// each ending in '&amp;', and at least one more character; for example "GET
        /// /X?a&amp;b&amp;c&amp;d" matches and "GET /X?a&amp;b&amp;d" does not.
        /// </summary>
        public static Regex pCommandRegex = new Regex(@"^(GET|POST)\s[\w/]+\?([\w\-\(\)]+&){3}.+", RegexOptions.Compiled);
        /// <summary>
        /// Largest number of bytes GetClientRequest accepts from one direct-mode client.
        /// </summary>
        public static int pBytesMax = 4096;
        /// <summary>
        /// Set once the first listen or first relay connection succeeds or fails, so Start can stop
        /// waiting.
        /// </summary>
        private static ManualResetEvent connectDone = new ManualResetEvent(false);
        /// <summary>
        /// Set by StopPWS; Start blocks on it until the host stops.
        /// </summary>
        private static ManualResetEvent threadsTerminated = new ManualResetEvent(false);

        /// <summary>
        /// The keep-alive thread wakes every 60000 ms (one minute).
        /// </summary>
        private static int REFRESH_PERIOD = 60000;
        internal static string RCSIPAddress;
        internal static int RCSPort;

        private static bool inRCSMode = false;

        /// <summary>
        /// Copies the given addresses into a new list; a null array throws here.
        /// </summary>
        public void SetRCSList(String[] value)
        {
            RCSList = new ArrayList();
            foreach (String addr in value)
            {
                RCSList.Add(addr);
            }
        }

        public void SetHCHandler(InformMe hcReceived)
        {
            this.HC_ZINGReceivedHandler = hcReceived;
        }

        public void SetDieHandler(InformMe m_DieReceive)
        {
            this.DIEReceivedHandler = m_DieReceive;
        }

        public void SetZingReplyHandler(InformMe ZingReplyRecieved)
        {
            this.ZINGReplyRecievedHandler = ZingReplyRecieved;
        }

        /// <summary>
        /// Builds the tag table once on first use and returns the same instance afterward; keys are
        /// matched case-insensitively and each maps to a string value.
        /// </summary>
        public static Hashtable GetTemplateTags()
        {
            if (templateTags == null)
            {
                templateTags = CollectionsUtil.CreateCaseInsensitiveHashtable();
                templateTags.Add("<< VAR_Thumbnail >>", "-1");
                templateTags.Add("<< VAR_CallBackUrl >>", "-1");
                templateTags.Add("<< VAR_DisplayName >>", "2"); //Folder name or File Name
                templateTags.Add("<< VAR_Comments >>", "7");
                templateTags.Add("<< VAR_FileName >>", "0");
                templateTags.Add("<< VAR_FileSize >>", "6");
                templateTags.Add("<< VAR_LastModified >>", "4"); //LastModified
                templateTags.Add("<< VAR_ListData >>", "-1");
                templateTags.Add("<< VAR_Heading >>", "-1");
                templateTags.Add("<< VAR_MainComments >>", "-1");
                templateTags.Add("<< VAR_SylelorUserID >>", "-1");
                templateTags.Add("<< VAR_Navigation >>", "-1");
                templateTags.Add("<< VAR_BreadCrumb >>", "-1");
                templateTags.Add("<< VAR_SylelorContactUserID >>", "-1");
                templateTags.Add("<< VAR_DownloadUrl >>", "-1");
                templateTags.Add("<< VAR_CopyURL >>", "-1");
                templateTags.Add("<< VAR_DeviceFriendlyName >>", "-1");
                templateTags.Add("<< VAR_DomainURL >>", "-1");
                templateTags.Add("<< VAR_PWSErrorText >>", "-1");
                templateTags.Add("<< VAR_LogoLink >>", "-1");
                templateTags.Add("<< VAR_cssClass >>", "-1");
                templateTags.Add("<< VAR_Security >>", "11");
            }
            return templateTags;
        }

        public event PWSStartupCompleteHandler PWSStartupComplete;
        public event PWSStartupFailHandler PWSStartupFail;
        public event PWSServerExceptionHandler PWSServerException;
        public event RCSReconnectionHandler RCSConnectionStatus;

        /// <summary>
        /// Set only by SetRCSProperties and cleared by the constructor; Start and StopPWS choose
        /// their mode from it.
        /// </summary>
        public static Boolean InRCSMode
        {
            get
            {
                return inRCSMode;
            }
        }

        /// <summary>
        /// Splits a value of the form A:N into the relay address A and port N; without a colon only
        /// the address changes and RCSPort keeps its previous value (0 if never set). The mode flag
        /// is stored first, so it stays set even when the port does not parse.
        /// </summary>
        public void SetRCSProperties(string ipAddress, Boolean RCSMode)
        {
            try
            {
                inRCSMode = RCSMode;
                if (ipAddress.IndexOf(":") > -1)
                {
                    RCSIPAddress = ipAddress.Substring(0, ipAddress.IndexOf(":"));
                    RCSPort = Convert.ToInt32(ipAddress.Substring(ipAddress.IndexOf(":") + 1));
                }
                else
                {
                    RCSIPAddress = ipAddress;
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("PWSServerHost-SetRCSProperties:" + e.ToString());
            }
        }

        /// <summary>
        /// Wraps the in-process flag under SyncRoot so the receive loop, keep-alive thread and
        /// message processor update it consistently.
        /// </summary>
        private void ConnRequestInProcess(Boolean connectionReqInProcess)
        {
            lock (SyncRoot)
            {
                isConnRequestInProcess = connectionReqInProcess;
            }
        }

        /// <summary>
        /// Runs on a pool thread per relay link. The boxed Boolean marks the main connection that
        /// Start waits on. It registers a socket, adds it to the table, then reads request lines
        /// until the link drops or the host stops.
        /// </summary>
        public void Connect2RCSServer(object isMainConnection)
        {
            Byte[] bytesReceived = new Byte[1024];
            Socket socket = null;

            int bytesReceivedLength = 0;
            PWSState = PWSStatus.PWSSTATUS_INPROGRESS;
            try
            {
                //RegisterNewConnection with RCS Server
                try
                {
                    // Returns null after a SocketException; the registration also sends the
                    // NEWCONN token.
                    socket = RegisterNewConnectionInRCS((Boolean)isMainConnection);
                    TraceLog.WriteForPWS("RegisterNewConnectionInRCS Socket Object:" + socket + "\tpNumPermConns=" + pNumPermConns + "\tisMainConn=" + (Boolean)isMainConnection);
                    if (socket == null)
                    {
                        ConnRequestInProcess(false);
                        TraceLog.WriteForPWS("Can't Create New Connection with RCS: isMainConnection=" + isMainConnection);

                        // Other links are still up, so losing this one attempt needs no status
                        // change.
                        if (pNumPermConns > 0)
                        {
                            TraceLog.WriteForPWS("********RegisterNewConnectionFailed, Socket is null and pNumPermConns:" + pNumPermConns);
                            return;
                        }
                        else
                        {
                            // Offline is reported only for a reconnect attempt, only when no GETKA
                            // reply has come for at least 3 minutes, and only while the host is
                            // still running.
                            if (RCSConnectionStatus != null && (PWSState != PWSStatus.PWSSTATUS_ENDED) && lastReplytime.AddMinutes(3) <= DateTime.Now && !((Boolean)isMainConnection))
                            {
                                TraceLog.WriteForPWS("Change Status to Offline .11111: " + pNumPermConns);
                                RCSConnectionStatus(PWSStatus.PWSSTATUS_OFFLINE);
                            }
                        }
                        // Start is blocked on connectDone for the main connection, so it is
                        // released on failure too, and Start goes on to start the keep-alive
                        // thread.
                        if ((Boolean)isMainConnection)
                        {
                            TraceLog.WriteForPWS("Main Connection and can't restart RCS.222222222: " + pNumPermConns);
                            connectDone.Set();
                        }
                        return;
                    }

                    if (((Boolean)isMainConnection))
                    {
                        connectDone.Set();
                    }
                    else 
                    {
                        // Going from zero links to one counts as reconnected; lastReplytime is
                        // refreshed so the keep-alive thread does not immediately count the link
                        // as stale.
                        if (pNumPermConns == 0 && RCSConnectionStatus != null)
                        {
                            TraceLog.WriteForPWS("Re-Connected to RCS.333333333: " + pNumPermConns);
                            lastReplytime = DateTime.Now;
                            RCSConnectionStatus(PWSStatus.PWSSTATUS_CONNECTED);
                        }
                    }

                    // Keyed by hash code so RemoveConnection can find the same entry when this
                    // loop ends.
                    AddConnection(socket.GetHashCode(), socket, (Boolean)isMainConnection);

                    // Cleared only after the connection is in the table, so a dropped link
                    // elsewhere cannot queue a duplicate attempt in between.
                    ConnRequestInProcess(false);
                }
                catch (Exception exRegister)
                {
                    TraceLog.WriteForPWS("Exception register/Add new Connection-Connect2RCSServer" + exRegister.ToString() + exRegister.Source + exRegister.StackTrace);
                    TraceLog.WriteForPWS("Socket=" + socket + "\tpNumConn=" + pNumPermConns + "\tisMainConn=" + isMainConnection + "\tisConnRequestInProcess=" + isConnRequestInProcess);
                }
                
                // Each pass reads up to 1024 bytes; one read may carry several NUL-separated
                // request lines, which are handled one by one.
                do
                {
                    try
                    {
                        bytesReceivedLength = socket.Receive(bytesReceived, SocketFlags.None);
                    }
                    catch (Exception)
                    {
                        // A failed read is treated like a closed connection and goes to the
                        // close-and-reconnect branch below.
                        bytesReceivedLength = 0;
                    }
                    try
                    {
                        if (bytesReceivedLength > 0)
                        {
                            String requestString = System.Text.Encoding.UTF8.GetString(bytesReceived, 0, bytesReceivedLength);
                            // The whole buffer is URL-decoded before splitting, so encoded
                            // separators in arguments are decoded as well.
                            String decodedString = HttpUtility.UrlDecode(requestString);
                            String[] decodedStrArray = decodedString.Split('\0');

                            for (int index = 0; index < decodedStrArray.Length; index++)
                            {
                                if (!decodedStrArray[index].Trim().Equals("\0") && !decodedStrArray[index].Trim().Equals(""))
                                {
                                    Match m = pCommandRegex.Match(decodedStrArray[index]);
                                    if (m.Success)
                                    {
                                        // The full segment is used here, not only the regex match,
                                        // and any " HTTP/1.x" tail is cut off before parsing.
                                        string value = decodedStrArray[index];

                                        int end = value.IndexOf(" HTTP/1.");
                                        if (end != -1)
                                        {
                                            value = value.Substring(0, end);
                                        }
                                        string recvdCommand;
                                        string recvdArgs;
                                        ParseRequest(value, out recvdCommand, out recvdArgs);
                                        // Commands in PWSCommandsList are one-way and handled
                                        // inline; anything else is queued for a WebServer that
                                        // answers on the relay socket.
                                        if (PWSProtocols.PWSCommandsList.IndexOf(recvdCommand) > -1)
                                        {
                                            ProcessSms(recvdCommand, recvdArgs);
                                        }
                                        else
                                        {
                                            ThreadPool.QueueUserWorkItem(new WaitCallback(this.ProcessRCSMessages), new MessageParams(recvdArgs, socket, false, recvdCommand));
                                        }
                                    }
                                    else if (decodedStrArray[index].IndexOf(RCSProtocolMessages.pRCSConnect) > -1)
                                    {
                                        ThreadPool.QueueUserWorkItem(new WaitCallback(this.ProcessRCSMessages), new MessageParams(RCSProtocolMessages.pRCSConnect, socket, false, PWSCommands.NEWCONN));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A zero-length read means the relay closed the link or the read
                            // failed; the entry is removed before the reconnect check so
                            // pNumPermConns reflects this loss.
                            TraceLog.WriteForPWS("*****Socket IsNull:" + (socket==null) + "\t IsConnected:" + socket.Connected + "\tpNumPermConns:" + pNumPermConns);
                            RemoveConnection(socket.GetHashCode());
                            socket.Close();

                            // After RCSDIE (RCSerror) the relay's close is the goodbye, not a lost connection.
                            if (pNumPermConns == 0 && PWSState != PWSStatus.PWSSTATUS_ENDED && PWSState != PWSStatus.RCSerror && !isConnRequestInProcess)
                            {
                                MessageParams msg = new MessageParams(RCSProtocolMessages.pRCSConnect, socket, false, PWSCommands.NEWCONN);
                                ThreadPool.QueueUserWorkItem(new WaitCallback(this.ProcessRCSMessages), msg);
                            }
                            // This link is finished; any replacement runs in its own
                            // Connect2RCSServer call.
                            break;
                        }
                    }
                    catch (Exception exReceive)
                    {
                        TraceLog.WriteForPWS("Exception in do while of Connect2RCSServer" + exReceive.ToString() + exReceive.Source + exReceive.StackTrace);
                        // Errors while handling one buffer are logged and reading goes on with the
                        // same socket.
                        if (socket != null) continue;
                    } 
                } while (PWSState != PWSStatus.PWSSTATUS_ENDED);
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("PWSServerHost-Connect2RCSServer:" + e.ToString());
            }
        }

        /// <summary>
        /// Looks at the first space-separated word of the message: the relay connect token starts a
        /// new non-main link attempt, and any other message is served through ProcessClient.
        /// </summary>
        private void ProcessRCSMessages(object message)
        {
            String[] data = null;

            MessageParams parms = (MessageParams)message;
            try
            {
                data = parms.message.Split(' ');
                switch (data[0])
                {
                    case RCSProtocolMessages.pRCSConnect:
                        // Marked as in process before queuing, so the keep-alive thread and
                        // receive loops see it straight away and do not queue a second attempt.
                        ConnRequestInProcess(true);
                        ThreadPool.QueueUserWorkItem(new WaitCallback(this.Connect2RCSServer), parms.isMainSocket);
                        break;
                    default:
                        ProcessClient(parms);
                        break;
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("Exception in ProcessRCSMessages:" + e.ToString());
            }
        }

        /// <summary>
        /// Connects to RCSIPAddress:RCSPort and sends the NEWCONN token with the user and device
        /// names. Startup events fire only for the main connection, so a reconnect does not report
        /// startup again. Exceptions other than SocketException are logged, and whatever socket
        /// exists is returned.
        /// </summary>
        public Socket RegisterNewConnectionInRCS(Boolean isMainConnection)
        {
            Socket s = null;
            try
            {
                IPAddress ipAddress = IPAddress.Parse(RCSIPAddress);
                IPEndPoint localEndPoint = new IPEndPoint(ipAddress, RCSPort);

                s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                s.Connect(localEndPoint);

                SendClientInformation(s, PWSCommands.NEWCONN);

                if (s.Connected && s.RemoteEndPoint != null)
                {
                    if (this.PWSStartupComplete != null)
                    {
                        if (isMainConnection)
                        {
                            this.PWSStartupComplete(localEndPoint.Address.ToString() + ":" + localEndPoint.Port.ToString());
                        }
                    }
                    // Any successful connection, main or not, moves the shared state to connected.
                    PWSState = PWSStatus.PWSSTATUS_CONNECTED;
                }
            }
            catch (SocketException se)
            {
                TraceLog.WriteForPWS("Exception in trying to RegisterNewConnectionInRCS:" + se.Message);
                // On a socket error the partly opened socket is closed and null is returned, which
                // tells Connect2RCSServer the attempt failed.
                if (s != null) s.Close();
                s = null;
                if (this.PWSStartupFail != null)
                {
                    if (isMainConnection)
                    {
                        this.PWSStartupFail(se.Message, se.ErrorCode);
                    }
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("Exception in RegisterNewConnectionInRCS:" + e.ToString());
            }
            return s;
        }

        /// <summary>
        /// Send errors are logged, not raised, so RegisterNewConnectionInRCS still checks Connected
        /// afterward.
        /// </summary>
        private void SendClientInformation(Socket sender, String message)
        {
            try
            {
                Byte[] responseBytes = Encoding.UTF8.GetBytes(GetZCUserInfoTokenForRCS(message));
                sender.Send(responseBytes);
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("PWSServerHost-SendClientInformation:" + e.ToString());
            }
        }

        /// <summary>
        /// Builds protocol + user name + "&amp;" + device name, for example a NEWCONN prefix
        /// followed by "name&amp;device". Returns an empty string if reading the properties throws.
        /// </summary>
        private string GetZCUserInfoTokenForRCS(string protocol)
        {
            try
            {
                AppShell appShell = AppShell.GetAppShellInstance();

                StringBuilder tokenBuilder = new StringBuilder();
                tokenBuilder.Append(protocol);
                tokenBuilder.Append(appShell.GetPropertyValue(Library.SylelorUserName) + "&");
                tokenBuilder.Append(appShell.GetPropertyValue(Library.SylelorUserDeviceName));

                appShell = null;
                return tokenBuilder.ToString();
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("PWSServerHost-GetZCUserInfoTokenForRCS:" + e.ToString());
            }
            return "";
        }

        /// <summary>
        /// If the key already exists, the old entry is removed first (lowering the count) so the
        /// count still matches the table after the add.
        /// </summary>
        private void AddConnection(object key, Socket sock, Boolean isMain)
        {
            try
            {
                lock (pTableConnections.SyncRoot)
                {
                    if (pTableConnections.Contains(key))
                    {
                        // Calls RemoveConnection while holding the same lock; Monitor locks are
                        // re-entrant, so this does not block.
                        RemoveConnection(key);
                    }

                    pTableConnections.Add(key, new Connection(sock, isMain));
                    IncrementConnection(1);
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("PWSServerHost-AddConnection:" + e.ToString());
            }
        }

        private void RemoveConnection(object key)
        {
            try
            {
                lock (pTableConnections.SyncRoot)
                {
                    if (pTableConnections.Contains(key))
                    {
                        pTableConnections.Remove(key);
                        // The count is changed only when an entry was actually removed, so
                        // removing the same key twice lowers it once.
                        IncrementConnection(-1);
                    }
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("PWSServerHost-RemoveConnection:" + e.ToString());
            }
        }

        private void IncrementConnection(int inc)
        {
            lock (this.SyncRoot)
                pNumPermConns += inc;
        }

        /// <summary>
        /// Closes each socket but leaves the entries; each receive loop then fails its read and
        /// removes its own entry.
        /// </summary>
        public void CloseConnections()
        {
            try
            {
                lock (pTableConnections.SyncRoot)
                {
                    foreach (DictionaryEntry de in pTableConnections)
                    {
                        Connection con = (Connection)de.Value;
                        con.CloseSocket();
                    }
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("PWSServerHost-CloseConnections:" + e.ToString());
            }
        }

        /// <summary>
        /// Returns the first connection in table order that is not dead; Hashtable order is not
        /// defined, so this can be any live link. Null when none is live.
        /// </summary>
        public Socket GetConnection()
        {
            Socket theSock = null;

            try
            {
                lock (pTableConnections.SyncRoot)
                {
                    foreach (DictionaryEntry de in pTableConnections)
                    {
                        Connection con = (Connection)de.Value;

                        if (!con.IsDead())
                        {
                            theSock = con.ZaprSocket;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("PWSServerHost-GetConnection:" + e.ToString());
            }
            return theSock;
        }

        /// <summary>
        /// Runs as a background thread so it does not keep the process alive; lastReplytime starts
        /// at the moment the thread is started.
        /// </summary>
        private void StartKeepAliveThread()
        {
            keepAliveThread = new Thread(new ThreadStart(SendKeepAliveMessageToRCS));
            keepAliveThread.IsBackground = true;
            keepAliveThread.Start();
            lastReplytime = DateTime.Now;
        }

        /// <summary>
        /// Each minute: if a reply came within 3 minutes it sends a keep-alive; if within 5 minutes
        /// it queues a reconnect; after that it raises PWSServerException on every pass. For
        /// example, a last reply 4 minutes ago queues a reconnect, and one 6 minutes ago raises the
        /// error.
        /// </summary>
        private void SendKeepAliveMessageToRCS()
        {
            while (PWSState != PWSStatus.PWSSTATUS_ENDED)
            {
                Thread.Sleep(REFRESH_PERIOD);
                try
                {
                    if (lastReplytime.AddMinutes(3) >= DateTime.Now)
                    {
                        GenerateKeepAlive(PWSCommands.GETKA);
                    }
                    else if (!isConnRequestInProcess && lastReplytime.AddMinutes(5) >= DateTime.Now)
                    {
                        // The null socket is never read; ProcessRCSMessages only uses the message
                        // text and the main flag.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(this.ProcessRCSMessages), new MessageParams(RCSProtocolMessages.pRCSConnect, null, false, PWSCommands.NEWCONN));
                    }
                    else if (!isConnRequestInProcess && PWSServerException != null && PWSState != PWSStatus.PWSSTATUS_ENDED)
                    {
                        PWSServerException("NULL SOCKET", PWSStatus.PWSSTATUS_ERROR);
                    }
                }
                catch (Exception e)
                {
                    TraceLog.WriteForPWS("Exception in SendKeepAliveMessageToRCS: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Appends two "(null)&amp;" placeholders to the command, then the user token, and sends it
        /// through a RequestGenerator to the relay address with the RCSKATimer setting; the relay's
        /// GETKA reply is what ProcessSms uses to refresh lastReplytime.
        /// </summary>
        private void GenerateKeepAlive(String message)
        {
            message += "(null)&(null)&";
            RequestGenerator reqGen = null;
            try
            {
                reqGen = new RequestGenerator(RCSIPAddress, GetZCUserInfoTokenForRCS(message), Library.RCSKATimer);
                reqGen.SendSms();
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("Exception in GenerateKeepAlive: " + e.Message);
            }
        }

        /// <summary>
        /// Reads the MIME table from the app shell, splits it into records by RecordSplitCharacter
        /// and then into columns; if the text does not contain a column separator at all, nothing
        /// is loaded.
        /// </summary>
        public static void CacheMimeTypes()
        {
            try
            {
                AppShell appShell = AppShell.GetAppShellInstance();
                string mimeTypes = appShell.GetMimeTypes();
                String[] mimeTypesArray = null;
                if (mimeTypes != null && mimeTypes.IndexOf(Library.ColumnSplitCharacter) > -1)
                {
                    mimeTypesArray = mimeTypes.Split(Library.RecordSplitCharacter.ToCharArray());
                    if (mimeTypesArray != null)
                    {
                        // Loaded into the cache the host already holds, if any; a second load
                        // changes nothing.
                        if (htPWSCache == null) htPWSCache = new Hashtable(mimeTypesArray.Length);
                        AddMimeTypesToHashTable(mimeTypesArray);
                    }
                }
                else
                {
                    TraceLog.WriteToTrace("Mime Types are not found in local database");
                }
                appShell = null;
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("PWSServerHost-CacheMimeTypes:" + e.ToString());
            }
        }

        /// <summary>
        /// Maps column 0 to column 1 for each record; records with fewer than two columns are
        /// skipped, and a repeated key keeps its last value.
        /// </summary>
        private static void AddMimeTypesToHashTable(String[] mimeTypes)
        {
            try
            {
                String[] row = null;
                for (int index = 0; index < mimeTypes.Length; index++)
                {
                    row = mimeTypes[index].Split(Library.ColumnSplitCharacter.ToCharArray());
                    if (row.Length > 1) htPWSCache[row[0]] = row[1];
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("PWSServerHost-AddMimeTypesToHashTable:" + e.ToString());
            }
        }

        /// <summary>
        /// Returns null both for a missing key and when the lookup throws.
        /// </summary>
        public static Object GetDataFromCache(String key)
        {
            try
            {
                if (htPWSCache.Contains(key))
                {
                    return htPWSCache[key];
                }
                return null;
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("PWSServerHost-GetDataFromCache:" + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Adds the key or replaces its value.
        /// </summary>
        public static void AddDataToCache(String key, Object value)
        {
            try
            {
                if (htPWSCache.Contains(key))
                {
                    htPWSCache[key] = value;
                }
                else
                {
                    htPWSCache.Add(key, value);
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("PWSServerHost-AddDataToCache:" + e.ToString());
            }
        }

        /// <summary>
        /// Resets the shared static events and connection count so a new host does not inherit a
        /// previous host's signaled state; RCS mode is off until SetRCSProperties is called after
        /// construction.
        /// </summary>
        public PWSServerHost(ObjectIPInfo objectIPInfo)
        {
            try
            {
               
                if (htPWSCache == null) htPWSCache = new Hashtable();
                _IPInfo = objectIPInfo;
                inRCSMode = false;

                connectDone.Reset();
                threadsTerminated.Reset();
                pNumPermConns = 0;
               
            }
            catch (Exception ex)
            {
                TraceLog.WriteForPWS("PWSServerHost-PWSServerHost:" + ex.ToString());
            }
        }

        /// <summary>
        /// The first call creates the UPnP mapping and later calls renew it, so a renewal works
        /// only after a first call. Any exception gives -1, which HandleGUI treats as a UPnP
        /// failure.
        /// </summary>
        private int getUpnpPort(bool isFirstTime)
        {
            try
            {
                if (isFirstTime)
                {                    
                    newUPnPPort = new UPnPPort(this._IPInfo);
                    return newUPnPPort.GetUPnPPort();
                }
                else
                {
                    newUPnPPort.RenewUPnP();
                    return newUPnPPort.GetUPnPPort();
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteForPWS("PWSServerHost-getUpnpPort:" + ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Sets the ended state first so every receive, accept and keep-alive loop sees it before
        /// its sockets close. The finally block releases Start even when closing throws and the
        /// exception is re-thrown.
        /// </summary>
        public Boolean StopPWS()
        {
            try
            {
                PWSState = PWSStatus.PWSSTATUS_ENDED;
                if (inRCSMode)
                {
                    if (keepAliveThread != null)
                    {
                        // Stops the keep-alive thread, then closes all relay sockets; their
                        // receive loops exit without reconnecting because the state is already
                        // ended.
                        keepAliveThread.Abort();
                    }
                    CloseConnections();
                }
                else
                {
                    // Closing the listener makes the blocked Accept in HandleGUI throw, and since
                    // the state is no longer listening that loop breaks.
                    if (listenerSocket != null && listenerSocket.Connected)
                    {
                        listenerSocket.Shutdown(SocketShutdown.Both);
                        listenerSocket.Close();
                    }
                    else if (listenerSocket != null)
                    {
                        listenerSocket.Close();
                    }
                }
                return true;
            }
            catch (SocketException socketEx)
            {
                TraceLog.WriteForPWS("Socket Exception in Stoping PWS:" + socketEx.Message + "\t ErrorCode:" + socketEx.ErrorCode);
                throw socketEx;
            }
            catch (Exception ex)
            {
                TraceLog.WriteForPWS("Exception in Stoping PWS:" + ex.InnerException + "\t" + ex.StackTrace);
                throw ex;
            }
            finally
            {
                threadsTerminated.Set();
            }
        }

        /// <summary>
        /// Direct mode: gets a port through UPnP, binds on all interfaces, reports the address,
        /// then accepts clients until stopped. Each accepted socket is read once, and every
        /// matching request line is either handled inline or handed to a WebServer on a pool
        /// thread.
        /// </summary>
        public void HandleGUI(Object isMainConnection)
        {
            try
            {
                PWSState = PWSStatus.PWSSTATUS_STARTING;
                IPEndPoint theIpEndPoint = null;

                TraceLog.WriteForPWS("IPAddress HandleGUI: " + _IPInfo.IPAddress);
                IPAddress ipAddress = IPAddress.Parse(_IPInfo.IPAddress);

                Boolean setAgain = true;
                Boolean isNatEnabled = true;

                try
                {
                    while (!isStarted)
                    {
                        try
                        {
                            // A result below -1 means a port was returned with NAT not enabled:
                            // -8080 binds 8080, sets isNatEnabled to false, and the startup event
                            // then reports ipAddress + ":-8080".
                            PWSPort = getUpnpPort(setAgain);
                            if (PWSPort == -1 && PWSStartupFail != null)
                            {
                                this.PWSStartupFail("UpNpError", PWSPort);
                                connectDone.Set();
                                return;
                            }
                            else if (PWSPort < -1)
                            {
                                PWSPort = PWSPort * -1;
                                isNatEnabled = false;
                            }
                            theIpEndPoint = new IPEndPoint(IPAddress.Any, PWSPort);

                            listenerSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                            listenerSocket.Bind(theIpEndPoint);
                            listenerSocket.Listen(100);
                            isStarted = true;
                            connectDone.Set();
                            TraceLog.WriteToTrace("PWS Running on: " +
                                      theIpEndPoint.Address.ToString() + ":" +
                                      theIpEndPoint.Port);
                        }
                        catch (SocketException socketEx)
                        {
                            System.Console.WriteLine("An Exception Occurred while Listening :" + socketEx.Message + "\t Socket ErrorCode:" + socketEx.ErrorCode);
                            // 10048 is the Windows Sockets "address already in use" error; the
                            // first time it happens the loop retries with setAgain false, which
                            // renews the UPnP mapping, and a second occurrence reports failure.
                            if (socketEx.ErrorCode == 10048)
                            {
                                if (setAgain)
                                {
                                    setAgain = false;
                                    continue;
                                }
                                else if (PWSStartupFail != null)
                                {
                                    this.PWSStartupFail(socketEx.Message, socketEx.ErrorCode);
                                    connectDone.Set();
                                    return;
                                }
                            }
                            else if (PWSStartupFail != null)
                            {
                                this.PWSStartupFail(socketEx.Message, socketEx.ErrorCode);
                                connectDone.Set();
                                return;
                            }
                        }
                    }
                    // The reported address is the configured IP, not the wildcard address bound
                    // above.
                    if (this.PWSStartupComplete != null)
                    {
                        if (isNatEnabled)
                        {
                            this.PWSStartupComplete(ipAddress + ":" + theIpEndPoint.Port);
                        }
                        else
                        {
                            this.PWSStartupComplete(ipAddress + ":" + (theIpEndPoint.Port * -1));
                        }
                    }
                    PWSState = PWSStatus.PWSSTATUS_LISTENING;

                    do
                    {
                        Socket acceptedSocket = null;
                        try
                        {
                            acceptedSocket = listenerSocket.Accept();
                        }
                        catch (Exception ex)
                        {
                            TraceLog.WriteForPWS("Exception occured in listenerSocket.Accept: Listener Socket=" + listenerSocket + "\t Exception:" + ex.Message);
                            // While still listening a failed accept is skipped; once StopPWS has
                            // changed the state the loop ends.
                            if (PWSState == PWSStatus.PWSSTATUS_LISTENING)
                                continue;
                            else
                                break;
                        }
                        if (acceptedSocket == null)
                        {
                            TraceLog.WriteForPWS("Socket is null:");
                            continue;
                        }

                        try
                        {
                            Byte[] bytesPointer = new byte[pBytesMax];
                            // Throws when the client sends more than pBytesMax bytes; the catch
                            // below then closes the socket.
                            String requestString = GetClientRequest(bytesPointer, acceptedSocket, pBytesMax);
                            String decodedString = HttpUtility.UrlDecode(requestString);
                            String[] decodedStrArray = decodedString.Split('\0');
                            Boolean isHandled = false;

                            for (int index = 0; index < decodedStrArray.Length; index++)
                            {
                                if (!decodedStrArray[index].Trim().Equals("\0"))
                                {
                                    Match m = pCommandRegex.Match(decodedStrArray[index]);
                                    if (m.Success)
                                    {
                                        isHandled = true;
                                        // Unlike the relay path, only the matched text with
                                        // trailing whitespace removed is parsed.
                                        string value = m.ToString().TrimEnd();
                                        int end = value.IndexOf(" HTTP/1.");
                                        if (end != -1)
                                        {
                                            value = value.Substring(0, end);
                                        }
                                        String Command;
                                        String Args;
                                        ParseRequest(value, out Command, out Args);
                                        if (PWSProtocols.PWSCommandsList.IndexOf(Command) > -1)
                                        {
                                            // One-way commands get no response, so the socket is
                                            // closed before the handler runs.
                                            acceptedSocket.Shutdown(SocketShutdown.Both);
                                            acceptedSocket.Close();
                                            ProcessSms(Command, Args);
                                        }
                                        else
                                        {
                                            // The WebServer gets the socket and answers on it;
                                            // this loop keeps no further reference to it.
                                            ThreadPool.QueueUserWorkItem(new WaitCallback(this.ProcessClient), new MessageParams(Args, acceptedSocket, false, Command));
                                        }
                                    }
                                }
                            }
                            // A request that matches no command is answered by closing it.
                            if (!isHandled) acceptedSocket.Close();
                        }
                        catch (Exception ex)
                        {
                            TraceLog.WriteForPWS("Exception occured trying to start new thread: " + ex.Message);
                            acceptedSocket.Close();
                        }
                    } while (PWSState != PWSStatus.PWSSTATUS_ENDED);
                }
                catch (SocketException socketEx)
                {
                    TraceLog.WriteForPWS("An Exception Occurred in PWSServerHost HandleGUI:" + socketEx.Message + "\t Socket ErrorCode:" + socketEx.ErrorCode);
                    if (PWSServerException != null && PWSState != PWSStatus.PWSSTATUS_ENDED)
                    {
                        PWSServerException(socketEx.Message, PWSStatus.PWSSTATUS_ENDEDUNEXPECTEDLY);
                    }
                }
                catch (Exception ex)
                {
                    TraceLog.WriteForPWS("Error in PWSServer Class-HandleGUI: " + ex.Message);
                    if (PWSServerException != null && PWSState != PWSStatus.PWSSTATUS_ENDED)
                    {
                        PWSServerException(ex.Message, PWSStatus.PWSSTATUS_ENDEDUNEXPECTEDLY);
                    }
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("PWSServerHost-HandleGUI:" + e.ToString());
            }
        }

        /// <summary>
        /// Calls the registered handler for each one-way command: ZINGREPLY, ZAPRAC and HC go to
        /// the ZING reply handler, ZINGEEPING to the HC handler, and ZINGEEDIE to the DIE handler.
        /// GETKA only refreshes lastReplytime for the keep-alive loop. Unknown commands are
        /// ignored, and a handler that was never set causes an exception that is logged.
        /// </summary>
        private void ProcessSms(String command, String args)
        {
            try
            {
                switch (command)
                {
                    case PWSCommands.ZINGREPLY:
                        ZINGReplyRecievedHandler(args);
                        break;
                    case PWSCommands.ZINGEEPING:
                        HC_ZINGReceivedHandler(args);
                        break;
                    case PWSCommands.ZAPRAC:
                        ZINGReplyRecievedHandler(args);
                        break;
                    case PWSCommands.HC:
                        ZINGReplyRecievedHandler(args);
                        break;
                    case PWSCommands.ZINGEEDIE:
                        DIEReceivedHandler(args);
                        break;
                    case PWSCommands.GETKA:
                        lastReplytime = DateTime.Now;
                        break;
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("PWSServerHost-ProcessSms:" + e.ToString());
            }
        }

        /// <summary>
        /// Reads until no more bytes are waiting, decoding each chunk as UTF-8. With bytesMax 4096,
        /// reads of 4096 and then 10 bytes make 4106, which throws ClientMsgTooLongException; one
        /// read of exactly 4096 passes. A multi-byte character split across two reads decodes to
        /// replacement characters.
        /// </summary>
        protected string GetClientRequest(byte[] bytes, Socket ns, int bytesMax)
        {
            StringBuilder sb = new StringBuilder();

            int bytesSoFar = 0;
            int bytesCount = 0;

            do
            {
                bytesCount = ns.Receive(bytes, bytesMax, SocketFlags.None);
                sb.Append(Encoding.UTF8.GetString(bytes, 0, bytesCount));
                bytesSoFar += bytesCount;
                if (bytesSoFar > bytesMax)
                {
                    throw new ClientMsgTooLongException("Message longer than allowed (" + bytesMax + "bytes)");
                }
            }
            while (ns.Available > 0);

            return sb.ToString();
        }

        /// <summary>
        /// Blocks the caller for the whole life of the host: first until the first connection or
        /// listen succeeds or fails, then until StopPWS sets threadsTerminated. In RCS mode the
        /// keep-alive thread starts only after the main connection attempt has finished.
        /// </summary>
        public void Start()
        {
            try
            {
                if (inRCSMode)
                {
                    ConnRequestInProcess(true);
                    ThreadPool.QueueUserWorkItem(new WaitCallback(this.Connect2RCSServer), true);
                    connectDone.WaitOne();
                    StartKeepAliveThread();
                }
                else
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(this.HandleGUI), true);
                    connectDone.WaitOne();
                }
                threadsTerminated.WaitOne();
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("Exception in Start() PWS :" + e.Message);
            }
        }

        /// <summary>
        /// Passes the socket, the arguments and the command to a WebServer, which handles the
        /// request on that socket.
        /// </summary>
        private void ProcessClient(object client)
        {
            MessageParams messageParams = (MessageParams)client;

            WebServer webServer = new WebServer(messageParams.socketConnection, messageParams.message, messageParams.Command);
            webServer.HandleConnection();
        }

        /// <summary>
        /// Splits a request line into command and arguments. For "GET /HC?a&amp;b&amp;c&amp;d": the
        /// first space is at 3, the leading '/' at 4 is skipped, '?' is at 7, so Command is "HC?"
        /// (the '?' is kept) and Args is "a&amp;b&amp;c&amp;d". Without a '?' the rest of the line
        /// is the command; with a trailing '?' Args stays null. On an exception both outputs keep
        /// whatever was set before it.
        /// </summary>
        public static void ParseRequest(String s, out String Command, out String Args)
        {
            Command = null;
            Args = null;
            try
            {
                int next = s.IndexOf(' ', 0);
                next++;
                if (s[next] == '/')
                {
                    next++;
                }
                // The search starts one past the first command character, so a '?' at that very
                // position is not found.
                int question = s.IndexOf('?', next + 1);
                if (question != -1)
                {
                    Command = s.Substring(next, question - next + 1);
                    if (question < s.Length - 1)
                    {
                        Args = s.Substring(question + 1, s.Length - question - 1);
                    }
                }
                else
                {
                    Command = s.Substring(next);
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteForPWS("PWSServerHost-ParseRequest:" + e.ToString());
            }
        }
    }
}
