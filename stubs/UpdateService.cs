// Stand-in for the auto-update web service proxy: the client creates it and sets Url and Timeout,
// and calls nothing on it.
namespace Sylelor.ContentSharing.ZWSAPI.ZWSAutoUpdate
{
    [System.Web.Services.WebServiceBinding(Name = "UpdateServiceSoap", Namespace = "http://tempuri.org/")]
    public class UpdateService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
    }
}
