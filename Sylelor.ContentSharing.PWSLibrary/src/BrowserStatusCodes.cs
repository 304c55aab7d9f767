namespace Sylelor.ContentSharing.PWSLibrary
{
    public class BrowserStatusCodes
    {
        /// <summary>
        /// Each status starts with a space so it can follow the HTTP version string directly.
        /// </summary>
        public const string Ok200 = " 200 OK";
        public const string NotFound404 = " 404 Not Found";
    }
}
