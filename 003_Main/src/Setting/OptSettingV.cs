/*
 * Loads language, website, font, font color, back color and view style from the INI file into
 * controls and private fields, lets the user change them, and writes them back on Save. The font
 * and color pickers and the reset button change only the private fields and preview boxes. Nothing
 * reaches the INI file or ThemeInfo until btnSave_Click runs. Save also applies the language
 * through ThemeInfo and asks the main form to rename its menus and redraw the current view.
 * Toolbar buttons are created at runtime on splitContainer1.Panel1, each with hover handlers that
 * swap between two images, and ProcessCmdKey adds F1 and Ctrl+Back shortcuts.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Common.Define;
using Main.AppLibrary;
using Main.MainForm;
using Main.Resources.Language;
using Main.Initialization;
using Main.BaseForm;

namespace Main.Setting
{
    public partial class OptSettingV : BasePanelForm
    {
        /// <summary>
        /// Host form used for navigation, favorites, menu renaming and centring the help window.
        /// </summary>
        private MainFormV mainFormV;

        public static event EventHandler _show;

        /// <summary>
        /// The pending font choice. It starts from the INI file, changes through btnFont_Click or
        /// reset, and is written back only by Save.
        /// </summary>
        private string fontName;
        private float fontSize;
        /// <summary>
        /// Pending RGB components, each 0–255. They are filled from the INI file or a color dialog
        /// and saved only by Save.
        /// </summary>
        private int backColorR;
        private int backColorG;
        private int backColorB;
        private int fontColorR;
        private int fontColorG;
        private int fontColorB;

        /// <summary>
        /// Toolbar buttons are kept in fields so the hover handlers can swap their images.
        /// </summary>
        private Button Back;
        private Button Save;
        private Button Reset;
        private Button Help;
        private Button Favorite;

        /// <summary>
        /// mainFormV is assigned after InitializeView runs, so InitializeView must not use it.
        /// </summary>
        public OptSettingV(MainFormV _mainFormV)
        {
            InitializeComponent();
            InitializeView();

            mainFormV = _mainFormV;
        }

        void InitializeView()
        {
            ThemeInfo.SetThemeAllControls(pnlMain);

            int i = 0;
            int k = 0;

            // The post-increments pass the position pairs (0,0), (1,0), (2,0) and (3,0) for Back,
            // Save, Reset and Help, then (3,1) for Favorite. Reset is created with BtnList.Update
            // and wired to btnUpdate_Click.
            Back = AppLib_UI.CreateButtons(splitContainer1.Panel1, i++, k, ConstDefine.BtnList.Back, btnBack_Click, btnBack_MouseEnter, btnBack_MouseLeave);
            Save = AppLib_UI.CreateButtons(splitContainer1.Panel1, i++, k, ConstDefine.BtnList.Save, btnSave_Click, btnSave_MouseEnter, btnSave_MouseLeave);
            Reset = AppLib_UI.CreateButtons(splitContainer1.Panel1, i++, k, ConstDefine.BtnList.Update, btnUpdate_Click, btnReset_MouseEnter, btnReset_MouseLeave);
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, i, k++, ConstDefine.BtnList.Help, btnHelp_Click, btnHelp_MouseEnter, btnHelp_MouseLeave);
            Favorite = AppLib_UI.CreateButtons(splitContainer1.Panel1, i, k++, ConstDefine.BtnList.Favorite, btnFavor_Click, btnFavor_MouseEnter, btnFavor_MouseLeave);

            btnFont.Image = Properties.Resources.font;
            btnFont.Click += new EventHandler(btnFont_Click);
            btnFontColor.Image = Properties.Resources.fontcolor;
            btnFontColor.Click += new EventHandler(btnFontColor_Click);
            btnBackColor.Image = Properties.Resources.backcolor;
            btnBackColor.Click += new EventHandler(btnBackColor_Click);

            // These boxes only preview the current values. The values change solely through the
            // picker buttons and reset.
            txtFont.Enabled = false;
            txtBackColor.Enabled = false;
            txtFontColor.Enabled = false;

            String[] languages = new String[] { "ENGLISH", "ENGLISH_UK", "SWEDISH", "NORWEGIAN", "FINNISH", "DUTCH", "GERMAN", "ARABIC" };

            cmbLanguage.Items.AddRange(languages);
            // The combo lists only these eight names, so the stored LANGUAGE value can appear only
            // if it matches one of them.
            cmbLanguage.Text = InitIni.GetIniValue("FORM", "LANGUAGE");

            fontName = InitIni.GetIniValue("FORM", "FONTNAME");
            // The numeric INI values pass through Convert, so a non-numeric entry makes the
            // constructor throw.
            fontSize = Convert.ToSingle(InitIni.GetIniValue("FORM", "FONTSIZE"));
            txtFont.Text = String.Format("{0}, {1}pt", fontName, fontSize.ToString());

            txtWebsite.Text = InitIni.GetIniValue("VERSION_INFO", "WEBSITE");

            fontColorR = Convert.ToInt32(InitIni.GetIniValue("FORM", "FONTCOLOR_R"));
            fontColorG = Convert.ToInt32(InitIni.GetIniValue("FORM", "FONTCOLOR_G"));
            fontColorB = Convert.ToInt32(InitIni.GetIniValue("FORM", "FONTCOLOR_B"));

            // Color.FromArgb throws if any stored component lies outside 0–255.
            Color fontColor = Color.FromArgb(fontColorR, fontColorG, fontColorB);
            txtFontColor.BackColor = fontColor;

            backColorR = Convert.ToInt32(InitIni.GetIniValue("FORM", "BACKCOLOR_R"));
            backColorG = Convert.ToInt32(InitIni.GetIniValue("FORM", "BACKCOLOR_G"));
            backColorB = Convert.ToInt32(InitIni.GetIniValue("FORM", "BACKCOLOR_B"));

            Color backColor = Color.FromArgb(backColorR, backColorG, backColorB);
            txtBackColor.BackColor = backColor;

            //View Style Combo Box
            String[] viewStyle = new String[] { "NONE", "RAISED", "RAISED HORIZONTAL", "RAISED VERTICAL", "SINGLE", "SINGLE HORIZONTAL", "SINGLE VERTICAL", "SUNKEN", "SUNKEN HORIZONTAL", "SUNKEN VERTICAL" };
            cmbViewStyle.Items.AddRange(viewStyle);
            cmbViewStyle.Text = InitIni.GetIniValue("FORM", "VIEWSTYLE");
            // End

            lblLanguage.Text = DescList.LANGUAGE;
            lblWebsite.Text = DescList.WEBSITE;
        }

        #region Button Action Events

        /// <summary>
        /// Each button has an Enter/Leave pair. Enter shows one image and Leave restores the Col_
        /// variant.
        /// </summary>
        private void btnBack_MouseEnter(object sender, EventArgs e)
        {
            Back.Image = Properties.Resources.back;
        }
        private void btnBack_MouseLeave(object sender, EventArgs e)
        {
            Back.Image = Properties.Resources.Col_back;
        }

        private void btnSave_MouseEnter(object sender, EventArgs e)
        {
            Save.Image = Properties.Resources.save;
        }
        private void btnSave_MouseLeave(object sender, EventArgs e)
        {
            Save.Image = Properties.Resources.Col_save;
        }

        private void btnReset_MouseEnter(object sender, EventArgs e)
        {
            Reset.Image = Properties.Resources.reset;
        }
        private void btnReset_MouseLeave(object sender, EventArgs e)
        {
            Reset.Image = Properties.Resources.Col_reset;
        }

        private void btnHelp_MouseEnter(object sender, EventArgs e)
        {
            Help.Image = Properties.Resources.help;
        }
        private void btnHelp_MouseLeave(object sender, EventArgs e)
        {
            Help.Image = Properties.Resources.Col_help;
        }

        private void btnFavor_MouseEnter(object sender, EventArgs e)
        {
            Favorite.Image = Properties.Resources.favorite;
        }
        private void btnFavor_MouseLeave(object sender, EventArgs e)
        {
            Favorite.Image = Properties.Resources.Col_favorite;
        }

        #endregion

        #region Click Action Events

        private void btnHome_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        /// <summary>
        /// Does nothing if the current view is already a favorite. Otherwise it stores the view and
        /// refreshes the favorites tree.
        /// </summary>
        private void btnFavor_Click(object sender, EventArgs e)
        {
            //Set Favorite
            if (MainFormM.SearchFavorite(mainFormV.CurrentView))
                return;

            MainFormM.InsertFavorite(mainFormV.CurrentView);
            mainFormV.Controller.UpdateFavorTreeview();
        }

        /// <summary>
        /// Persists every pending value to the INI file and copies the colors and view style into
        /// ThemeInfo.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            //OPT
            InitIni.SetIniValue("FORM", "LANGUAGE", cmbLanguage.Text);
            InitIni.SetIniValue("FORM", "BACKCOLOR_R", backColorR.ToString());
            InitIni.SetIniValue("FORM", "BACKCOLOR_G", backColorG.ToString());
            InitIni.SetIniValue("FORM", "BACKCOLOR_B", backColorB.ToString());
            ThemeInfo.BackColorR = backColorR;
            ThemeInfo.BackColorG = backColorG;
            ThemeInfo.BackColorB = backColorB;

            InitIni.SetIniValue("FORM", "FONTCOLOR_R", fontColorR.ToString());
            InitIni.SetIniValue("FORM", "FONTCOLOR_G", fontColorG.ToString());
            InitIni.SetIniValue("FORM", "FONTCOLOR_B", fontColorB.ToString());
            ThemeInfo.FontColorR = fontColorR;
            ThemeInfo.FontColorG = fontColorG;
            ThemeInfo.FontColorB = fontColorB;

            InitIni.SetIniValue("FORM", "FONTNAME", fontName);
            InitIni.SetIniValue("FORM", "FONTSIZE", fontSize.ToString());

            InitIni.SetIniValue("FORM", "VIEWSTYLE", cmbViewStyle.Text);

            InitIni.SetIniValue("VERSION_INFO", "WEBSITE", txtWebsite.Text);

            ThemeInfo.viewStyle = cmbViewStyle.Text;

            Color fontColor = Color.FromArgb(fontColorR, fontColorG, fontColorB);
            txtFontColor.BackColor = fontColor;

            // The language label and the favorites root node are relabelled from DescList only
            // after SetLanguage has run.
            ThemeInfo.SetLanguage(cmbLanguage.Text);

            lblLanguage.Text = DescList.LANGUAGE;

            mainFormV.RenameMenuStrip();
            mainFormV.TreeFavor.Nodes[0].Text = DescList.FAVORITES;
            // Redraws the current view after the menu strip has been renamed and the theme values
            // have been updated.
            mainFormV.ShowCurrentView();

            MainFormV.ShowMsgBox(DescList.MSG_SAVED, DescList.SAVE, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Restores fixed values in the panel only: language GERMAN, back color 235,235,235, black
        /// font and Calibri 9pt. View style and website are left unchanged, and nothing is
        /// persisted until Save.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            cmbLanguage.Text = "GERMAN";

            backColorR = 235;
            backColorG = 235;
            backColorB = 235;
            Color backColor = Color.FromArgb(backColorR, backColorG, backColorB);
            txtBackColor.BackColor = backColor;

            fontColorR = 0;
            fontColorG = 0;
            fontColorB = 0;
            Color fontColor = Color.FromArgb(fontColorR, fontColorG, fontColorB);
            txtFontColor.BackColor = fontColor;

            fontName = "Calibri";
            fontSize = 9f;
            // With these values the text reads "Calibri, 9pt".
            txtFont.Text = String.Format("{0}, {1}pt", fontName, fontSize);
        }

        /// <summary>
        /// If the dialog is cancelled, the font fields stay unchanged. After OK, the preview box
        /// also renders in the chosen font.
        /// </summary>
        private void btnFont_Click(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();

            DialogResult dr = fd.ShowDialog();

            if(dr == DialogResult.OK)
            {
                Font selected = fd.Font;

                fontName = selected.Name;
                fontSize = selected.Size;
                txtFont.Text = String.Format("{0}, {1}pt", selected.Name, selected.Size);
                txtFont.Font = selected;
            }
        }

        private void btnFontColor_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();

            if (cd.ShowDialog() != DialogResult.OK)
                return;

            Color rgb;
            Color input = cd.Color;
            // Rebuilding the color from R, G and B alone gives an opaque color with alpha 255.
            // Only these three components are kept for saving.
            rgb = Color.FromArgb(input.R, cd.Color.G, cd.Color.B);

            txtFontColor.BackColor = rgb;

            fontColorR = cd.Color.R;
            fontColorG = cd.Color.G;
            fontColorB = cd.Color.B;
        }

        private void btnBackColor_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();

            if (cd.ShowDialog() != DialogResult.OK)
                return;

            Color rgb;
            Color input = cd.Color;
            // Same steps as the font color picker, but applied to the back-color fields and
            // preview.
            rgb = Color.FromArgb(input.R, cd.Color.G, cd.Color.B);

            txtBackColor.BackColor = rgb;

            backColorR = cd.Color.R;
            backColorG = cd.Color.G;
            backColorB = cd.Color.B;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpV_Show();
        }

        private void HelpV_Show()
        {
            // Centres the help window on the main form. For example, a form at X 100 with width
            // 800 gives x = 100 + 400 = 500.
            int x = MainFormV.CurrentLocationX + (MainFormV.CurrentWidth / 2);
            int y = MainFormV.CurrentLocationY + (MainFormV.CurrentHeight / 2);

            HelpV help = new HelpV(mainFormV.CurrentView.ToString(), x, y);
            help.Show();
        }
        #endregion

        #region Short cut keys

        /// <summary>
        /// F1 opens help and still passes the key on to the base class.
        /// </summary>
        protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Help & F1, Back & Ctrl + Back

            if (keyData == Keys.F1)
            {
                HelpV_Show();
            }

            // Removing the Control flag leaves Back for both Back and Ctrl+Back. The check below
            // accepts only the Ctrl+Back case, so a plain Back goes to the base class. A
            // combination such as Shift+Ctrl+Back keeps Shift, does not equal Back, and is not
            // handled here.
            Keys modifier = keyData & ~Keys.Control;

            switch (modifier)
            {
                case Keys.Back://Back
                    if ((keyData & Keys.Control) != 0)
                    {
                        mainFormV.ShowChildForm(MainFormV.FormList.Home);
                        // Returning true consumes Ctrl+Back so no other control receives it.
                        return true;
                    }
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
    }
}
