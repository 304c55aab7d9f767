using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;
using Sylelor.ContentSharing.Common;
using Sylelor.ContentSharing.Common.Objects;

namespace Sylelor.ContentSharing.Networking.UPnP
{
    /// <summary>
    /// Asks the internet gateway device (found by SSDP) to forward a TCP port to the web server.
    /// GetUPnPPort gives a port above 1 when the gateway maps it, the negative of a free local
    /// port when no gateway maps it, and -1 on failure. SSDP is searched at the host:port that the
    /// environment variable UPNP_SSDP names, else at the standard multicast group.
    /// </summary>
    public class UPnPPort
    {
        /// <summary>
        /// Only gateways answering this device type reply to the search below.
        /// </summary>
        private const string SearchTarget = "urn:schemas-upnp-org:device:InternetGatewayDevice:1";
        private readonly ObjectIPInfo _IPInfo;
        private int _LastPort;
        private bool _Renew;

        public UPnPPort(ObjectIPInfo ipInfo)
        {
            _IPInfo = ipInfo;
        }

        public int GetUPnPPort()
        {
            try
            {
                int port = ChoosePort();
                // Recorded before discovery, so after RenewUPnP the next ChoosePort skips this
                // port even if the lookup below throws.
                _LastPort = port;
                string[] service = FindGatewayService();
                // Example: port 50123 with no gateway answering, or with a refused mapping, gives
                // -50123.
                return service != null && AddPortMapping(service[0], service[1], port) ? port : -port;
            }
            catch (Exception ex)
            {
                TraceLog.WriteForPWS("UPnPPort-GetUPnPPort:" + ex.ToString());
                return -1;
            }
        }

        /// <summary>Makes the next GetUPnPPort choose another port.</summary>
        public void RenewUPnP()
        {
            _Renew = true;
        }

        private int ChoosePort()
        {
            ZaprSettings settings = ZaprSettings.GetInstance();
            int port = settings != null ? settings.PortNumber : -1;
            // A configured port above 1 is reused on every call until RenewUPnP is called.
            // Otherwise the OS picks one.
            if (port > 1 && !_Renew)
            {
                return port;
            }
            _Renew = false;
            do
            {
                // Port 0 makes the OS assign a free port. The listener is stopped at once, and the
                // caller binds the number again later.
                TcpListener listener = new TcpListener(IPAddress.Any, 0);
                listener.Start();
                port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
            } while (port == _LastPort);
            return port;
        }

        /// <summary>The control URL and type of the gateway's WAN connection service, or null.</summary>
        private static string[] FindGatewayService()
        {
            string address = Environment.GetEnvironmentVariable("UPNP_SSDP");
            if (string.IsNullOrEmpty(address)) address = "239.255.255.250:1900";
            // The value must be "IPv4:port". One without a colon, or with a bad number, throws
            // here, and GetUPnPPort returns -1.
            IPEndPoint ssdp = new IPEndPoint(IPAddress.Parse(address.Split(':')[0]), Convert.ToInt32(address.Split(':')[1]));
            // MX: 1 lets a device delay its answer by up to one second, which the 1500 ms timeout
            // covers.
            string search = "M-SEARCH * HTTP/1.1\r\nHOST: " + address + "\r\nMAN: \"ssdp:discover\"\r\nMX: 1\r\nST: " + SearchTarget + "\r\n\r\n";

            using (UdpClient udp = new UdpClient(0))
            {
                udp.Client.ReceiveTimeout = 1500;
                byte[] request = Encoding.ASCII.GetBytes(search);
                udp.Send(request, request.Length, ssdp);
                string location = null;
                try
                {
                    IPEndPoint from = null;
                    // Only the first reply is read. A timeout surfaces as SocketException.
                    string reply = Encoding.ASCII.GetString(udp.Receive(ref from));
                    location = reply.Split(new string[] { "\r\n" }, StringSplitOptions.None)
                        .Where(line => line.StartsWith("LOCATION:", StringComparison.OrdinalIgnoreCase))
                        .Select(line => line.Substring("LOCATION:".Length).Trim()).FirstOrDefault();
                }
                catch (SocketException)
                {
                    return null; // no gateway answered
                }
                if (location == null) return null;

                XDocument description;
                using (WebClient client = new WebClient())
                {
                    description = XDocument.Parse(client.DownloadString(location));
                }
                XElement service = description.Descendants().Where(e => e.Name.LocalName == "service")
                    .FirstOrDefault(e => e.Elements().Any(c => c.Name.LocalName == "serviceType"
                        && (c.Value.Contains("WANIPConnection") || c.Value.Contains("WANPPPConnection"))));
                if (service == null) return null;
                // First throws when there is no controlURL, and GetUPnPPort turns that into -1.
                string controlUrl = service.Elements().First(c => c.Name.LocalName == "controlURL").Value;
                string serviceType = service.Elements().First(c => c.Name.LocalName == "serviceType").Value;
                // controlURL may be relative, so it is resolved against the scheme, host and port
                // of the description's location.
                return new string[] { new Uri(new Uri(location), controlUrl).ToString(), serviceType };
            }
        }

        private bool AddPortMapping(string controlUrl, string serviceType, int port)
        {
            // External and internal port are the same number. An empty NewRemoteHost matches any
            // remote host, and a lease of 0 asks for a mapping without expiry.
            string body = "<?xml version=\"1.0\"?><s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\" s:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"><s:Body>"
                + "<u:AddPortMapping xmlns:u=\"" + serviceType + "\"><NewRemoteHost></NewRemoteHost><NewExternalPort>" + port + "</NewExternalPort>"
                + "<NewProtocol>TCP</NewProtocol><NewInternalPort>" + port + "</NewInternalPort><NewInternalClient>" + _IPInfo.IPAddress + "</NewInternalClient>"
                + "<NewEnabled>1</NewEnabled><NewPortMappingDescription>PWS</NewPortMappingDescription><NewLeaseDuration>0</NewLeaseDuration>"
                + "</u:AddPortMapping></s:Body></s:Envelope>";
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Headers.Add("Content-Type", "text/xml; charset=\"utf-8\"");
                    client.Headers.Add("SOAPAction", "\"" + serviceType + "#AddPortMapping\"");
                    client.UploadString(controlUrl, body);
                }
                return true;
            }
            catch (WebException ex)
            {
                TraceLog.WriteForPWS("UPnPPort-AddPortMapping:" + ex.Message);
                return false;
            }
        }
    }
}
