using System.Drawing;
using System.Resources;

namespace MelroRen
{
    /// <summary>The bitmaps of the controls (Images_A.resx): button states, header art and marks.</summary>
    internal class Images_A
    {
        private static ResourceManager resourceMan;

        private static Bitmap Get(string name)
        {
            if (resourceMan == null)
            {
                resourceMan = new ResourceManager("MelroRen.Images_A", typeof(Images_A).Assembly);
            }
            return (Bitmap)resourceMan.GetObject(name);
        }

        internal static Bitmap a_login_cold { get { return Get("a_login_cold"); } }
        internal static Bitmap a_login_hot { get { return Get("a_login_hot"); } }
        internal static Bitmap a_login_dp { get { return Get("a_login_dp"); } }
        internal static Bitmap a_login_dis { get { return Get("a_login_dis"); } }
        internal static Bitmap a_add_cold { get { return Get("a_add_cold"); } }
        internal static Bitmap a_add_hot { get { return Get("a_add_hot"); } }
        internal static Bitmap a_add_dp { get { return Get("a_add_dp"); } }
        internal static Bitmap a_add_dis { get { return Get("a_add_dis"); } }
        internal static Bitmap a_share_cold { get { return Get("a_share_cold"); } }
        internal static Bitmap a_share_hot { get { return Get("a_share_hot"); } }
        internal static Bitmap a_share_dp { get { return Get("a_share_dp"); } }
        internal static Bitmap a_share_dis { get { return Get("a_share_dis"); } }
        internal static Bitmap a_cancel_cold { get { return Get("a_cancel_cold"); } }
        internal static Bitmap a_cancel_hot { get { return Get("a_cancel_hot"); } }
        internal static Bitmap a_cancel_dp { get { return Get("a_cancel_dp"); } }
        internal static Bitmap a_cancel_dis { get { return Get("a_cancel_dis"); } }
        internal static Bitmap a_edit_cold { get { return Get("a_edit_cold"); } }
        internal static Bitmap a_edit_hot { get { return Get("a_edit_hot"); } }
        internal static Bitmap a_edit_dp { get { return Get("a_edit_dp"); } }
        internal static Bitmap a_edit_dis { get { return Get("a_edit_dis"); } }
        internal static Bitmap a_delete_cold { get { return Get("a_delete_cold"); } }
        internal static Bitmap a_delete_hot { get { return Get("a_delete_hot"); } }
        internal static Bitmap a_delete_dp { get { return Get("a_delete_dp"); } }
        internal static Bitmap a_delete_dis { get { return Get("a_delete_dis"); } }
        internal static Bitmap a_send_cold { get { return Get("a_send_cold"); } }
        internal static Bitmap a_send_hot { get { return Get("a_send_hot"); } }
        internal static Bitmap a_send_dp { get { return Get("a_send_dp"); } }
        internal static Bitmap a_send_dis { get { return Get("a_send_dis"); } }
        internal static Bitmap a_copyurl_cold { get { return Get("a_copyurl_cold"); } }
        internal static Bitmap a_copyurl_hot { get { return Get("a_copyurl_hot"); } }
        internal static Bitmap a_copyurl_dp { get { return Get("a_copyurl_dp"); } }
        internal static Bitmap a_copyurl_dis { get { return Get("a_copyurl_dis"); } }
        internal static Bitmap logo_zapr { get { return Get("logo_zapr"); } }
        internal static Bitmap bg_greybar { get { return Get("bg_greybar"); } }
        internal static Bitmap greybar_corner { get { return Get("greybar_corner"); } }
        internal static Bitmap corner_red1b { get { return Get("corner_red1b"); } }
        internal static Bitmap bg_redswirl { get { return Get("bg_redswirl"); } }
        internal static Bitmap ownerOnline { get { return Get("ownerOnline"); } }
    }
}
