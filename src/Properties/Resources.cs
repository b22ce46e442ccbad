using System.Drawing;

namespace Timer.Properties
{
    /* RESOURCES
     * The program's images. The art is missing: each image is a blank placeholder of the
     * icon's size (see README).
     */

    internal static class Resources
    {
        internal static Bitmap img_information_icon { get { return CreatePlaceholder(32); } }
        internal static Bitmap img_confirmation_icon { get { return CreatePlaceholder(32); } }
        internal static Bitmap img_warning_icon { get { return CreatePlaceholder(32); } }
        internal static Bitmap img_error_icon { get { return CreatePlaceholder(32); } }
        internal static Bitmap img_supervisorlocked { get { return CreatePlaceholder(16); } }
        internal static Bitmap img_locked { get { return CreatePlaceholder(16); } }
        internal static Bitmap img_connected { get { return CreatePlaceholder(16); } }

        // A blank, transparent image
        private static Bitmap CreatePlaceholder(int iSize)
        {
            return new Bitmap(iSize, iSize);
        }
    }
}
