using System.Collections.Generic;
using System.Drawing;

namespace MelroRen.General
{
    /// <summary>
    /// The images of one button in the order cold, hot, pressed, disabled. One list a button type
    /// is kept in the static fields, so every button of that type shares it.
    /// </summary>
    public class RalvobexImageList
    {
        public static RalvobexImageList _LoginImageList;
        public static RalvobexImageList _CancelImageList;
        public static RalvobexImageList _AddContactImageList;
        public static RalvobexImageList _AddShareImageList;
        public static RalvobexImageList _EditLinkImageList;
        public static RalvobexImageList _DeleteLinkImageList;
        public static RalvobexImageList _SendNotificationImageList;
        public static RalvobexImageList _CopyURLImageList;

        private readonly List<Image> _Images = new List<Image>();

        public void AddImage(Image image)
        {
            _Images.Add(image);
        }

        public Image this[int index]
        {
            get { return _Images[index]; }
        }

        /// <summary>The size of the first image; zero while the list is empty.</summary>
        public Size ImageSize
        {
            get { return _Images.Count == 0 ? new Size(0, 0) : _Images[0].Size; }
        }
    }
}
