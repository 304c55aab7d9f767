/*
 * Holds fixed HTML error fragments that are returned as page content when a resource, link or list
 * request fails.
 */
using System.Collections.Generic;

namespace Sylelor.ContentSharing.Common
{
    public class CustomErrors
    {
        /// <summary>
        /// Error when access to the requested resource is denied
        /// </summary>
        public static readonly string AccessDenied = "<H2>Error!! Access to resource is Denied.</H2>";
        /// <summary>
        /// Contains two template placeholders, the same tokens as
        /// GlobalTemplateTags.SenderReceiverInfo and GlobalTemplateTags.SylelorUserID. Both must be
        /// replaced before the text is shown, or the link query and the name render literally.
        /// </summary>
        public static readonly string Invalidlink = "The link you are after is not valid.<br>The file or folder it refers to may have been deleted or moved." +
            "<br><br><a href='LISTLINKS?<< VAR_SylelorContactUserID >>' ><< VAR_SylelorUserID >>'s  Zapr Home Page.</a>";

        /// <summary>
        /// Plain HTML with no placeholders, so it can be returned as it is.
        /// </summary>
        public static readonly string ListLinkRequestProcessError = "<H2>Error! occured while processing List Link request.</H2>";
    }
}
