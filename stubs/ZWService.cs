// Stand-in for the central web service (ZWS) proxy, which cannot be had here. It keeps the
// service's state in one XML file that every program on this machine shares: users, devices,
// contact pairs, relay (RCS) addresses and an outbox of the mails the service would send.
// The file is named by the environment variable ZWS_STATE (default: zws-state.xml in the temp
// folder) and is seeded from zws-seed.xml beside this assembly when it does not exist.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml.Linq;

namespace Sylelor.ContentSharing.ZWSAPI.SylelorWS
{
    public enum ContactStatus { Active, Approved, Blocked, OptedOut, Pending, Unknown }

    public class CustomHeader : SoapHeader
    {
        public long serverCurrentTime;
    }

    public class LoginResult
    {
        public int sylelorUserID;
        public string sylelorUserName;
        public bool isDeviceRegistered;
        public string displayName;
        public string PublicIPAddress;
        public string Email;
        public bool IsRCSMode;
        public string RCSIPAddress;
        public string deviceFriendlyName;
        public int deviceID;
    }

    public class UserContact
    {
        public int sylelorContactUserID;
        public string userName;
        public string emailAddress;
        public string PublicIPAddress;
        public string PvtIPAddress;
        public ContactStatus currentStatus;
        public bool isRegistered;
        public bool IsNotificationBlock;
        public DateTime keepAliveTime;
        public int deviceID;
        public string deviceFriendlyName;
    }

    [System.Web.Services.WebServiceBinding(Name = "ZWServiceSoap", Namespace = "http://tempuri.org/")]
    public class ZWService : SoapHttpClientProtocol
    {
        public CustomHeader CustomHeaderValue { get; set; }

        public static string StatePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("ZWS_STATE");
                return string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "zws-state.xml") : path;
            }
        }

        /// <summary>
        /// No request goes out and Url is never read. A generated SOAP proxy method posts to Url
        /// and throws a WebException or SoapException when that fails, whereas these calls fail
        /// only on file errors.
        /// </summary>
        public LoginResult AuthenticateUser(string userName, string passwordSha1, int deviceID, string privateIPAddress, string versionNumber)
        {
            return Change(state =>
            {
                XElement user = FindUser(state, "name", userName);
                if (user == null || (string)user.Attribute("password") != passwordSha1)
                {
                    return new LoginResult { sylelorUserID = -1 };
                }
                XElement device = FindDevice(state, user, deviceID);
                if (device != null)
                {
                    SetOnline(device, privateIPAddress, privateIPAddress);
                }
                return new LoginResult
                {
                    sylelorUserID = (int)user.Attribute("id"),
                    sylelorUserName = (string)user.Attribute("name"),
                    displayName = (string)user.Attribute("display"),
                    Email = (string)user.Attribute("email"),
                    IsRCSMode = (string)user.Attribute("rcs") == "1",
                    RCSIPAddress = state.Element("relays").Elements("relay").First().Value,
                    PublicIPAddress = privateIPAddress ?? "",
                    isDeviceRegistered = device != null,
                    deviceID = device != null ? deviceID : 0,
                    deviceFriendlyName = device != null ? (string)device.Attribute("name") : "",
                };
            });
        }

        /// <summary>Registers the device, or updates it; returns its id, -2 when the user is unknown.</summary>
        public int UpdateDeviceName(int sylelorUserID, int deviceID, string deviceFriendlyName, string publicIPAddress, string privateOrRCSAddress, string versionNumber)
        {
            return Change(state =>
            {
                XElement user = FindUser(state, "id", sylelorUserID.ToString());
                if (user == null || string.IsNullOrEmpty(deviceFriendlyName))
                {
                    return -2;
                }
                XElement device = FindDevice(state, user, deviceID);
                if (device == null)
                {
                    deviceID = state.Element("devices").Elements("device").Select(d => (int)d.Attribute("id")).DefaultIfEmpty(0).Max() + 1;
                    device = new XElement("device", new XAttribute("id", deviceID), new XAttribute("user", sylelorUserID));
                    state.Element("devices").Add(device);
                }
                device.SetAttributeValue("name", deviceFriendlyName);
                SetOnline(device, publicIPAddress, privateOrRCSAddress);
                return deviceID;
            });
        }

        public bool LogOut(int sylelorUserID, int deviceID)
        {
            return Change(state =>
            {
                XElement device = FindDevice(state, FindUser(state, "id", sylelorUserID.ToString()), deviceID);
                if (device == null) return false;
                device.SetAttributeValue("loggedIn", "0");
                return true;
            });
        }

        public UserContact[] GetContacts(int sylelorUserID)
        {
            return Change(state => state.Element("contacts").Elements("pair")
                .Where(p => (int)p.Attribute("user") == sylelorUserID)
                .SelectMany(p => Entries(state, FindUser(state, "id", (string)p.Attribute("contact")),
                    (ContactStatus)Enum.Parse(typeof(ContactStatus), (string)p.Attribute("status"))))
                .ToArray());
        }

        /// <summary>Finds a user by name (searchMode 1) or e-mail (2) and makes the two contacts.</summary>
        public UserContact[] AddContact(int sylelorUserID, short searchMode, string contactName)
        {
            return Change(state =>
            {
                XElement found = FindUser(state, searchMode == 2 ? "email" : "name", contactName);
                if (found == null || (int)found.Attribute("id") == sylelorUserID) return null;
                AddPair(state, sylelorUserID.ToString(), (string)found.Attribute("id"));
                AddPair(state, (string)found.Attribute("id"), sylelorUserID.ToString());
                return Entries(state, found, ContactStatus.Approved).ToArray();
            });
        }

        public string[] GetRCSs()
        {
            return Change(state => state.Element("relays").Elements("relay").Select(r => r.Value.Split(':')[0]).ToArray());
        }

        /// <summary>Another relay than the one whose host is given, as host:port.</summary>
        public string GetRCSIP(string oldRCSIP)
        {
            return Change(state =>
            {
                string[] relays = state.Element("relays").Elements("relay").Select(r => r.Value).ToArray();
                return relays.FirstOrDefault(r => r.Split(':')[0] != oldRCSIP) ?? relays[0];
            });
        }

        public bool SendEmailNotification(string userName, string toEmail, string fromEmail, string urls, string title, string fileNames, string description, string personalMessage)
        {
            return Mail(new XElement("mail", new XAttribute("from", fromEmail ?? ""), new XAttribute("to", toEmail ?? ""),
                new XAttribute("user", userName ?? ""), new XAttribute("title", title ?? ""), new XAttribute("files", fileNames ?? ""),
                new XAttribute("urls", urls ?? ""), new XAttribute("description", description ?? ""), personalMessage ?? ""));
        }

        public bool SendException(string sender, string errorMessage)
        {
            return Mail(new XElement("mail", new XAttribute("from", sender ?? ""), new XAttribute("title", "Exception in Client"), errorMessage ?? ""));
        }

        private bool Mail(XElement mail)
        {
            return Change(state =>
            {
                mail.SetAttributeValue("sent", DateTime.Now.Ticks);
                state.Element("outbox").Add(mail);
                return true;
            });
        }

        private IEnumerable<UserContact> Entries(XElement state, XElement user, ContactStatus status)
        {
            CustomHeaderValue = new CustomHeader { serverCurrentTime = DateTime.Now.Ticks };
            List<XElement> devices = state.Element("devices").Elements("device").Where(d => (string)d.Attribute("user") == (string)user.Attribute("id")).ToList();
            if (devices.Count == 0) devices.Add(null);
            foreach (XElement device in devices)
            {
                bool online = device != null && (string)device.Attribute("loggedIn") == "1";
                yield return new UserContact
                {
                    sylelorContactUserID = (int)user.Attribute("id"),
                    userName = (string)user.Attribute("name"),
                    emailAddress = (string)user.Attribute("email"),
                    currentStatus = status,
                    isRegistered = device != null,
                    deviceID = device != null ? (int)device.Attribute("id") : 0,
                    deviceFriendlyName = device != null ? (string)device.Attribute("name") : "",
                    PublicIPAddress = online ? (string)device.Attribute("public") : "",
                    PvtIPAddress = online ? (string)device.Attribute("private") : "",
                    keepAliveTime = online ? DateTime.Now : new DateTime(device != null ? (long?)device.Attribute("keepAlive") ?? 0 : 0),
                };
            }
        }

        private static void AddPair(XElement state, string user, string contact)
        {
            if (!state.Element("contacts").Elements("pair").Any(p => (string)p.Attribute("user") == user && (string)p.Attribute("contact") == contact))
            {
                state.Element("contacts").Add(new XElement("pair", new XAttribute("user", user), new XAttribute("contact", contact), new XAttribute("status", "Approved")));
            }
        }

        private static void SetOnline(XElement device, string publicAddress, string privateAddress)
        {
            device.SetAttributeValue("public", publicAddress ?? "");
            device.SetAttributeValue("private", privateAddress ?? "");
            device.SetAttributeValue("keepAlive", DateTime.Now.Ticks);
            device.SetAttributeValue("loggedIn", "1");
        }

        private static XElement FindUser(XElement state, string attribute, string value)
        {
            return state.Element("users").Elements("user").FirstOrDefault(u => string.Equals((string)u.Attribute(attribute), value, StringComparison.OrdinalIgnoreCase));
        }

        private static XElement FindDevice(XElement state, XElement user, int deviceID)
        {
            return user == null ? null : state.Element("devices").Elements("device")
                .FirstOrDefault(d => (int)d.Attribute("id") == deviceID && (string)d.Attribute("user") == (string)user.Attribute("id"));
        }

        /// <summary>
        /// Runs one call on the state file. A lock file beside it, made with CreateNew, keeps the
        /// other programs out meanwhile; one left by a program that died is removed after 10 s.
        /// </summary>
        private static T Change<T>(Func<XElement, T> call)
        {
            string path = StatePath, lockPath = path + ".lock";
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    new FileStream(lockPath, FileMode.CreateNew).Dispose();
                    break;
                }
                catch (IOException) when (attempt < 400)
                {
                    if (File.Exists(lockPath) && File.GetLastWriteTimeUtc(lockPath) < DateTime.UtcNow.AddSeconds(-10))
                    {
                        File.Delete(lockPath);
                    }
                    Thread.Sleep(25);
                }
            }
            try
            {
                if (!File.Exists(path))
                {
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "zws-seed.xml"), path);
                }
                XDocument document = XDocument.Load(path);
                T result = call(document.Root);
                document.Save(path);
                return result;
            }
            finally
            {
                File.Delete(lockPath);
            }
        }
    }
}
