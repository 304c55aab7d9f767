namespace Sylelor.ContentSharing.PWSLibrary
{
    using System.Net.Sockets;

    /// <summary>
    /// Read-only bundle of one received message with the socket it came from and its parsed
    /// command.
    /// </summary>
    class MessageParams
    {
        private string request;
        private Socket sock;
        private bool isMain;
        private string command;
        public string message
        {
            get { return request; }
        }

        public Socket socketConnection
        {
            get { return sock; }
        }

        public bool isMainSocket
        {
            get { return isMain; }
        }

        public string Command
        {
            get { return command; }
        }

        /// <summary>
        /// Values are stored as given; no argument is checked for null.
        /// </summary>
        public MessageParams(string clientRequest, Socket sockConnection, bool isMainConnection, string command)
        {
            request = clientRequest;
            sock = sockConnection;
            isMain = isMainConnection;
            this.command = command;
        }
    }
}
