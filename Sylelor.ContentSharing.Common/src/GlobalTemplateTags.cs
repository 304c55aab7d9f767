/*
 * Defines the placeholder tokens that page templates contain and the names under which templates
 * are stored. Each token uses the same "<< VAR_Name >>" form as the EmailTags tokens, and
 * CustomErrors.Invalidlink embeds two of them.
 */
namespace Sylelor.ContentSharing.Common
{
    /* To store keywords inside Template which will be replaced by actual values 
     by the PWSAgent*/
    public class GlobalTemplateTags
    {
        /* Tag variables are the keywords used in the template stored in Database*/
        public const string Comments            = "<< VAR_Comments >>";
        /// <summary>
        /// The same token text appears in CustomErrors.Invalidlink, where replacing it fills in the
        /// name shown in the link text.
        /// </summary>
        public const string SylelorUserID        = "<< VAR_SylelorUserID >>";
        /// <summary>
        /// The field name differs from the token it holds. This one replaces
        /// VAR_SylelorContactUserID, which Invalidlink places after "LISTLINKS?" as the link's
        /// query.
        /// </summary>
        public const string SenderReceiverInfo  = "<< VAR_SylelorContactUserID >>";
        public const string DeviceFriendlyName  = "<< VAR_DeviceFriendlyName >>";
        public const string ProfileLink         = "<< VAR_ProfileLink >>";
        public const string BreadCrumb          = "<< VAR_BreadCrumb >>";
        public const string Heading             = "<< VAR_Heading >>";
        public const string Navigation          = "<< VAR_Navigation >>";
        public const string MainComments        = "<< VAR_MainComments >>";
        public const string ListData            = "<< VAR_ListData >>";
        public const string ListDataPublic      = "<< VAR_ListDataPublic >>";
        public const string ListDataSecure      = "<< VAR_ListDataSecure >>";
        public const string CategoryTags        = "<< VAR_CategoryTags >>";

        //Webpage template parameters to be replaced
        public const string CallbackURL         = "<< VAR_CallBackUrl >>";
        public const string GetThumbURL         = "<< VAR_Thumbnail >>";
        public const string DownloadURL         = "<< VAR_DownloadUrl >>";
        public const string CopyURL             = "<< VAR_CopyURL >>";
        public const string DomnainURL          = "<< VAR_DomainURL >>";
        public const string PWSErrorText        = "<< VAR_PWSErrorText >>";
        public const string PWSTLLogoImage      = "<< VAR_LogoLink >>";
        public const string DownloadImageCss    = "<< VAR_cssClass >>";

        /// <summary>
        /// Unlike the tags above, these have no "&lt;&lt; &gt;&gt;" markers; they name whole
        /// templates rather than being replaced inside them.
        /// </summary>
        public  const string ListViewTemplate   = "ListViewTemplate";
        public  const string MainTemplate       = "MainTemplate";
        public  const string OnePageTemplate    = "OnePageTemplate";
        public  const string EmptyTemplate      = "EmptyTemplate";
        public  const string ErrorTemplate      = "ErrorTemplate";
    }
}
