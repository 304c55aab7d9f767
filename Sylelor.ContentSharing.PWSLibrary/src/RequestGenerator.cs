namespace Sylelor.ContentSharing.PWSLibrary
{
    using System;
    using System.Text;
    using System.Net.Sockets;
    using System.Net;
    using Sylelor.ContentSharing.Common;

    /// <summary>
    /// Builds a single GET request for a remote host and sends it over TCP, ignoring any reply.
    /// </summary>
    public class RequestGenerator
    {
        int port;
        string contactIPAddress = "";
        string ZINGdata = "GET ";
        int sendTimeOut;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="IPAddress">IP address of the remote host.</param>
        /// <param name="requestParam">Content of the packet.</param>
        /// <param name="timeOut">Timeout to send.</param>
        public RequestGenerator(String IPAddress, String requestParam, int timeOut)
        {
            // Any parse failure is only logged, leaving the address empty so SendSms later drops
            // the request.
            try
            {
                // If the request contains a leading mark, remove it
                if (IPAddress.IndexOf("http://") > -1)
                {
                    IPAddress = IPAddress.Substring(IPAddress.IndexOf(":") + 3);
                }

                contactIPAddress = IPAddress.IndexOf(":") > -1 ?
                    IPAddress.Substring(0, IPAddress.LastIndexOf(":")) :
                    IPAddress;

                // Hosts in the RCS list always use the fixed RCS port rather than one in the
                // address.
                if (PWSServerHost.RCSList.IndexOf(contactIPAddress) > -1)
                {
                    port = PWSCommands.RCSSmsPort;
                }
                else
                {
                    port = Convert.ToInt32(IPAddress.Replace("/", "").Substring(IPAddress.LastIndexOf(":") + 1));
                }

                // Infrastructure request
                ZINGdata += requestParam + "\0";

                // Timeout is in milliseconds as TcpClient.SendTimeout expects.
                sendTimeOut = timeOut;

            }
            catch (Exception exc)
            {
                TraceLog.WriteForPWS("RequestGenerator-RequestGenerator:" + exc.ToString());
                contactIPAddress = "";
            }
        }


        /// <summary>
        /// Send the request to the remote host.
        /// </summary>
        public void SendSms()
        {
            TcpClient ClientSocket = null;
            NetworkStream ClientStream = null;
            IPAddress contactAddress = null;
            Int16 retry = 0;

            // In this case just drop the request.. no point in queuing
            if ((contactIPAddress == null) || (contactIPAddress.Trim().Equals("")))
            {
                return;
            }

            byte[] ZINGbuffer = Encoding.UTF8.GetBytes(ZINGdata);

            // At most three attempts; the loop stops on the first successful write.
            do
            {
                retry++;
                // Send request and then exit irrespective
                // of response.
                try
                {
                    contactAddress = IPAddress.Parse(contactIPAddress);
                    IPEndPoint contactEndPoint = new IPEndPoint(contactAddress, port);
                    ClientSocket = new TcpClient();

                    // Linger for one second so the written bytes get a chance to leave before the
                    // socket closes.
                    LingerOption myLingerOption = new LingerOption(true, 1);
                    ClientSocket.LingerState = myLingerOption;
                    ClientSocket.SendTimeout = sendTimeOut;
                    ClientSocket.Connect(contactEndPoint);
                    ClientStream = ClientSocket.GetStream();
                    ClientStream.Write(ZINGbuffer, 0, ZINGbuffer.Length);

                    ClientStream.Close();
                    break;
                }
                catch (Exception)
                {
                    // Any failure, including an unparsable address, closes this attempt's client
                    // and moves to the next attempt.
                    if (ClientSocket != null) ClientSocket.Close();
                    continue;
                }
            }
            while (retry < 3);

            if (ClientStream != null)
                ClientStream.Close();
        }
    }
}
