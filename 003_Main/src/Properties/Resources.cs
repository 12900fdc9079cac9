/*
 * Every image property calls Get with its own name, and Get looks for a PNG of that name in the
 * Images folder under the application base directory. A property builds a new Bitmap on each read,
 * because nothing is cached. Two reads therefore give two separate objects, and the caller owns
 * and disposes whichever one it receives.
 */
using System.Drawing;

namespace Main.Properties
{
    /// <summary>
    /// The program's images. No art ships with the tool, so each is a blank placeholder of the
    /// button size; a PNG of the same name in Images\ beside the program is used where it exists.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The file check runs again on every call, so a PNG added while the program runs is picked
        /// up on the next read.
        /// </summary>
        private static Bitmap Get(string name)
        {
            // For the name "up" the path is BaseDirectory/Images/up.png, and whether a differently
            // cased file name matches depends on the file system.
            string file = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Images", name + ".png");
            // A Bitmap loaded from a file keeps that file open until it is disposed. The fallback
            // 32 by 32 bitmap is fully transparent.
            return System.IO.File.Exists(file) ? new Bitmap(file) : new Bitmap(32, 32);
        }

        internal static Bitmap back { get { return Get("back"); } }
        internal static Bitmap save { get { return Get("save"); } }
        internal static Bitmap reset { get { return Get("reset"); } }
        internal static Bitmap help { get { return Get("help"); } }
        internal static Bitmap favorite { get { return Get("favorite"); } }
        internal static Bitmap home { get { return Get("home"); } }
        internal static Bitmap print { get { return Get("print"); } }
        internal static Bitmap excel { get { return Get("excel"); } }
        internal static Bitmap up { get { return Get("up"); } }
        internal static Bitmap down { get { return Get("down"); } }
        internal static Bitmap code { get { return Get("code"); } }
        internal static Bitmap keycode { get { return Get("keycode"); } }
        internal static Bitmap font { get { return Get("font"); } }
        internal static Bitmap fontcolor { get { return Get("fontcolor"); } }
        internal static Bitmap backcolor { get { return Get("backcolor"); } }
        internal static Bitmap serial { get { return Get("serial"); } }
        internal static Bitmap ethernet { get { return Get("ethernet"); } }
        internal static Bitmap leftTop { get { return Get("leftTop"); } }
        internal static Bitmap centerTop { get { return Get("centerTop"); } }
        internal static Bitmap rightTop { get { return Get("rightTop"); } }
        internal static Bitmap leftMid { get { return Get("leftMid"); } }
        internal static Bitmap centerMid { get { return Get("centerMid"); } }
        internal static Bitmap rightMid { get { return Get("rightMid"); } }
        internal static Bitmap leftBottom { get { return Get("leftBottom"); } }
        internal static Bitmap centerBottom { get { return Get("centerBottom"); } }
        internal static Bitmap rightBottom { get { return Get("rightBottom"); } }
        /// <summary>
        /// The Col_ images are separate files with their own names, and each falls back on its own
        /// when its file is missing.
        /// </summary>
        internal static Bitmap Col_back { get { return Get("Col_back"); } }
        internal static Bitmap Col_save { get { return Get("Col_save"); } }
        internal static Bitmap Col_reset { get { return Get("Col_reset"); } }
        internal static Bitmap Col_help { get { return Get("Col_help"); } }
        internal static Bitmap Col_favorite { get { return Get("Col_favorite"); } }
        internal static Bitmap Col_home { get { return Get("Col_home"); } }
        internal static Bitmap Col_print { get { return Get("Col_print"); } }
        internal static Bitmap Col_excel { get { return Get("Col_excel"); } }
        internal static Bitmap Col_up { get { return Get("Col_up"); } }
        internal static Bitmap Col_down { get { return Get("Col_down"); } }
    }
}
