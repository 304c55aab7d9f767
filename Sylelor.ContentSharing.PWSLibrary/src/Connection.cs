namespace Sylelor.ContentSharing.PWSLibrary
{
    using System.Net.Sockets;


    /// <summary>
    /// Class to define the details of the connection.
    /// </summary>
    class Connection
    {
        // True for the main connection with ZAPR, false for the rest.
        private bool isMain;
        private Socket sock;

        public Socket ZaprSocket
        {
            get { return sock; }
            set { sock = value; }
        }

        public bool IsMainConnection
        {
            get { return isMain; }
            set { isMain = value; }
        }

        /// <summary>
        /// Throws if the socket is null, unlike CloseSocket which checks for it.
        /// </summary>
        public bool IsDead()
        {
            return !sock.Connected;
        }

        internal Connection(Socket newSocket, bool isMainConn)
        {
            sock = newSocket;
            isMain = isMainConn;
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void CloseSocket()
        {
            // Socket errors while closing are swallowed so callers can close a dead connection
            // without handling exceptions.
            try
            {
                if (sock != null)
                {
                    sock.Close();
                }

            }
            catch (SocketException)
            { }
        }
    }
}
