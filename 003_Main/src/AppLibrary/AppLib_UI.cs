/*
 * Builds the tool bar buttons that the screens share. Each button's name, caption and image come
 * from its BtnList value, and its size and place follow a fixed grid of cells. CreateButtons
 * indexes the two string tables by the enum's integer value, so the tables and the image switch
 * follow BtnList's order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common.Define;

namespace Main.AppLibrary
{
    /// <summary>Helpers the screens share to build their tool bars and grids.</summary>
    public static partial class AppLib_UI
    {
        /// <summary>
        /// Size of a button in pixels, which is also the size of one grid cell. BasePanelForm sizes
        /// its tool bar to two rows of this height.
        /// </summary>
        public const int BUTTON_WIDTH = 80;
        public const int BUTTON_HEIGHT = 38;

        /// <summary>
        /// Control names by BtnList position. ButtonNames holds the captions for the same
        /// positions; both tables have eleven entries in the same order.
        /// </summary>
        private static readonly string[] ButtonIds = { "btnHome", "btnBack", "btnSave", "btnReset", "btnHelp", "btnFavorites", "btnPrint", "btnExcel", "btnUp", "btnDown", "btnKey_code" };
        private static readonly string[] ButtonNames = { "HOME", "BACK", "SAVE", "RESET", "HELP", "FAVORITE", "PRINT", "EXCEL", "UP", "DOWN", "KEY CODE" };

        private static Image ButtonImage(ConstDefine.BtnList _btn)
        {
            // Values without a case of their own get the key code image.
            switch (_btn)
            {
                case ConstDefine.BtnList.Home: return Properties.Resources.Col_home;
                case ConstDefine.BtnList.Back: return Properties.Resources.Col_back;
                case ConstDefine.BtnList.Save: return Properties.Resources.Col_save;
                case ConstDefine.BtnList.Update: return Properties.Resources.Col_reset;
                case ConstDefine.BtnList.Help: return Properties.Resources.Col_help;
                case ConstDefine.BtnList.Favorite: return Properties.Resources.Col_favorite;
                case ConstDefine.BtnList.Print: return Properties.Resources.Col_print;
                case ConstDefine.BtnList.Excel: return Properties.Resources.Col_excel;
                case ConstDefine.BtnList.Up: return Properties.Resources.Col_up;
                case ConstDefine.BtnList.Down: return Properties.Resources.Col_down;
                default: return Properties.Resources.keycode;
            }
        }

        /// <summary>
        /// Puts a tool bar button in cell (_col, _row) of the panel; its name is the button's, so a
        /// blank image still shows what it does.
        /// </summary>
        public static Button CreateButtons(Control _parent, int _col, int _row, ConstDefine.BtnList _btn, EventHandler _click, EventHandler _enter = null, EventHandler _leave = null)
        {
            Button button = new Button();
            // A value outside 0–10 throws here, before any handler is hooked or the button is
            // added.
            button.Name = ButtonIds[(int)_btn];
            button.Text = ButtonNames[(int)_btn];
            button.Image = ButtonImage(_btn);
            // Overlay draws the caption and the image in the same area, one over the other.
            button.TextImageRelation = TextImageRelation.Overlay;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.Size = new Size(BUTTON_WIDTH, BUTTON_HEIGHT);
            // Example: column 2, row 1 puts the button at (160, 38).
            button.Location = new Point(_col * BUTTON_WIDTH, _row * BUTTON_HEIGHT);
            button.Click += _click;
            // The hover handlers are optional and are hooked only when given.
            if (_enter != null) button.MouseEnter += _enter;
            if (_leave != null) button.MouseLeave += _leave;
            // The button is added to the parent last, so it appears fully set up.
            _parent.Controls.Add(button);
            return button;
        }
    }
}
