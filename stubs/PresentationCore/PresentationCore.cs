// A stand-in for WPF's PresentationCore (not in mono), so view models can run in tests under mono
// and 008's DTOs (department colours) in the program. Only the types they touch there; on Windows
// the real WPF is used.
using System;

namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed
    }

    /// <summary>
    /// A process-wide text clipboard.
    /// </summary>
    public static class Clipboard
    {
        /// <summary>
        /// The text lives only in this process and starts as an empty string, unlike WPF, whose
        /// Clipboard reads and writes the system clipboard that other programs share.
        /// </summary>
        private static string sText = "";

        public static void SetText(string pText)
        {
            sText = pText ?? throw new ArgumentNullException(nameof(pText));
        }

        public static string GetText()
        {
            return sText;
        }
    }
}

namespace System.Windows.Input
{
    /// <summary>
    /// WPF raises RequerySuggested on input; here only InvalidateRequerySuggested raises it.
    /// </summary>
    public static class CommandManager
    {
        public static event EventHandler RequerySuggested;

        public static void InvalidateRequerySuggested()
        {
            RequerySuggested?.Invoke(null, EventArgs.Empty);
        }
    }
}

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte pA, byte pR, byte pG, byte pB)
        {
            return new Color { A = pA, R = pR, G = pG, B = pB };
        }

        public override string ToString()
        {
            return $"#{A:X2}{R:X2}{G:X2}{B:X2}";
        }
    }

    /// <summary>
    /// Reads a colour as Color.ToString writes it ("#AARRGGBB"), the only form 008's DTOs store;
    /// null for null.
    /// </summary>
    public class ColorConverter
    {
        public static object ConvertFromString(string pValue)
        {
            if (pValue == null) return null;
            uint argb;
            // Only the nine-character #AARRGGBB form is read, and named colours and the #RGB,
            // #ARGB and #RRGGBB forms throw FormatException here, unlike WPF's ColorConverter,
            // which accepts them.
            if (pValue.Length != 9 || pValue[0] != '#' || !uint.TryParse(pValue.Substring(1), Globalization.NumberStyles.HexNumber, null, out argb))
                throw new FormatException("Token is not valid: " + pValue);
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
    }

    /// <summary>
    /// The named colours the view models use, with WPF's values.
    /// </summary>
    public static class Colors
    {
        public static Color Black => Color.FromArgb(255, 0, 0, 0);
        public static Color White => Color.FromArgb(255, 255, 255, 255);
        public static Color Red => Color.FromArgb(255, 255, 0, 0);
        public static Color Green => Color.FromArgb(255, 0, 128, 0);
        public static Color LightGreen => Color.FromArgb(255, 144, 238, 144);
        public static Color DarkGreen => Color.FromArgb(255, 0, 100, 0);
        public static Color Yellow => Color.FromArgb(255, 255, 255, 0);
        public static Color DeepPink => Color.FromArgb(255, 255, 20, 147);
        public static Color OrangeRed => Color.FromArgb(255, 255, 69, 0);
        public static Color IndianRed => Color.FromArgb(255, 205, 92, 92);
        public static Color Aquamarine => Color.FromArgb(255, 127, 255, 212);
        public static Color Bisque => Color.FromArgb(255, 255, 228, 196);
        public static Color Blue => Color.FromArgb(255, 0, 0, 255);
        public static Color BlueViolet => Color.FromArgb(255, 138, 43, 226);
        public static Color Brown => Color.FromArgb(255, 165, 42, 42);
        public static Color DarkGray => Color.FromArgb(255, 169, 169, 169);
        public static Color DarkKhaki => Color.FromArgb(255, 189, 183, 107);
        public static Color DarkOrchid => Color.FromArgb(255, 153, 50, 204);
        public static Color DarkTurquoise => Color.FromArgb(255, 0, 206, 209);
        public static Color DodgerBlue => Color.FromArgb(255, 30, 144, 255);
        public static Color Fuchsia => Color.FromArgb(255, 255, 0, 255);
        public static Color Gainsboro => Color.FromArgb(255, 220, 220, 220);
        public static Color Gold => Color.FromArgb(255, 255, 215, 0);
        public static Color GreenYellow => Color.FromArgb(255, 173, 255, 47);
        public static Color LightSalmon => Color.FromArgb(255, 255, 160, 122);
        public static Color LightSlateGray => Color.FromArgb(255, 119, 136, 153);
        public static Color YellowGreen => Color.FromArgb(255, 154, 205, 50);
        public static Color CadetBlue => Color.FromArgb(255, 95, 158, 160);
        public static Color CornflowerBlue => Color.FromArgb(255, 100, 149, 237);
        public static Color DarkOliveGreen => Color.FromArgb(255, 85, 107, 47);
        public static Color DeepSkyBlue => Color.FromArgb(255, 0, 191, 255);
        public static Color ForestGreen => Color.FromArgb(255, 34, 139, 34);
        public static Color LightBlue => Color.FromArgb(255, 173, 216, 230);
        public static Color Magenta => Color.FromArgb(255, 255, 0, 255);
        public static Color MediumBlue => Color.FromArgb(255, 0, 0, 205);
        public static Color Orange => Color.FromArgb(255, 255, 165, 0);
        public static Color Wheat => Color.FromArgb(255, 245, 222, 179);
        public static Color Transparent => Color.FromArgb(0, 255, 255, 255);
    }

    public abstract class Brush
    {
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color pColor)
        {
            Color = pColor;
        }

        public Color Color { get; set; }
    }

    public abstract class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// An image from a URI (storage icons); it is not decoded here, only its source is kept.
    /// </summary>
    public sealed class BitmapImage : ImageSource
    {
        public BitmapImage(Uri pUriSource)
        {
            UriSource = pUriSource ?? throw new ArgumentNullException(nameof(pUriSource));
        }

        public Uri UriSource { get; set; }
    }
}
