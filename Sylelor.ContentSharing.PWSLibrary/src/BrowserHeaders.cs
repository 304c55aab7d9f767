namespace Sylelor.ContentSharing.PWSLibrary
{
    using System;

    /// <summary>
    /// Various headers for the browser functionality.
    /// Contains various mime headers.
    /// </summary>
    public class BrowserHeaders
    {
        /// <summary>
        /// The header name already ends in a colon and space, so only the length digits need to be
        /// appended.
        /// </summary>
        public const String contentLengthHeader = "Content-Length: ";
        public const String httpVersion = "HTTP/1.1";
        public const String defaultmimeHeader = "text/html";
        public const String imageMimeHeader = "image/gif";
    }
}
