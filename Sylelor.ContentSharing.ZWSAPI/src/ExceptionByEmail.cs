/*
 * Sends a sender and error message to a remote web service through one proxy that every instance
 * of this class shares.
 */
using Sylelor.ContentSharing.ZWSAPI.SylelorWS;

namespace Sylelor.ContentSharing.ZWSAPI
{
    public class ExceptionByEmail
    {
        /// <summary>
        /// Created on the first send, using that caller's URL; later instances with a different
        /// path reuse it unchanged.
        /// </summary>
        static ZWService _ZWSInstance = null;
        string _SylelorWebServicePath;
        string _Sender;
        string _ErrorMessage;

        public string SylelorWebServicePath
        {
            get { return _SylelorWebServicePath; }
            set { _SylelorWebServicePath = value; }
        }

        public string Sender
        {
            get { return _Sender; }
            set { _Sender = value; }
        }

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }

        public ExceptionByEmail(string sylelorWebServicePath, string sender, string errorMessage)
        {
            _SylelorWebServicePath = sylelorWebServicePath;
            _Sender = sender;
            _ErrorMessage = errorMessage;
        }

        private static ZWService GetZWSInstance(string sylelorWebServicePath)
        {
            if (_ZWSInstance == null)
            {
                _ZWSInstance = new ZWService();
                // Keeps cookies the service returns, so later calls through the shared proxy
                // resend them.
                _ZWSInstance.CookieContainer = new System.Net.CookieContainer();
                _ZWSInstance.Url = sylelorWebServicePath;
            }
            return _ZWSInstance;
        }

        public void SendException()
        {
            // Reads the fields at call time, so Sender and ErrorMessage may change between sends.
            GetZWSInstance(_SylelorWebServicePath).SendException(_Sender, _ErrorMessage);
        }
    }
}
