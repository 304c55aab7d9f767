/*
 * Holds the signed-in user's account, network and relay details in one lazily created shared
 * instance, which other code fills through its public fields.
 */
using System.Net.NetworkInformation;

using System.Xml.Serialization;

using Sylelor.ContentSharing.ZWSAPI.SylelorWS;
using EvteNix.Global.ErrorMessage;
using Sylelor.ContentSharing.Common;

namespace EvteNix.Global
{
    public class UserInstanceInfo
    {
        public bool IsRCSMode;
        public string RCSAddress;
        public string UserEmail;
        public string UserName;
        public string PrivateIPAddress;
        public string PublicIPAddress;
        public string GatewayPublicIPAddress;
        public string DeviceName;
        public string Basic2AdvancedTransferMode;
        /// <summary>
        /// Stays -1 until it is set; Contact passes it to the web service's AddContact.
        /// </summary>
        public int ZWSUserRecordID = -1;

        public Sylelor.ContentSharing.ZWSAPI.SylelorWS.UserContact[] UserContacts;
     
        private static UserInstanceInfo _UserInstanceInfo;

        public static UserInstanceInfo GetUserInstanceInfo()
        {
            if (_UserInstanceInfo == null)
            {
                _UserInstanceInfo = new UserInstanceInfo();
            }

            return _UserInstanceInfo;
        }
        
    }
}
