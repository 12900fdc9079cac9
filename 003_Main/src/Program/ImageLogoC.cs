/*
 * Controller for an image-logo screen. It lists the stored logo entries for the selected register
 * and loads or saves each entry's settings through ImageLogoM. addImage turns a loaded bitmap into
 * a dithered black-and-white preview: convert to 24 bpp, optional 3x3 filter, bicubic resize,
 * grayscale with a brightness curve, then error diffusion. The result goes into BmpDown, which
 * ImageSave and ImageDown read later. Both run on a BackgroundWorker, packing BmpDown into .Img
 * files and, for ImageDown, sending them to the register over serial or Ethernet while the main
 * form is disabled. Download status lines pile up in commResult through the CommResult event, and
 * the completion handler reports success only when that text is exactly the single downloaded
 * message.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Main.Communication;
using System.IO;
using Main.MainForm;
using Main.Program;
using Main.Program.ImageLogo;
using System.ComponentModel;
using System.Threading;

namespace Main.Program
{

    /// <summary>
    /// Holds no image state of its own beyond BmpDown, ImgBuf and the dither and sharpen settings,
    /// so addImage must run before ImageSave or ImageDown has anything to write.
    /// </summary>
    public class ImageLogoC
    {
        public const int    IMAGE_WIDTH_MAX         = 512;

        /// <summary>
        /// Register whose StoreId and RegId key every ImageLogoM query and whose descriptions build
        /// the IMAGE folder path; its CommType chooses serial or MAC-based communication.
        /// </summary>
        private MainForm.EcrInfo SelectedEcr        = null;
        private ImageLogoV View                     = null;
        /// <summary>
        /// Last black-and-white result of addImage; ImageSave and ImageDown pack this bitmap into
        /// the .Img files, so it stays null until an image has been processed.
        /// </summary>
        public Bitmap BmpDown = null;
        /// <summary>
        /// Raw 24 bpp pixel bytes returned by convertArgbToGrayscale in the same addImage call that
        /// sets BmpDown, with white and black pixels only.
        /// </summary>
        public byte[] ImgBuf = null;

        public event GetCommResult CommResult;
        /// <summary>
        /// Accumulates status lines during a download, each followed by "\r\n"; upDownWorker_DoWork
        /// clears it first and the completion handler compares it to the success text.
        /// </summary>
        public string commResult { get; set; }
        /// <summary>
        /// Guards the appends to commResult made in GetCommResult.
        /// </summary>
        private object lockThis = new object();

        /// <summary>
        /// Brightness point used by convertArgbToGrayscale; 128 gives a gain of exactly 1, and
        /// SetDitherBrightness replaces it with (level - 50) * 5.
        /// </summary>
        public int  m_divPorint = 128; /* 디더 밝기 */
        public bool bSharpenEnable = true;      /* sharpen 기능 */
        /// <summary>
        /// 2 selects the stronger sharpen kernel, 4 the branch commented as blur, and any other
        /// value the plain sharpen kernel in createSharpenedImage.
        /// </summary>
        public int  mSharpenMode = 1;     /* sharpen 동작 모드  */

        /// <summary>
        /// Subscribes this instance's own GetCommResult to its CommResult event, so every
        /// CommResult(...) raised during a download appends a line to commResult.
        /// </summary>
        public ImageLogoC(ImageLogoV _view, MainForm.EcrInfo _selectedEcr)
        {
            View        = _view;
            SelectedEcr = _selectedEcr;
            CommResult += new GetCommResult(GetCommResult);
        }

        /// <summary>
        /// Order matters: combo items must exist before UpdateControls sets cmbSharpen.Text, and
        /// the list must be filled before the missing-file check and the selection of the last row.
        /// </summary>
        public void LoadForm()
        {
            CreateCmbItems();

            UpdateListView();

            if (View.lvImgList.Items.Count > 0)
            {
                CheckFileExist();

                // Selecting the last row gives UpdateControls a SelectedItems entry to read its
                // stored settings from.
                View.lvImgList.Items[View.lvImgList.Items.Count - 1].Focused = true;
                View.lvImgList.Items[View.lvImgList.Items.Count - 1].Selected = true;
                View.lvImgList.EnsureVisible(View.lvImgList.Items.Count - 1);
                UpdateControls();
            }
        }

        /*---------------------------------------------*/
        // 파일이 존재 하는지 검사, 없다면 목록을 보여준다
        /*---------------------------------------------*/
        public void CheckFileExist()
        {
            string tmpPath = "";
            bool exist_flag = false;

            // Starts with the warning header and a blank line; each missing file adds one line
            // such as "2) <path>", using the 1-based row position.
            string strMsg = Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST + "\r\n\r\n";
            for (int index = 0; index < View.lvImgList.Items.Count; index++)
            {
                // Column 3 is the hidden PATH column created with width 0 in CreateListViewColumn.
                tmpPath = View.lvImgList.Items[index].SubItems[3].Text;
                if (!File.Exists(tmpPath))
                {
                    exist_flag = true;
                    strMsg = strMsg + (index + 1).ToString() + ") ";
                    strMsg += tmpPath;
                    strMsg += "\r\n";
                }
            }
            // The warning appears only when at least one path is missing; an empty list or
            // all-present files show nothing.
            if (exist_flag)
                MainFormV.ShowWarningMsg(strMsg);
        }

        /*---------------------------------------------*/
        // 리스트 뷰 목록을 생성한다
        /*---------------------------------------------*/
        public void CreateListViewColumn()
        {
            // Columns are rebuilt on every UpdateListView call because ListView.Clear removes
            // columns as well as items.
            View.lvImgList.Columns.Add(Resources.Language.DescList.NO_);
            View.lvImgList.Columns.Add(Resources.Language.DescList.NAME);
            View.lvImgList.Columns.Add(Resources.Language.DescList.SIZE);
            View.lvImgList.Columns.Add("PATH");
            View.lvImgList.Columns.Add("ID");

            View.lvImgList.Columns[0].Width = 50;
            View.lvImgList.Columns[1].Width = 200;
            View.lvImgList.Columns[2].Width = 110;
            // PATH and ID get width 0 so they stay hidden while still holding data read back
            // through SubItems[3] and SubItems[4].
            View.lvImgList.Columns[3].Width = 0;
            View.lvImgList.Columns[4].Width = 0;
        }

        /*---------------------------------------------*/
        // 콤보 박스 목록을 생성한다
        /*---------------------------------------------*/
        public void CreateCmbItems()
        {
            // Four entries at indexes 0 to 3; the text chosen here is what UpdateData stores as
            // SHARPNESS and what UpdateControls writes back into cmbSharpen.Text.
            View.cmbSharpen.Items.Add(Resources.Language.DescList.NONE);
            View.cmbSharpen.Items.Add(Resources.Language.DescList.SHARPEN);
            View.cmbSharpen.Items.Add(Resources.Language.DescList.MORE_SHARPEN);
            View.cmbSharpen.Items.Add(Resources.Language.DescList.BLUR);

            // Starts on the first entry and copies its text into the combo's Text so a value is
            // shown before any stored row is loaded.
            View.cmbSharpen.SelectedIndex = 0;
            string tmpStr = View.cmbSharpen.SelectedItem.ToString();
            View.cmbSharpen.Text = tmpStr;
        }

        /*---------------------------------------------*/
        // listView에 번호를 부여한다
        /*---------------------------------------------*/
        public void UpdateListViewNo()
        {
            // Numbers rows 1..n in their current order, so it can be called again after rows are
            // removed or reordered to keep the numbering consecutive.
            for (int nRow = 0; nRow < View.lvImgList.Items.Count; nRow++)
            {
                View.lvImgList.Items[nRow].Text = (nRow + 1).ToString();
            }
            View.lvImgList.Update();
        }

        /*---------------------------------------------*/
        // 파일 리스트를 업데이트 한다
        /*---------------------------------------------*/
        public void UpdateListView()
        {
            DataTable tb;
            int nNo = 1;
            // Clear drops every item and column, so the columns are recreated before rows are
            // added.
            View.lvImgList.Clear();
            CreateListViewColumn();
            // Returns only the rows for the selected register's store and register ids.
            tb = ImageLogo.ImageLogoM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);

            ListViewItem item;
            foreach (DataRow dr in tb.Rows)
            {
                // The number set here is overwritten by UpdateListViewNo at the end, which gives
                // rows 1..n in table order.
                item = new ListViewItem(nNo.ToString());
                item.SubItems.Add(dr["IMG_NAME"].ToString());
                item.SubItems.Add(dr["IMG_SIZE"].ToString());
                item.SubItems.Add(dr["IMG_PATH"].ToString());
                item.SubItems.Add(dr["ID"].ToString());
                View.lvImgList.Items.Add(item);
            }
            // With an empty table the list keeps only its column headers and this loop does
            // nothing.
            UpdateListViewNo();
        }

        /*---------------------------------------------*/
        // 컨트롤 항목을 업데이트 ,check box, combo box, 
        /*---------------------------------------------*/
        public void UpdateControls()
        {
            // Does nothing without a selection, so controls keep whatever values they held.
            if (View.lvImgList.SelectedItems.Count > 0)
            {
                // The ID comes from the hidden column 4 and must parse as an unsigned 16-bit
                // value, otherwise Convert throws a FormatException or OverflowException.
                UInt16 ID           = Convert.ToUInt16(View.lvImgList.SelectedItems[0].SubItems[4].Text);

                DataTable tb        = ImageLogoM.SelectOneItem(SelectedEcr.StoreId, SelectedEcr.RegId, ID);
                foreach (DataRow dr in tb.Rows)
                {
                    // Only a stored 1 checks a box; 0 or any other value leaves it unchecked.
                    View.chkPreImg.Checked  = Convert.ToInt16(dr["CHK_PREAMBLE"]) == 1 ? true : false;
                    View.chkPostImg.Checked = Convert.ToInt16(dr["CHK_POSTAMBLE"]) == 1 ? true : false;
                    View.cmbSharpen.Text    = dr["SHARPNESS"].ToString();
                    // TrackBar.Value throws ArgumentOutOfRangeException when the stored brightness
                    // lies outside the bar's Minimum..Maximum.
                    View.trackBar1.Value    = (int)Convert.ToInt16(dr["BRIGHTNESS"].ToString());
                }
            }
        }

        /*---------------------------------------------*/
        // 이미 저장되 있는 파일인지 검사한다
        /*---------------------------------------------*/
        public bool CheckSameFile(string _fileName)
        {
            // Compares against the hidden PATH column with exact, case-sensitive string equality;
            // the loop keeps scanning after a match, and an empty list returns false.
            bool is_same = false;
            for (int row = 0; row < View.lvImgList.Items.Count; row++)
            {
                if (_fileName == View.lvImgList.Items[row].SubItems[3].Text)
                {
                    is_same = true;
                }
            }
            return is_same;
        }

        /*---------------------------------------------*/
        // Bitmap 파일을 8bit mono로 변환한다
        /*---------------------------------------------*/
        public byte[] ConvertBmp2Img(Bitmap _bmp)
        {
            // Packs a 24 bpp bitmap into the printer buffer: 8 pixels per byte, rows of 48 data
            // bytes plus 2 zero bytes, inverted so black pixels become 1 bits. Row offsets assume
            // LOGO_WIDTH / 8 equals 48, and the bitmap must be at least LOGO_WIDTH by LOGO_HEIGHT
            // pixels.
            int height = ImageLogoV.LOGO_HEIGHT, width = ImageLogoV.LOGO_WIDTH, stride;
            /* Get the BMP stride */
            stride = GetBitmapStride(_bmp);

            // Produces height rows of width / 8 bytes each, with a bit set wherever the pixel's
            // first byte is 255 (white).
            byte[] data = createRawMonochromeData(BitmapToByteArray(_bmp), width, height, stride);

            // iImage holds the packed rows and iImage1 the same rows with two extra padding bytes.
            byte[,] iImage = new byte[ImageLogoV.LOGO_HEIGHT, 48];
            byte[,] iImage1 = new byte[ImageLogoV.LOGO_HEIGHT, 50];
            // 9600 bytes leave room for 192 rows of 50 bytes; with more rows the index in the last
            // loop runs past the buffer.
            byte[] buf = new byte[9600];

            int row = 0, temp = height - 1;

            // Copies packed rows in reverse: iImage row 0 receives the last data row, row 1 the
            // one before it, and so on.
            for (; row < ImageLogoV.LOGO_HEIGHT; row++)
            {
                for (int col = 0; col < 48; col++)
                {
                    iImage[row, col] = data[temp * 48 + col];
                }
                temp--;
            }

            // Reading iImage from the bottom undoes the reversal of the previous loop, so iImage1
            // row r ends up equal to data row r, inverted. Example: with height 192, iImage1[0] =
            // iImage[191] = data row 0.
            for (int row2 = 0; row2 < height; row2++)
            {
                for (int col2 = 0; col2 < 48; col2++)
                {
                    // XOR with 255 flips all eight bits, turning white-set bits into black-set
                    // bits.
                    iImage[height - 1 - row2, col2] ^= 255; //generates negative image
                    iImage1[row2, col2] = iImage[height - 1 - row2, col2];
                }
                iImage1[row2, 48] = 0;
                iImage1[row2, 49] = 0;
            }

            // Flattens the 50-byte rows back to back, so row r starts at offset r * 50.
            for (int row3 = 0; row3 < height; row3++)
            {
                for (int col3 = 0; col3 < 50; col3++)
                {
                    buf[row3 * 50 + col3] = iImage1[row3, col3];
                }
            }
            return buf;
        }

        /*---------------------------------------------*/
        // IMG Type의 파일을 8비트 모노로 변환한다
        /*---------------------------------------------*/
        public byte[] ConvertBmp2Img(string _path)
        {
            // Builds the same 50-byte-row buffer from an existing .Img file. The 15-byte header is
            // skipped and rows are taken in file order, then reversed and inverted, so the
            // output's row r is file row height - 1 - r, flipped bit-for-bit.
            int height = ImageLogoV.LOGO_HEIGHT, width = ImageLogoV.LOGO_WIDTH, file_header_size = 15;

            // The file must hold at least 15 + LOGO_HEIGHT * 48 bytes or the reads below throw
            // IndexOutOfRangeException.
            byte[] data = File.ReadAllBytes(_path);

            byte[,] iImage  = new byte[ImageLogoV.LOGO_HEIGHT, 48];
            byte[,] iImage1 = new byte[ImageLogoV.LOGO_HEIGHT, 50];
            byte[] buf      = new byte[9600];

            // Each row is 48 bytes starting after the header, so row 1 begins at byte 15 + 48 =
            // 63.
            for (int row = 0; row < ImageLogoV.LOGO_HEIGHT; row++)
            {
                for (int col = 0; col < 48; col++)
                {
                    iImage[row, col] = data[(row) * 48 + col + file_header_size];
                }
            }

            // Unlike the Bitmap overload there is no earlier reversal here, so this loop's
            // bottom-up read leaves the image upside down relative to the file.
            for (int row2 = 0; row2 < height; row2++)
            {
                for (int col2 = 0; col2 < 48; col2++)
                {
                    iImage[height - 1 - row2, col2] ^= 255; //generates negative image
                    iImage1[row2, col2] = iImage[height - 1 - row2, col2];
                }
                iImage1[row2, 48] = 0;
                iImage1[row2, 49] = 0;
            }

            for (int row3 = 0; row3 < height; row3++)
            {
                for (int col3 = 0; col3 < 50; col3++)
                {
                    buf[row3 * 50 + col3] = iImage1[row3, col3];
                }
            }
            return buf;
        }

        /*---------------------------------------------*/
        // 파일을 byte array로 변환한다
        /*---------------------------------------------*/
        public byte[] FileToByteArray(string path)
        {
            // Returns null when opening or reading the file throws, so callers must check for
            // null.
            byte[] retVal = null;
            try
            {
                // The array is sized to the file length and filled by one Read call; the stream is
                // closed by the using block even on error.
                using (FileStream fs = new FileStream(path, FileMode.Open))
                {
                    retVal = new byte[fs.Length];
                    fs.Read(retVal, 0, retVal.Length);
                }
            }
            catch (Exception)
            {

            }
            return retVal;
        }

        /*---------------------------------------------*/
        // byte array를 파일로 저장한다
        /*---------------------------------------------*/
        public bool ByteArrayToFile(string path, byte[] buffer)
        {
            // Any write exception is swallowed and reported only as false.
            try
            {
                File.WriteAllBytes(path, buffer);
                return true;
            }
            catch (Exception)
            {

            }
            return false;
        }

        public void ImageSave()
        {
            // At least one of the pre or post image boxes must be checked, otherwise nothing would
            // be written.
            if (View.chkPreImg.Checked == false && View.chkPostImg.Checked == false)
            {
                MainFormV.ShowWarningMsg(Resources.Language.DescList.MSG_SELECT_CHECKBOX);
                return;
            }

            // The conversion and file writes run off the UI thread; the wait dialog and the
            // disabled main form stay up until saveWorker_RunWorkerCompleted runs.
            BackgroundWorker saveWorker = new BackgroundWorker();
            saveWorker.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
            saveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            saveWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Worker body for ImageSave; any exception thrown here, including a null BmpDown, reaches
        /// the completion handler as e.Error instead of being caught.
        /// </summary>
        private void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // CreateDirectory's return value, not strDir, is used as the folder for both files.
            string strDir = PgmIoC.GetDefaultDirectoryPath(SelectedEcr.StoreDesc, SelectedEcr.RegDesc, "IMAGE");
            string filePath = PgmIoC.CreateDirectory(strDir);
            if (View.chkPreImg.Checked == true)
            {
                //바이너리 파일 행으로 따줌
                byte[] byte_ar = ConvertBmp2Img(BmpDown);

                // The pre and post files get identical bytes, both packed from the current
                // BmpDown.
                File.WriteAllBytes(filePath + "\\USERPRE.Img", byte_ar);
            }

            if (View.chkPostImg.Checked == true)
            {
                byte[] byte_ar = ConvertBmp2Img(BmpDown);
                File.WriteAllBytes(filePath + "\\USERPOST.Img", byte_ar);
            }
        }

        /// <summary>
        /// Re-enables the main form first, then replaces the wait dialog with either the worker's
        /// error text or the saved message.
        /// </summary>
        private void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
                return;
            }
            else
            {
                MainFormV.ClosePlzWait(Resources.Language.DescList.MSG_SAVED, MessageBoxIcon.Information);
            }
        }

        public void UpdateData()
        {
            // Needs a selected row because the ID and file fields are read from it.
            if (View.lvImgList.SelectedItems.Count <= 0)
            {
                MainFormV.ShowWarningMsg(Resources.Language.DescList.MSG_OPEN_IMAGE_FILE);
                return;
            }

            try
            {
                // Gathers the hidden ID, name, size and path of the selected row plus the current
                // control values, then writes them as one update.
                UInt16 iID      = Convert.ToUInt16(View.lvImgList.SelectedItems[0].SubItems[4].Text);
                string iFName   = View.lvImgList.SelectedItems[0].SubItems[1].Text;
                string iFSize   = View.lvImgList.SelectedItems[0].SubItems[2].Text;
                string iFPath   = View.lvImgList.SelectedItems[0].SubItems[3].Text;

                bool bChkPre    = View.chkPreImg.Checked;
                bool bChkPost   = View.chkPostImg.Checked;
                string iSharpen = View.cmbSharpen.Text;
                int bBright = View.trackBar1.Value;
                // Brightness is stored as the raw trackbar value; UpdateControls later restores it
                // into the same trackbar.
                ImageLogoM.UpdateData(SelectedEcr.StoreId, SelectedEcr.RegId, iID, iFName, iFSize, iFPath, bChkPre, bChkPost, iSharpen, bBright);
            }
            catch (Exception ex)
            {
                // A bad ID or a failed update is shown in a plain message box and leaves the list
                // unchanged.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Handler for the CommResult event; appends one line per call so several messages from one
        /// download end up in commResult separated by "\r\n".
        /// </summary>
        private void GetCommResult(string s)
        {
            bool lockTaken = false;
            object obj;
            // Monitor.Enter with lockTaken behaves like a lock statement, and the finally releases
            // the lock only if it was actually acquired.
            Monitor.Enter(obj = lockThis, ref lockTaken);
            try
            {
                commResult = commResult + s + "\r\n";
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(obj);
            }
        }

        public void ImageDown()
        {
            // Ethernet registers must already be connected to the server; serial registers skip
            // this check.
            if (SelectedEcr.CommType == "ETHERNET" && MainForm.EcrInfo.CheckConnectedEthernetEcr(SelectedEcr.MacAddr) == false)
            {
                MainFormV.ShowWarningMsg(Resources.Language.DescList.MSG_YOU_HAVE_TO_CONNECT_ECR_TO_SERVER);
                return;
            }

            if (View.chkPreImg.Checked == false && View.chkPostImg.Checked == false)
            {
                MainFormV.ShowWarningMsg(Resources.Language.DescList.MSG_SELECT_CHECKBOX);
                return;
            }

            // pbSrc holds the loaded source image; without it there is nothing to process or send.
            if (View.pbSrc.Image == null)
            {
                MainFormV.ShowWarningMsg(Resources.Language.DescList.MSG_OPEN_IMAGE_FILE);
                return;
            }

            // Same worker pattern as ImageSave: wait dialog and disabled main form until
            // upDownWorker_RunWorkerCompleted runs.
            BackgroundWorker upDownWorker = new BackgroundWorker();
            upDownWorker.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
            upDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            upDownWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Writes the .Img files, then sends them to the register. Every outcome is reported
        /// through CommResult instead of e.Error, because exceptions are caught inside and turned
        /// into text.
        /// </summary>
        private void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CommC comm = null;
            // Cleared so the completion handler sees only messages from this run.
            commResult = string.Empty;

            /* -----------------------------------------
             *  로고 파일을 IMAGE 폴더에 저장
             * -----------------------------------------*/
            string strDir   = PgmIoC.GetDefaultDirectoryPath(SelectedEcr.StoreDesc, SelectedEcr.RegDesc, "IMAGE");
            string filePath = PgmIoC.CreateDirectory(strDir);

            try
            {
                // Same packing and file names as saveWorker_DoWork, so the files sent next are
                // always freshly written from BmpDown.
                if (View.chkPreImg.Checked == true)
                {
                    //바이너리 파일 행으로 따줌
                    byte[] byte_ar = ConvertBmp2Img(BmpDown);

                    File.WriteAllBytes(filePath + "\\USERPRE.Img", byte_ar);
                }

                if (View.chkPostImg.Checked == true)
                {
                    byte[] byte_ar = ConvertBmp2Img(BmpDown);
                    File.WriteAllBytes(filePath + "\\USERPOST.Img", byte_ar);
                }

                /* -----------------------------------------
                 *  저장된 로고 파일을 ECR로 다운로드
                 * -----------------------------------------*/
                if (SelectedEcr.CommType == "SERIAL")
                    comm = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                else
                    comm = new CommC(SelectedEcr.MacAddr);

                // The send paths are rebuilt from the default directory and stored in
                // View.filePath, then the file names are appended.
                View.filePath = PgmIoC.GetDefaultDirectoryPath(SelectedEcr.StoreDesc, SelectedEcr.RegDesc, "IMAGE");
                if (View.chkPreImg.Checked == true)
                    comm.PreImageLogoDown(View.filePath + "\\USERPRE.Img");
                if (View.chkPostImg.Checked == true)
                    comm.PostImageLogoDown(View.filePath + "\\USERPOST.Img");
                
                // Reached only after every selected send returned without throwing; this single
                // line is what the completion handler treats as success.
                CommResult(Resources.Language.DescList.MSG_DOWNLOADED);
            }
            catch (Exception ex)
            {
                // An exception whose message is exactly "nack" is reported with the localized NACK
                // text, and any other message is passed through as is.
                if (ex.Message == "nack")
                    CommResult(Resources.Language.DescList.NACK);
                else
                    CommResult(ex.Message);
            }
            finally
            {
                // Only serial connections are disposed here. If comm was never created, the
                // exception from Dispose is swallowed by the empty catch.
                try
                {
                    if (SelectedEcr.CommType == "SERIAL")
                        comm.Dispose();
                }
                catch
                { 
                }
            }
        }

        private void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            // Success means commResult is exactly the downloaded message plus one line break; any
            // extra or different line shows the whole text with an error icon.
            if (commResult == Resources.Language.DescList.MSG_DOWNLOADED + "\r\n")
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Information);
            }
            else
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs the full preview pipeline and stores its output in ImgBuf and BmpDown. bright goes
        /// through SetDitherBrightness, and the sharpen arguments through SetSharpenEnable before
        /// use.
        /// </summary>
        public void addImage(Bitmap data, int width, int height, int bright,bool p_shapern_enable, int p_shapern_mode)
        {
            int g_width = width;
            int g_height = height;

            // If bright falls outside -1..101 this call returns false and the previous brightness
            // point stays in effect.
            SetDitherBrightness(bright);
            SetSharpenEnable(p_shapern_enable, p_shapern_mode);

            Bitmap dest;
            // ConvertBPP returns the same bitmap for 24 bpp input, otherwise a new 24 bpp copy, so
            // the later stages can assume 3 bytes per pixel.
            Bitmap temp = ConvertBPP(data);
            // Filtering happens before resizing, so the 3x3 kernel works on source-resolution
            // pixels.
            if (bSharpenEnable)
            {
                Bitmap tmp = createSharpenedImage(temp, mSharpenMode);
                dest = createBicubicResized(tmp, g_width, g_height);
            }
            else
                dest = createBicubicResized(temp, g_width, g_height);

            // Produces 24 bpp bytes containing only pure white or pure black pixels, laid out with
            // the bitmap stride of a width x height 24 bpp image.
            byte[] buf = convertArgbToGrayscale(dest, dest.Width, dest.Height);
            ImgBuf = buf;
            // BmpDown is what ImageSave and ImageDown pack, so the downloaded logo always matches
            // the preview shown in pbDest.
            BmpDown = ByteArrayToBitmap(buf, dest.Width, dest.Height);
            View.pbDest.Image = BmpDown;
        }

        /// <summary>
        /// Converts any 1, 2, 4, 8, 16, 24 or 32 bpp bitmap to a 24 bpp one. Palette formats are
        /// expanded through their palette, and 24 bpp input is returned as the same instance.
        /// </summary>
        private Bitmap ConvertBPP(Bitmap srcBmp)
        {
            Bitmap destBmp = srcBmp;
            ColorPalette srcPal = null;
            Color color;
            int srcData = 0, destData = 0;
            int srcBPP, srcStride;
            int destStride;
            int width, height;
            srcStride = GetBitmapStride(srcBmp);
            srcBPP = Image.GetPixelFormatSize(srcBmp.PixelFormat);
            width = srcBmp.Width;
            height = srcBmp.Height;

            // Only the indexed formats below 16 bpp have a palette to look up.
            if (srcBPP < 16)
                srcPal = srcBmp.Palette;

            if (srcBPP == 24)
                return destBmp; /* to speed up */

            // Pixel data of both bitmaps is handled as stride-aligned byte arrays; each source row
            // starts at j * srcStride.
            byte[] srcImageArray = BitmapToByteArray(srcBmp);
            destBmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            byte[] destImageArray = BitmapToByteArray(destBmp);

            destStride = GetBitmapStride(destBmp);

            int i, j;

            for (j = 0; j < height; j++)
            {
                for (i = 0; i < width; i++)
                {
                    // Byte offset of pixel i in row j; for sub-byte formats this is the byte
                    // holding the pixel. Example at 4 bpp: i = 5 gives 5 * 4 / 8 = byte 2 of the
                    // row.
                    srcData = j * srcStride + i * srcBPP / 8;
                    destData = j * destStride + i * 3;

                    switch (srcBPP)
                    {
                        // Palette colors are written in B, G, R byte order, the layout of 24 bpp
                        // GDI+ data.
                        case 1:     /* 1bpp = 2 colors */
                            byte tmp = srcImageArray[srcData];
                            // Pixels are packed most significant bit first. Example: i = 10 uses
                            // byte 1, shifted right by 7 - 2 = 5, so bit 5 of that byte is the
                            // palette index.
                            srcData = (tmp >> (7 - (i % 8))) & 0x1;
                            color = (System.Drawing.Color)srcPal.Entries.GetValue(srcData);
                            destImageArray[destData] = color.B;
                            destImageArray[destData + 1] = color.G;
                            destImageArray[destData + 2] = color.R;
                            break;
                        case 2:     /* 2bpp = 4 colors */
                            byte tmp1 = srcImageArray[srcData];
                            srcData = (tmp1 >> (2 * (3 - (i % 4)))) & 0x3;
                            color = (System.Drawing.Color)srcPal.Entries.GetValue(srcData);
                            destImageArray[destData] = color.B;
                            destImageArray[destData + 1] = color.G;
                            destImageArray[destData + 2] = color.R;

                            break;
                        case 4:     /* 4bpp = 16 colors */
                            byte tmp2 = srcImageArray[srcData];
                            // Even pixels use the high nibble and odd pixels the low one; for i =
                            // 5 the shift is 0, so the low nibble of byte 2 is the index.
                            srcData = (tmp2 >> (4 * (1 - (i % 2)))) & 0xf;
                            color = (System.Drawing.Color)srcPal.Entries.GetValue(srcData);
                            destImageArray[destData] = color.B;
                            destImageArray[destData + 1] = color.G;
                            destImageArray[destData + 2] = color.R;

                            break;
                        case 8:     /* 8bpp = 256 colors */
                            byte tmp3 = srcImageArray[srcData];
                            color = (System.Drawing.Color)srcPal.Entries.GetValue((int)tmp3);
                            destImageArray[destData] = color.B;
                            destImageArray[destData + 1] = color.G;
                            destImageArray[destData + 2] = color.R;
                            break;
                        case 16:    /* 16 bpp, 5r,6g,5b (565) */
                            // Each output channel is assembled from bit fields of the two source
                            // bytes and shifted left by 3 to widen it to 8 bits.
                            destImageArray[destData + 2] = (byte)((srcImageArray[srcData] & 0x7F) >> 2 << 3);
                            destImageArray[destData + 1] = (byte)(((srcImageArray[srcData] & 0x03) << 3) + (srcImageArray[srcData + 1] >> 5) << 3); //plus to 8
                            destImageArray[destData] = (byte)((srcImageArray[srcData + 1] & 0x1F) << 3);
                            break;
                        case 24:
                        case 32:    /* 24 bpp */
                            // For 32 bpp only the first three bytes of each 4-byte pixel are
                            // copied, so the fourth (alpha) byte is dropped.
                            destImageArray[destData] = srcImageArray[srcData];
                            destImageArray[destData + 1] = srcImageArray[srcData + 1];
                            destImageArray[destData + 2] = srcImageArray[srcData + 2];
                            break;
                        // Formats with other sizes leave their pixels as they were in the new 24
                        // bpp bitmap.
                        default:
                            break;
                    }
                }
            }
            destBmp = ByteArrayToBitmap(destImageArray, width, height);
            return destBmp;
        }

        //# 채널 영상을 mono(grayscale) 영상으로 바꾸는 함수
        private byte[] convertArgbToGrayscale(Bitmap srcBmp, int width, int height)
        {
            // Turns 24 bpp pixels into a 1-bit pattern in three passes. First luma grayscale with
            // the m_divPorint brightness curve, then error-diffusion dithering into markers 0
            // (white) and 1 (black), then expansion to 24 bpp bytes laid out with the stride of a
            // width x height bitmap.
            int x, y, i;
            int stride, pix_fmt2bit;
            int R = 0, G = 0, B = 0;
            int error, pixel;
            pix_fmt2bit = Image.GetPixelFormatSize(srcBmp.PixelFormat);
            stride = GetBitmapStride(srcBmp);

            byte[] srcArr = BitmapToByteArray(srcBmp);
            // One working byte per pixel; after the dither pass each holds either 0 or 1.
            byte[] dstArr = new byte[width * height];

            for (y = 0; y < height; y++)
            {
                for (x = 0; x < width; x++)
                {
                    B = srcArr[(y * width + x) * 3];
                    G = srcArr[(y * width + x) * 3 + 1];
                    R = srcArr[(y * width + x) * 3 + 2];
                    // Luma weights 0.299, 0.587 and 0.114 sum to 1, so an equal R, G, B of 200
                    // gives gray 200.
                    float gray = 0.299f * R + 0.587f * G + 0.114f * B;
                    B = (int)gray;

                    // At or below 128 the gray value is scaled by 1 + (128 - p) / 128: p = 128
                    // gives x1 and p = 0 gives x2. Above 128 it becomes gray * p / 128 - 2 * (p -
                    // 128); with p = 150, gray 100 becomes 117.19 - 44 = 73.
                    if (m_divPorint <= 128)
                        G = (int)(gray * (1 + (128 - m_divPorint) / 128.0f));
                    else
                        G = (int)(gray * (m_divPorint) / 128.0f - (2 * (m_divPorint - 128)));

                    // The curve can leave 0..255 in both directions, so it is clamped before
                    // Convert.ToByte, which would throw on out-of-range values.
                    if (G < 0) G = 0;
                    if (G > 255) G = 255;
                    dstArr[y * width + x] = System.Convert.ToByte(G);
                }
            }

            //dither (error diffusion)
            for (y = 0; y < height; y++)
            {
                for (x = 0; x < width; x++)
                {
                    // Pixels are visited left to right, top to bottom, so each one already carries
                    // the error pushed onto it by earlier neighbours.
                    pixel = dstArr[y * width + x];
                    // Above 127 counts as white (marker 0) and carries its shortfall from 255 as a
                    // negative error; otherwise it becomes black (marker 1) and carries its full
                    // value. Example: 200 gives error -55.
                    if (pixel > 127)
                    {
                        dstArr[y * width + x] = 0;
                        error = (pixel - 255);
                    }
                    else
                    {
                        dstArr[y * width + x] = (byte)(1);//필기, 음영은 1을 빼자!!
                        error = pixel;
                    }

                    // The error is spread with weights 7/16 right, 3/16 below-left, 5/16 below and
                    // 1/16 below-right, and edge pixels simply skip the missing neighbours. The
                    // float products are truncated toward zero: -55 * 7 / 16 = -24.06 adds -24 to
                    // the right neighbour.
                    if (x < (width - 1))
                    {
                        // Each update is clamped to 0..255 so a neighbour still fits a byte after
                        // repeated diffusion.
                        i = dstArr[y * width + x + 1] + (int)(error * 7 / 16.0f);
                        i = (i > 0) ? i : 0; //이 코드 때문에 처음 밝기도 다크해지는걸 방지
                        dstArr[y * width + x + 1] = System.Convert.ToByte(((i < 255) ? i : 255));
                    }
                    // The last row has no row below, so its error only moves right.
                    if (y < (height - 1))
                    {
                        if (x != 0) //dst[i-1]
                        {
                            i = dstArr[(y + 1) * width + x - 1] + (int)(error * 3 / 16.0f);
                            i = (i > 0) ? i : 0;
                            dstArr[(y + 1) * width + x - 1] = System.Convert.ToByte(((i < 255) ? i : 255));
                        }
                        //dst[i]
                        i = dstArr[(y + 1) * width + x] + (int)(error * 5 / 16.0f);
                        i = (i > 0) ? i : 0;
                        dstArr[(y + 1) * width + x] = System.Convert.ToByte(((i < 255) ? i : 255));

                        if (x < (width - 1)) //dst[i+1]
                        {
                            i = dstArr[(y + 1) * width + x + 1] + (int)(error * 1 / 16.0f);
                            i = (i > 0) ? i : 0;
                            dstArr[(y + 1) * width + x + 1] = System.Convert.ToByte(((i < 255) ? i : 255));
                        }
                    }
                }
            }

            //create bitmap
            Bitmap dest = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            // The temporary 24 bpp bitmap is used only to learn the row stride the result must
            // follow.
            int dest_stride = GetBitmapStride(dest);
            // The array starts zeroed, so stride padding bytes stay 0.
            byte[] destArr = new byte[height * dest_stride];

            for (y = 0; y < height; y++)
            {
                for (x = 0; x < width; x++)
                {
                    int data = y * dest_stride + x * 3;
                    // Marker 0 becomes white (255, 255, 255) and marker 1 black (0, 0, 0).
                    if (dstArr[y * width + x] == 0)
                    {
                        destArr[data] = 255;
                        destArr[data + 1] = 255;
                        destArr[data + 2] = 255;
                    }
                    else if (dstArr[y * width + x] == 1)
                    {
                        destArr[data] = 0;
                        destArr[data + 1] = 0;
                        destArr[data + 2] = 0;
                    }
                }
            }
            // The returned buffer is what addImage stores in ImgBuf and passes to
            // ByteArrayToBitmap.
            return destArr;
        }

        private byte[] createRawMonochromeData(byte[] mDataArray, int width, int height)
        {
            int i;
            // Packs one byte per pixel into bits, 8 pixels per byte, most significant bit first,
            // setting a bit wherever the input byte equals exactly 1. width * height must be a
            // multiple of 8, otherwise the reads at i + 7 run past the array.
            int t = width * height;
            int d = 0;
            // Eight input bytes shrink to one; for example 384 x 2 pixels give 96 bytes.
            byte[] monoData = new byte[(width * height) / 8];
            for (i = 0; i < t; i += 8)
            {
                d = 0;
                // Input 1, 0, 0, 0, 0, 0, 0, 1 produces 0x80 | 0x01 = 0x81.
                if (mDataArray[i + 0] == 1)
                    d |= 0x80;

                if (mDataArray[i + 1] == 1)
                    d |= 0x40;

                if (mDataArray[i + 2] == 1)
                    d |= 0x20;

                if (mDataArray[i + 3] == 1)
                    d |= 0x10;

                if (mDataArray[i + 4] == 1)
                    d |= 0x8;

                if (mDataArray[i + 5] == 1)
                    d |= 0x4;

                if (mDataArray[i + 6] == 1)
                    d |= 0x2;

                if (mDataArray[i + 7] == 1)
                    d |= 0x1;

                // Output byte i / 8 lines up with input group i, so the result has no per-row
                // padding.
                monoData[i / 8] = (byte)d;

            }
            return monoData;
        }

        private byte[] createRawMonochromeData(byte[] mDataArray, int width, int height, int stride)
        {
            int i, j;
            int d, k;

            // Packs a 24 bpp byte array into 1 bit per pixel, MSB first, setting a bit where a
            // pixel's first byte is exactly 255. Rows start at j * stride in the input, and width
            // must be a multiple of 8.
            byte[] monoData = new byte[(height * width) / 8];
            for (j = 0; j < height; j++)
            {
                // Using the stride skips the padding GDI+ adds to each row.
                k = j * stride;
                for (i = 0; i < width; i += 8)
                {
                    d = 0;
                    // Only the first byte of each 3-byte pixel is tested, which is enough when
                    // every pixel is pure white or pure black.
                    if (mDataArray[k + i * 3] == 255)
                        d |= 0x80;

                    if (mDataArray[k + (i + 1) * 3] == 255)
                        d |= 0x40;

                    if (mDataArray[k + (i + 2) * 3] == 255)
                        d |= 0x20;

                    if (mDataArray[k + (i + 3) * 3] == 255)
                        d |= 0x10;

                    if (mDataArray[k + (i + 4) * 3] == 255)
                        d |= 0x8;

                    if (mDataArray[k + (i + 5) * 3] == 255)
                        d |= 0x4;

                    if (mDataArray[k + (i + 6) * 3] == 255)
                        d |= 0x2;

                    if (mDataArray[k + (i + 7) * 3] == 255)
                        d |= 0x1;

                    // Output rows are width / 8 bytes long and follow each other without padding;
                    // for width 384, row 1 starts at byte 48.
                    monoData[(i + j * width) / 8] = (byte)d;
                }
            }
            return monoData;
        }

        /// <summary>
        /// Resizes a 3-bytes-per-pixel bitmap to dest_width x dest_height with a cubic curve over a
        /// 4 x 4 source neighbourhood. It works in two steps, vertical along each of four columns
        /// and then horizontal across the four results, and returns a new 24 bpp bitmap.
        /// </summary>
        private Bitmap createBicubicResized(Bitmap src, int dest_width, int dest_height)
        {

            int src_width, src_height, src_stride;
            int i, j, r, g, b;

            src_width = src.Width;
            src_height = src.Height;
            src_stride = GetBitmapStride(src);
            // Scratch array of sampled values; only its first 48 entries (4 rows x 4 columns x 3
            // channels) are written and read.
            int[] inPix = new int[src_height * src_stride];
            int[] result = new int[12];
            // Source pixels per destination pixel in each direction; downscaling 800 to 384 gives
            // 2.083.
            float dx = (float)src_width / dest_width;
            float dy = (float)src_height / dest_height;
            byte[] srcArr = new byte[src_height * src_stride];
            byte[] destArr = new byte[dest_width * dest_height * 3];
            
            srcArr = BitmapToByteArray(src);
            for (j = 0; j < dest_height; j++)
            {
                for (i = 0; i < dest_width; i++)
                {
                    // Integer source coordinate for this output pixel. Example: 800 wide to 384
                    // and i = 10 gives 8000 / 384 = 20, and fracx = 2.083 * 10 - 20 = 0.833.
                    int intx = (src_width * i) / dest_width;
                    int inty = (src_height * j) / dest_height;

                    float fracx = (dx * i) - intx;
                    float fracx2 = fracx * fracx;
                    float fracx3 = fracx2 * fracx;
                    float fracy = (dy * j) - inty;
                    float fracy2 = fracy * fracy;
                    float fracy3 = fracy2 * fracy;

                    // The four sample columns are intx - 1, intx, intx + 1 and intx + 2, clamped
                    // to 0 and width - 1 so edge pixels reuse the nearest valid column. The rows
                    // work the same way.
                    int src_start_x = intx < 1 ? 0 : intx - 1;
                    int src_end_x = intx;
                    int src_start_x_2 = intx + 1 < src_width ? intx + 1 : src_width - 1;
                    int src_start_x_3 = intx + 2 < src_width ? intx + 2 : src_width - 1;
                    int src_start_y = inty < 1 ? 0 : inty - 1;
                    int src_end_y = inty;
                    int src_start_y_2 = inty + 1 < src_height ? inty + 1 : src_height - 1;
                    int src_start_y_3 = inty + 2 < src_height ? inty + 2 : src_height - 1;

                    // inPix holds the top sample row: columns start_x, end_x, x_2, x_3, each as
                    // three bytes in B, G, R order.
                    inPix[0] = srcArr[src_start_y * src_stride + src_start_x * 3] & 0xff;
                    inPix[1] = srcArr[src_start_y * src_stride + src_start_x * 3 + 1] & 0xff;
                    inPix[2] = srcArr[src_start_y * src_stride + src_start_x * 3 + 2] & 0xff;
                    inPix[3] = srcArr[src_start_y * src_stride + src_end_x * 3] & 0xff;
                    inPix[4] = srcArr[src_start_y * src_stride + src_end_x * 3 + 1] & 0xff;
                    inPix[5] = srcArr[src_start_y * src_stride + src_end_x * 3 + 2] & 0xff;
                    inPix[6] = srcArr[src_start_y * src_stride + src_start_x_2 * 3] & 0xff;
                    inPix[7] = srcArr[src_start_y * src_stride + src_start_x_2 * 3 + 1] & 0xff;
                    inPix[8] = srcArr[src_start_y * src_stride + src_start_x_2 * 3 + 2] & 0xff;
                    inPix[9] = srcArr[src_start_y * src_stride + src_start_x_3 * 3] & 0xff;
                    inPix[10] = srcArr[src_start_y * src_stride + src_start_x_3 * 3 + 1] & 0xff;
                    inPix[11] = srcArr[src_start_y * src_stride + src_start_x_3 * 3 + 2] & 0xff;

                    // Second block of 12 values is the row at inty itself; the curve passes
                    // through these when fracy is 0.
                    inPix[12] = srcArr[src_end_y * src_stride + src_start_x * 3] & 0xff;
                    inPix[13] = srcArr[src_end_y * src_stride + src_start_x * 3 + 1] & 0xff;
                    inPix[14] = srcArr[src_end_y * src_stride + src_start_x * 3 + 2] & 0xff;
                    inPix[15] = srcArr[src_end_y * src_stride + src_end_x * 3] & 0xff;
                    inPix[16] = srcArr[src_end_y * src_stride + src_end_x * 3 + 1] & 0xff;
                    inPix[17] = srcArr[src_end_y * src_stride + src_end_x * 3 + 2] & 0xff;
                    inPix[18] = srcArr[src_end_y * src_stride + src_start_x_2 * 3] & 0xff;
                    inPix[19] = srcArr[src_end_y * src_stride + src_start_x_2 * 3 + 1] & 0xff;
                    inPix[20] = srcArr[src_end_y * src_stride + src_start_x_2 * 3 + 2] & 0xff;
                    inPix[21] = srcArr[src_end_y * src_stride + src_start_x_3 * 3] & 0xff;
                    inPix[22] = srcArr[src_end_y * src_stride + src_start_x_3 * 3 + 1] & 0xff;
                    inPix[23] = srcArr[src_end_y * src_stride + src_start_x_3 * 3 + 2] & 0xff;

                    // Third block is the row below, reached exactly when fracy is 1.
                    inPix[24] = srcArr[src_start_y_2 * src_stride + src_start_x * 3] & 0xff;
                    inPix[25] = srcArr[src_start_y_2 * src_stride + src_start_x * 3 + 1] & 0xff;
                    inPix[26] = srcArr[src_start_y_2 * src_stride + src_start_x * 3 + 2] & 0xff;
                    inPix[27] = srcArr[src_start_y_2 * src_stride + src_end_x * 3] & 0xff;
                    inPix[28] = srcArr[src_start_y_2 * src_stride + src_end_x * 3 + 1] & 0xff;
                    inPix[29] = srcArr[src_start_y_2 * src_stride + src_end_x * 3 + 2] & 0xff;
                    inPix[30] = srcArr[src_start_y_2 * src_stride + src_start_x_2 * 3] & 0xff;
                    inPix[31] = srcArr[src_start_y_2 * src_stride + src_start_x_2 * 3 + 1] & 0xff;
                    inPix[32] = srcArr[src_start_y_2 * src_stride + src_start_x_2 * 3 + 2] & 0xff;
                    inPix[33] = srcArr[src_start_y_2 * src_stride + src_start_x_3 * 3] & 0xff;
                    inPix[34] = srcArr[src_start_y_2 * src_stride + src_start_x_3 * 3 + 1] & 0xff;
                    inPix[35] = srcArr[src_start_y_2 * src_stride + src_start_x_3 * 3 + 2] & 0xff;

                    // Fourth block is two rows below; it only shapes the curve between rows two
                    // and three.
                    inPix[36] = srcArr[src_start_y_3 * src_stride + src_start_x * 3] & 0xff;
                    inPix[37] = srcArr[src_start_y_3 * src_stride + src_start_x * 3 + 1] & 0xff;
                    inPix[38] = srcArr[src_start_y_3 * src_stride + src_start_x * 3 + 2] & 0xff;
                    inPix[39] = srcArr[src_start_y_3 * src_stride + src_end_x * 3] & 0xff;
                    inPix[40] = srcArr[src_start_y_3 * src_stride + src_end_x * 3 + 1] & 0xff;
                    inPix[41] = srcArr[src_start_y_3 * src_stride + src_end_x * 3 + 2] & 0xff;
                    inPix[42] = srcArr[src_start_y_3 * src_stride + src_start_x_2 * 3] & 0xff;
                    inPix[43] = srcArr[src_start_y_3 * src_stride + src_start_x_2 * 3 + 1] & 0xff;
                    inPix[44] = srcArr[src_start_y_3 * src_stride + src_start_x_2 * 3 + 2] & 0xff;
                    inPix[45] = srcArr[src_start_y_3 * src_stride + src_start_x_3 * 3] & 0xff;
                    inPix[46] = srcArr[src_start_y_3 * src_stride + src_start_x_3 * 3 + 1] & 0xff;
                    inPix[47] = srcArr[src_start_y_3 * src_stride + src_start_x_3 * 3 + 2] & 0xff;

                    // result[k] is the vertical cubic for column k / 3 and channel k % 3, with
                    // samples p0..p3 from the four row blocks. It gives p1 at f = 0 and p2 at f =
                    // 1: the bracketed terms then sum to 6 * (p2 - p1), which divided by 6 added
                    // to p1 gives p2.
                    result[0] = (int)(inPix[12] + ((6 * inPix[24] - 3 * inPix[12] - 2 * inPix[0] - inPix[36]) * fracy + 3 * (inPix[24] - inPix[12] - inPix[12] + inPix[0]) * fracy2 + (3 * (inPix[12] - inPix[24]) - inPix[0] + inPix[36]) * fracy3) / 6.0f);
                    result[1] = (int)(inPix[13] + ((6 * inPix[25] - 3 * inPix[13] - 2 * inPix[1] - inPix[37]) * fracy + 3 * (inPix[25] - inPix[13] - inPix[13] + inPix[1]) * fracy2 + (3 * (inPix[13] - inPix[25]) - inPix[1] + inPix[37]) * fracy3) / 6.0f);
                    result[2] = (int)(inPix[14] + ((6 * inPix[26] - 3 * inPix[14] - 2 * inPix[2] - inPix[38]) * fracy + 3 * (inPix[26] - inPix[14] - inPix[14] + inPix[2]) * fracy2 + (3 * (inPix[14] - inPix[26]) - inPix[2] + inPix[38]) * fracy3) / 6.0f);
                    result[3] = (int)(inPix[15] + ((6 * inPix[27] - 3 * inPix[15] - 2 * inPix[3] - inPix[39]) * fracy + 3 * (inPix[27] - inPix[15] - inPix[15] + inPix[3]) * fracy2 + (3 * (inPix[15] - inPix[27]) - inPix[3] + inPix[39]) * fracy3) / 6.0f);
                    result[4] = (int)(inPix[16] + ((6 * inPix[28] - 3 * inPix[16] - 2 * inPix[4] - inPix[40]) * fracy + 3 * (inPix[28] - inPix[16] - inPix[16] + inPix[4]) * fracy2 + (3 * (inPix[16] - inPix[28]) - inPix[4] + inPix[40]) * fracy3) / 6.0f);
                    result[5] = (int)(inPix[17] + ((6 * inPix[29] - 3 * inPix[17] - 2 * inPix[5] - inPix[41]) * fracy + 3 * (inPix[29] - inPix[17] - inPix[17] + inPix[5]) * fracy2 + (3 * (inPix[17] - inPix[29]) - inPix[5] + inPix[41]) * fracy3) / 6.0f);
                    result[6] = (int)(inPix[18] + ((6 * inPix[30] - 3 * inPix[18] - 2 * inPix[6] - inPix[42]) * fracy + 3 * (inPix[30] - inPix[18] - inPix[18] + inPix[6]) * fracy2 + (3 * (inPix[18] - inPix[30]) - inPix[6] + inPix[42]) * fracy3) / 6.0f);
                    result[7] = (int)(inPix[19] + ((6 * inPix[31] - 3 * inPix[19] - 2 * inPix[7] - inPix[43]) * fracy + 3 * (inPix[31] - inPix[19] - inPix[19] + inPix[7]) * fracy2 + (3 * (inPix[19] - inPix[31]) - inPix[7] + inPix[43]) * fracy3) / 6.0f);
                    result[8] = (int)(inPix[20] + ((6 * inPix[32] - 3 * inPix[20] - 2 * inPix[8] - inPix[44]) * fracy + 3 * (inPix[32] - inPix[20] - inPix[20] + inPix[8]) * fracy2 + (3 * (inPix[20] - inPix[32]) - inPix[8] + inPix[44]) * fracy3) / 6.0f);
                    result[9] = (int)(inPix[21] + ((6 * inPix[33] - 3 * inPix[21] - 2 * inPix[9] - inPix[45]) * fracy + 3 * (inPix[33] - inPix[21] - inPix[21] + inPix[9]) * fracy2 + (3 * (inPix[21] - inPix[33]) - inPix[9] + inPix[45]) * fracy3) / 6.0f);
                    result[10] = (int)(inPix[22] + ((6 * inPix[34] - 3 * inPix[22] - 2 * inPix[10] - inPix[46]) * fracy + 3 * (inPix[34] - inPix[22] - inPix[22] + inPix[10]) * fracy2 + (3 * (inPix[22] - inPix[34]) - inPix[10] + inPix[46]) * fracy3) / 6.0f);
                    result[11] = (int)(inPix[23] + ((6 * inPix[35] - 3 * inPix[23] - 2 * inPix[11] - inPix[47]) * fracy + 3 * (inPix[35] - inPix[23] - inPix[23] + inPix[11]) * fracy2 + (3 * (inPix[23] - inPix[35]) - inPix[11] + inPix[47]) * fracy3) / 6.0f);

                    // The same cubic runs across the four columns: red uses result 2, 5, 8, 11,
                    // green 1, 4, 7, 10 and blue 0, 3, 6, 9.
                    r = (int)(result[5] + ((6 * result[8] - 3 * result[5] - 2 * result[2] - result[11]) * fracx + 3 * (result[8] - result[5] - result[5] + result[2]) * fracx2 + (3 * (result[5] - result[8]) - result[2] + result[11]) * fracx3) / 6.0f);
                    if (r > 255)
                        r = 255;
                    if (r < 0)
                        r = 0;
                    // Cubic curves can overshoot, so each channel is clamped to 0..255 before it
                    // is stored in the tightly packed destination array.
                    destArr[(j * dest_width + i) * 3 + 2] = (byte)r;

                    g = (int)(result[4] + ((6 * result[7] - 3 * result[4] - 2 * result[1] - result[10]) * fracx + 3 * (result[7] - result[4] - result[4] + result[1]) * fracx2 + (3 * (result[4] - result[7]) - result[1] + result[10]) * fracx3) / 6.0f);
                    if (g > 255)
                        g = 255;
                    if (g < 0)
                        g = 0;
                    destArr[(j * dest_width + i) * 3 + 1] = (byte)g;

                    b = (int)(result[3] + ((6 * result[6] - 3 * result[3] - 2 * result[0] - result[9]) * fracx + 3 * (result[6] - result[3] - result[3] + result[0]) * fracx2 + (3 * (result[3] - result[6]) - result[0] + result[9]) * fracx3) / 6.0f);
                    if (b > 255)
                        b = 255;
                    if (b < 0)
                        b = 0;
                    destArr[(j * dest_width + i) * 3] = (byte)b;
                }
            }
            

            // destArr is packed at exactly 3 bytes per pixel per row, without stride padding.
            return ByteArrayToBitmap(destArr, dest_width, dest_height);
        }

        /// <summary>
        /// Applies a 3x3 kernel to every interior pixel of a 3-bytes-per-pixel bitmap and returns a
        /// new 24 bpp bitmap. Each of the three bytes of a pixel is filtered on its own, and
        /// results are truncated toward zero and clamped to 0..255.
        /// </summary>
        public Bitmap createSharpenedImage(Bitmap src, int sharpen_mode)
        {
            int width = src.Width;
            int height = src.Height;
            int i, j;
            int intR = 0, intG = 0, intB = 0;
            int d;
            // All kernels read from unmodified copies of the source, so already-filtered
            // neighbours never feed back into later pixels.
            byte[] srcArr = BitmapToByteArray(src); //temp[original image]
            int temp_stride = GetBitmapStride(src);
            byte[] temp = BitmapToByteArray(src);
            int src_stride = GetBitmapStride(src);
            Bitmap dest = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            int dest_stride = GetBitmapStride(dest);
            // The output starts as a copy of the source, so the one-pixel border the loops skip
            // keeps its original values.
            byte[] destArr = BitmapToByteArray(src);

            //intensity sharpening
            for (j = 1; j < height - 1; j++)
            {
                for (i = 1; i < width - 1; i++)
                {
                    // The kernel weights are 1 2 1 / 2 -12 2 / 1 2 1, and the output is centre
                    // minus half the kernel sum. Example: centre 100 with all neighbours 110 gives
                    // sum 120 and (200 - 120) / 2 = 40.
                    if (sharpen_mode == 2) //sharpen : more strongly
                    {
                        d = (j - 1) * src_stride + (i - 1) * 3;
                        intR = srcArr[d++];
                        intG = srcArr[d++];
                        intB = srcArr[d++];
                        intR += srcArr[d++] * 2;
                        intG += srcArr[d++] * 2;
                        intB += srcArr[d++] * 2;
                        intR += srcArr[d++];
                        intG += srcArr[d++];
                        intB += srcArr[d++];
                        d = j * src_stride + (i - 1) * 3;
                        intR += srcArr[d++] * 2;
                        intG += srcArr[d++] * 2;
                        intB += srcArr[d++] * 2;
                        intR -= srcArr[d++] * 12;
                        intG -= srcArr[d++] * 12;
                        intB -= srcArr[d++] * 12;
                        intR += srcArr[d++] * 2;
                        intG += srcArr[d++] * 2;
                        intB += srcArr[d++] * 2;
                        d = (j + 1) * src_stride + (i - 1) * 3;
                        intR += srcArr[d++];
                        intG += srcArr[d++];
                        intB += srcArr[d++];
                        intR += srcArr[d++] * 2;
                        intG += srcArr[d++] * 2;
                        intB += srcArr[d++] * 2;
                        intR += srcArr[d++];
                        intG += srcArr[d++];
                        intB += srcArr[d++];
                        // The destination index uses dest_stride while the source uses src_stride;
                        // both come from same-sized 24 bpp bitmaps.
                        d = (srcArr[j * src_stride + i * 3] * 2 - intR) / 2;
                        if (d < 0) d = 0;
                        if (d > 255) d = 255;
                        destArr[j * dest_stride + i * 3] = (byte)d;
                        d = (srcArr[j * src_stride + i * 3 + 1] * 2 - intG) / 2;
                        if (d < 0) d = 0;
                        if (d > 255) d = 255;
                        destArr[j * dest_stride + i * 3 + 1] = (byte)d;
                        d = (srcArr[j * src_stride + i * 3 + 2] * 2 - intB) / 2;
                        if (d < 0) d = 0;
                        if (d > 255) d = 255;
                        destArr[j * dest_stride + i * 3 + 2] = (byte)d;
                    }
                    /* blur
                    * addition of differentiated image to src-image (x5)
                    */
                    else if (sharpen_mode == 4)
                    {
                        // Same 1 2 1 / 2 -12 2 / 1 2 1 kernel, read from the temp copy.
                        d = (j - 1) * temp_stride + (i - 1) * 3;
                        intR = temp[d++];
                        intG = temp[d++];
                        intB = temp[d++];
                        intR += temp[d++] * 2;
                        intG += temp[d++] * 2;
                        intB += temp[d++] * 2;
                        intR += temp[d++];
                        intG += temp[d++];
                        intB += temp[d++];
                        d = j * temp_stride + (i - 1) * 3;
                        intR += temp[d++] * 2;
                        intG += temp[d++] * 2;
                        intB += temp[d++] * 2;
                        intR -= temp[d++] * 12;
                        intG -= temp[d++] * 12;
                        intB -= temp[d++] * 12;
                        intR += temp[d++] * 2;
                        intG += temp[d++] * 2;
                        intB += temp[d++] * 2;
                        d = (j + 1) * temp_stride + (i - 1) * 3;
                        intR += temp[d++];
                        intG += temp[d++];
                        intB += temp[d++];
                        intR += temp[d++] * 2;
                        intG += temp[d++] * 2;
                        intB += temp[d++] * 2;
                        intR += temp[d++];
                        intG += temp[d++];
                        intB += temp[d++];
                        // Adds a fifth of the kernel sum: centre 100 with neighbours 110 gives sum
                        // 120 and (500 + 120) / 5 = 124.
                        d = (temp[j * temp_stride + i * 3] * 5 + intR) / 5;
                        if (d < 0) d = 0;
                        if (d > 255) d = 255;
                        destArr[j * dest_stride + i * 3] = (byte)d;
                        d = (temp[j * temp_stride + i * 3 + 1] * 5 + intG) / 5;
                        if (d < 0) d = 0;
                        if (d > 255) d = 255;
                        destArr[j * dest_stride + i * 3 + 1] = (byte)d;
                        d = (temp[j * temp_stride + i * 3 + 2] * 5 + intB) / 5;
                        if (d < 0) d = 0;
                        if (d > 255) d = 255;
                        destArr[j * dest_stride + i * 3 + 2] = (byte)d;
                    }
                    /* sharpen
                    * as all directions sharpening
                    * subtraction of differentiated image from src-image (x5)
                    */
                    else
                    {
                        // Weights are 1 everywhere and -8 at the centre, so a flat area sums to 0
                        // and is left unchanged.
                        d = (j - 1) * src_stride + (i - 1) * 3;
                        intR = srcArr[d++];
                        intG = srcArr[d++];
                        intB = srcArr[d++];
                        intR += srcArr[d++];
                        intG += srcArr[d++];
                        intB += srcArr[d++];
                        intR += srcArr[d++];
                        intG += srcArr[d++];
                        intB += srcArr[d++];
                        d = j * src_stride + (i - 1) * 3;
                        intR += srcArr[d++];
                        intG += srcArr[d++];
                        intB += srcArr[d++];
                        intR -= srcArr[d++] * 8;
                        intG -= srcArr[d++] * 8;
                        intB -= srcArr[d++] * 8;
                        intR += srcArr[d++];
                        intG += srcArr[d++];
                        intB += srcArr[d++];
                        d = (j + 1) * src_stride + (i - 1) * 3;
                        intR += srcArr[d++];
                        intG += srcArr[d++];
                        intB += srcArr[d++];
                        intR += srcArr[d++];
                        intG += srcArr[d++];
                        intB += srcArr[d++];
                        intR += srcArr[d++];
                        intG += srcArr[d++];
                        intB += srcArr[d++];
                        // Subtracts a fifth of the kernel sum: centre 100 with neighbours 110
                        // gives sum 80 and (500 - 80) / 5 = 84.
                        d = (srcArr[j * src_stride + i * 3] * 5 - intR) / 5;
                        if (d < 0) d = 0;
                        if (d > 255) d = 255;
                        destArr[j * dest_stride + i * 3] = (byte)d;
                        d = (srcArr[j * src_stride + i * 3 + 1] * 5 - intG) / 5;
                        if (d < 0) d = 0;
                        if (d > 255) d = 255;
                        destArr[j * dest_stride + i * 3 + 1] = (byte)d;
                        d = (srcArr[j * src_stride + i * 3 + 2] * 5 - intB) / 5;
                        if (d < 0) d = 0;
                        if (d > 255) d = 255;
                        destArr[j * dest_stride + i * 3 + 2] = (byte)d;
                    }

                }
            }
            // Wraps the filtered bytes in a fresh 24 bpp bitmap; the dest created above served
            // only to read its stride.
            dest = ByteArrayToBitmap(destArr, width, height);
            return dest;
        }

        /// <summary>
        /// Maps a slider level to the brightness point as (level - 50) * 5, accepting only results
        /// strictly between -256 and 256, which means levels -1 to 101. Example: 50 gives 0, 80
        /// gives 150. A rejected level returns false and leaves m_divPorint unchanged.
        /// </summary>
        public bool SetDitherBrightness(int divlevel)
        {
            int point = (divlevel - 50) * 5;
            if (point < 256 && point > -256)
            {
                m_divPorint = point;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mode 0 always turns filtering off, whatever bEnable says. Mode 3 is stored as 4, the
        /// branch createSharpenedImage treats as blur, and other modes are stored unchanged.
        /// </summary>
        private void SetSharpenEnable(bool bEnable, int p_shapern_mode)
        {
            if (p_shapern_mode == 0)
                bEnable = false;
            if (p_shapern_mode == 3)
                p_shapern_mode = 4;

            bSharpenEnable = bEnable;
            mSharpenMode = p_shapern_mode;
        }

        /// <summary>
        /// Copies the locked pixel data, including each row's stride padding, into a new array of
        /// Stride * Height bytes in the bitmap's own pixel format.
        /// </summary>
        public static byte[] BitmapToByteArray(Bitmap bitmap)
        {
            byte[] rgbValues = null;
            BitmapData bmpData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
            // Stride is the padded row length; for 24 bpp it is width * 3 rounded up to a multiple
            // of 4, so width 383 gives 1152 instead of 1149.
            int bytes = bmpData.Stride * bitmap.Height;
            rgbValues = new byte[bytes];
            IntPtr ptr = bmpData.Scan0;
            System.Runtime.InteropServices.Marshal.Copy(ptr, rgbValues, 0, bytes);
            bitmap.UnlockBits(bmpData);            
            return rgbValues;           
        }

        /// <summary>
        /// Creates a 24 bpp bitmap and fills it from imagesSource, which must hold at least Stride
        /// * height bytes laid out with that stride.
        /// </summary>
        private static Bitmap ByteArrayToBitmap(byte[] imagesSource, int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.WriteOnly, bmp.PixelFormat);
            int bytes = bmpData.Stride * bmp.Height;
            IntPtr ptr = bmpData.Scan0;
            // Copies exactly stride * height bytes from the start of the array; extra bytes are
            // ignored.
            System.Runtime.InteropServices.Marshal.Copy(imagesSource, 0, ptr, bytes);
            bmp.UnlockBits(bmpData);
            return bmp;          
        }

        /// <summary>
        /// Locks and immediately unlocks the whole bitmap just to read the row stride for its
        /// current pixel format.
        /// </summary>
        private static int GetBitmapStride(Bitmap bmp)
        {
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, bmp.PixelFormat);
            bmp.UnlockBits(data);
            return data.Stride;
        }

        /// <summary>
        /// Locks the whole bitmap read-only to read Scan0, then unlocks it before returning that
        /// address.
        /// </summary>
        private static IntPtr GetBitmapStartPointer(Bitmap bmp)
        {
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, bmp.PixelFormat);
            bmp.UnlockBits(data);
            return data.Scan0;
        }
    }
}
