/*
 * Loads the named images from PNG files embedded in the assembly, making a fresh Bitmap on every
 * property read. Each property passes its own name to GetImage, which builds the resource name
 * from it and falls back to the blank image when no resource of that name exists.
 */
using System.IO;

namespace NORDENIX.UI.Properties
{
    /// <summary>
    /// The images the program names. Each is read from the embedded Images\&lt;name&gt;.png; an
    /// image without its own art gets the blank placeholder Images\blank.png.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Returns a copy of the decoded image, so the result no longer depends on the resource
        /// stream, which GDI+ would otherwise need kept open. The stream and the first bitmap are
        /// disposed here.
        /// </summary>
        private static Bitmap GetImage(string name)
        {
            Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("NORDENIX.UI.Properties.Images." + name + ".png")
                ?? typeof(Resources).Assembly.GetManifestResourceStream("NORDENIX.UI.Properties.Images.blank.png");
            using (stream)
            using (Bitmap bitmap = new Bitmap(stream))
                return new Bitmap(bitmap);
        }

        /// <summary>
        /// nameof keeps each property's name and its resource name the same. Because every read
        /// makes a new Bitmap, the caller owns the image it gets.
        /// </summary>
        internal static Bitmap icon_bold => GetImage(nameof(icon_bold));
        internal static Bitmap icon_centeralign => GetImage(nameof(icon_centeralign));
        internal static Bitmap icon_checked => GetImage(nameof(icon_checked));
        internal static Bitmap icon_checked_disabled => GetImage(nameof(icon_checked_disabled));
        internal static Bitmap icon_download => GetImage(nameof(icon_download));
        internal static Bitmap icon_font => GetImage(nameof(icon_font));
        internal static Bitmap icon_italic => GetImage(nameof(icon_italic));
        internal static Bitmap icon_leftalign => GetImage(nameof(icon_leftalign));
        internal static Bitmap icon_report => GetImage(nameof(icon_report));
        internal static Bitmap icon_rightalign => GetImage(nameof(icon_rightalign));
        internal static Bitmap icon_textcolor => GetImage(nameof(icon_textcolor));
        internal static Bitmap icon_unchecked => GetImage(nameof(icon_unchecked));
        internal static Bitmap icon_unchecked_disabled => GetImage(nameof(icon_unchecked_disabled));
        internal static Bitmap icon_underline => GetImage(nameof(icon_underline));
        internal static Bitmap icon_upload => GetImage(nameof(icon_upload));
        internal static Bitmap msgbox_information => GetImage(nameof(msgbox_information));
        internal static Bitmap msgbox_warning => GetImage(nameof(msgbox_warning));
    }
}
