/*
 * Lets the user collect image files in a list, pick one, and have ImageLogoC convert it to a
 * 384x192 logo. Each list row carries texts read back by position: the full path at subitem 3 and
 * an id at subitem 4. Selecting a row loads the file into pbSrc and converts it. Changing the
 * sharpen choice or the trackbar converts again. Saving calls UpdateData then ImageSave, and the
 * transfer button calls UpdateData then ImageDown.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Main.AppLibrary;
using Main.BaseForm;
using Main.MainForm;
using BtnList = Common.Define.ConstDefine.BtnList;

namespace Main.Program
{
    /// <summary>
    /// The receipt logo screen: open images into the list, convert the selected one (sharpen,
    /// brightness) to the register's 384x192 monochrome logo, save it as header (USERPRE.Img) and/or
    /// footer (USERPOST.Img) and send it to the register.
    /// </summary>
    public class ImageLogoV : BasePanelForm
    {
        /// <summary>
        /// These size both picture boxes and are passed as the target size of every conversion.
        /// </summary>
        public const int LOGO_WIDTH = 384, LOGO_HEIGHT = 192;
        public MainFormV mainFormV;
        public ListView lvImgList = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, Dock = DockStyle.Left, Width = 380, HideSelection = false };
        public CheckBox chkPreImg = new CheckBox { Text = "HEADER (USERPRE)", Location = new Point(10, 10), Width = 180 };
        public CheckBox chkPostImg = new CheckBox { Text = "FOOTER (USERPOST)", Location = new Point(200, 10), Width = 180 };
        public ComboBox cmbSharpen = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(10, 40), Width = 150 };
        /// <summary>
        /// Its value (0–100, starting at 50) goes to the conversion as a parameter. Each change
        /// converts again.
        /// </summary>
        public TrackBar trackBar1 = new TrackBar { Minimum = 0, Maximum = 100, Value = 50, Location = new Point(170, 35), Width = 200 };
        public PictureBox pbSrc = new PictureBox { Location = new Point(10, 90), Size = new Size(LOGO_WIDTH, LOGO_HEIGHT), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
        public PictureBox pbDest = new PictureBox { Location = new Point(10, 300), Size = new Size(LOGO_WIDTH, LOGO_HEIGHT), BorderStyle = BorderStyle.FixedSingle };
        public string filePath = "";
        internal ImageLogoC Controller;

        public ImageLogoV(MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;
            Controller = new ImageLogoC(this, mainFormV.selectedEcr);
            Panel right = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            right.Controls.AddRange(new Control[] { chkPreImg, chkPostImg, cmbSharpen, trackBar1, pbSrc, pbDest });
            splitContainer1.Panel2.Controls.Add(right);
            splitContainer1.Panel2.Controls.Add(lvImgList);
            ThemeInfo.SetThemeAllControls(pnlMain);
            // The value-changed check does nothing here. The direction argument is not used: both
            // transfer directions run UpdateData and then ImageDown.
            EditViews.AddButtons(this, mainFormV, () => { }, () => { Controller.UpdateData(); Controller.ImageSave(); }, d => { Controller.UpdateData(); Controller.ImageDown(); });
            AppLib_UI.CreateButtons(splitContainer1.Panel1, 7, 0, BtnList.KeyCode, (s, e) => OpenImage()).Text = "OPEN";
            Controller.CreateListViewColumn();
            // SelectedIndexChanged also fires when the old row is deselected, with no rows
            // selected, so that case is skipped.
            lvImgList.SelectedIndexChanged += (s, e) => { if (lvImgList.SelectedItems.Count > 0) ShowSelected(); };
            cmbSharpen.SelectedIndexChanged += (s, e) => Convert();
            trackBar1.ValueChanged += (s, e) => Convert();
            Load += (s, e) => Controller.LoadForm();
        }

        /// <summary>Adds an image file to the list (and the register's stored images) and selects it.</summary>
        public void OpenImage()
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = "Images|*.bmp;*.png;*.jpg;*.gif|*.*|*.*" })
                if (dlg.ShowDialog() == DialogResult.OK) AddImage(dlg.FileName);
        }

        public void AddImage(string _path)
        {
            // Nothing is added when the controller reports the file as already present.
            if (Controller.CheckSameFile(_path)) return;
            int id = 0;
            // The new id is one above the highest existing id, or 0 for an empty list. For
            // example, ids 0 and 2 give 3. The first column is count+1 instead, so the two can
            // differ.
            foreach (ListViewItem item in lvImgList.Items) id = Math.Max(id, System.Convert.ToInt32(item.SubItems[4].Text) + 1);
            ListViewItem added = new ListViewItem((lvImgList.Items.Count + 1).ToString());
            added.SubItems.Add(Path.GetFileName(_path));
            added.SubItems.Add(new FileInfo(_path).Length.ToString());
            added.SubItems.Add(_path);
            added.SubItems.Add(id.ToString());
            lvImgList.Items.Add(added);
            // Selecting the row raises SelectedIndexChanged, so ShowSelected loads and converts
            // the image before UpdateData runs.
            added.Selected = true;
            Controller.UpdateData();
        }

        private void ShowSelected()
        {
            string path = lvImgList.SelectedItems[0].SubItems[3].Text;
            Controller.UpdateControls();
            // A path that no longer exists leaves pbSrc empty, and Convert then returns without
            // doing anything.
            pbSrc.Image = File.Exists(path) ? new Bitmap(path) : null;
            Convert();
        }

        /// <summary>Converts the source image to the logo as the register prints it.</summary>
        public void Convert()
        {
            if (pbSrc.Image == null) return;
            // Index 0 (or -1 when nothing is chosen) means no sharpening. Any higher index turns
            // sharpening on and also passes the chosen level.
            Controller.addImage((Bitmap)pbSrc.Image, LOGO_WIDTH, LOGO_HEIGHT, trackBar1.Value, cmbSharpen.SelectedIndex > 0, cmbSharpen.SelectedIndex);
        }
    }
}
