/*
 * Holds the chosen look and language as static state shared by all screens. Field initializers
 * give the defaults, Load overwrites them from the FORM section of the ini file, and the SetTheme
 * methods push font and colours onto controls and grids. SetLanguage rewrites DescList's public
 * static string fields through reflection. It keeps a copy of their first values, so every switch
 * starts from those again. Program calls Load before it creates the main window, so the values are
 * in place when the window and its screens read them.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Main.Initialization;
using Main.Resources.Language;

namespace Main.MainForm
{
    /// <summary>
    /// The look chosen in the settings (font, colours, grid style, language), loaded from the ini file
    /// at start and applied to every screen.
    /// </summary>
    public static class ThemeInfo
    {
        public static string FontName = "Calibri";
        public static float FontSize = 9f;
        public static int FontColorR, FontColorG, FontColorB;
        public static int BackColorR = 235, BackColorG = 235, BackColorB = 235;
        public static string viewStyle = "NONE";
        public static bool FormFullscreen;
        public static string Language = "ENGLISH";

        /// <summary>Reads the FORM section of the settings and sets the language.</summary>
        public static void Load()
        {
            FontName = InitIni.GetIniValue("FORM", "FONTNAME");
            // The numbers are parsed with the current culture, so the decimal separator in
            // FONTSIZE must match the machine's. A null value gives 0, and non-numeric text throws
            // FormatException.
            FontSize = Convert.ToSingle(InitIni.GetIniValue("FORM", "FONTSIZE"));
            FontColorR = Convert.ToInt32(InitIni.GetIniValue("FORM", "FONTCOLOR_R"));
            FontColorG = Convert.ToInt32(InitIni.GetIniValue("FORM", "FONTCOLOR_G"));
            FontColorB = Convert.ToInt32(InitIni.GetIniValue("FORM", "FONTCOLOR_B"));
            BackColorR = Convert.ToInt32(InitIni.GetIniValue("FORM", "BACKCOLOR_R"));
            BackColorG = Convert.ToInt32(InitIni.GetIniValue("FORM", "BACKCOLOR_G"));
            BackColorB = Convert.ToInt32(InitIni.GetIniValue("FORM", "BACKCOLOR_B"));
            viewStyle = InitIni.GetIniValue("FORM", "VIEWSTYLE");
            SetLanguage(InitIni.GetIniValue("FORM", "LANGUAGE"));
        }

        /// <summary>
        /// Each read builds a new opaque colour from the three components. Color.FromArgb throws if
        /// any component is outside 0–255.
        /// </summary>
        public static Color FontColor { get { return Color.FromArgb(FontColorR, FontColorG, FontColorB); } }
        public static Color BackColor { get { return Color.FromArgb(BackColorR, BackColorG, BackColorB); } }

        /// <summary>
        /// Switches the texts of DescList: the English texts first, then those of Language\LANGUAGE.txt
        /// beside the program where that file exists.
        /// </summary>
        public static void SetLanguage(string _language)
        {
            Language = _language;
            FieldInfo[] fields = typeof(DescList).GetFields(BindingFlags.Public | BindingFlags.Static);
            // Only the first call captures the English texts, so it must run before any DescList
            // text has been changed.
            if (english == null)
            {
                english = new string[fields.Length];
                for (int i = 0; i < fields.Length; i++) english[i] = (string)fields[i].GetValue(null);
            }
            // Resetting to English before reading the file means any key missing from the file
            // shows English, not the previous language's text.
            for (int i = 0; i < fields.Length; i++) fields[i].SetValue(null, english[i]);
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", _language + ".txt");
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                // A line such as HOME=Start sets DescList.HOME. The name is trimmed, but the value
                // after the first '=' is kept exactly, spaces included. Lines without '=', lines
                // starting with '=', and unknown names are skipped.
                int eq = line.IndexOf('=');
                FieldInfo field = eq > 0 ? typeof(DescList).GetField(line.Substring(0, eq).Trim()) : null;
                if (field != null) field.SetValue(null, line.Substring(eq + 1));
            }
        }
        /// <summary>
        /// This is null until the first SetLanguage call. Its entries are indexed in the same order
        /// as the reflected fields.
        /// </summary>
        private static string[] english;

        /// <summary>Gives a control and all its children the chosen font and colours.</summary>
        public static void SetThemeAllControls(Control _ctrl)
        {
            // A new Font is made for each control. Grids are handed to SetThemeDataGridView, and
            // their children are not visited.
            _ctrl.Font = new Font(FontName, FontSize);
            _ctrl.ForeColor = FontColor;
            _ctrl.BackColor = BackColor;
            foreach (Control child in _ctrl.Controls)
            {
                if (child is DataGridView)
                    SetThemeDataGridView((DataGridView)child);
                else
                    SetThemeAllControls(child);
            }
        }

        /// <summary>
        /// For grids, only the font, background and text colour of the cells and column headers are
        /// set.
        /// </summary>
        public static void SetThemeDataGridView(DataGridView _dgv)
        {
            _dgv.Font = new Font(FontName, FontSize);
            _dgv.BackgroundColor = BackColor;
            _dgv.DefaultCellStyle.ForeColor = FontColor;
            _dgv.ColumnHeadersDefaultCellStyle.ForeColor = FontColor;
        }

        /// <summary>Sets the grid's cell borders from the VIEWSTYLE setting, e.g. "RAISED HORIZONTAL".</summary>
        public static void SetDataGridViewStyle(DataGridView _dgv)
        {
            DataGridViewCellBorderStyle style;
            // Spaces are removed and case is ignored, so "RAISED HORIZONTAL" matches
            // RaisedHorizontal and "NONE" matches None. An empty or unknown value gives Single.
            string name = (viewStyle ?? "").Replace(" ", "");
            if (!Enum.TryParse(name, true, out style))
                style = DataGridViewCellBorderStyle.Single;
            _dgv.CellBorderStyle = style;
        }

        /// <summary>
        /// Only direct children change; the control itself and deeper descendants keep their
        /// visibility.
        /// </summary>
        public static void SetAllControlsVisible(Control _ctrl, bool _visible)
        {
            foreach (Control child in _ctrl.Controls)
            {
                child.Visible = _visible;
            }
        }
    }
}
