/*
 * Controller for a screen that edits the NLU list of one register: it fills a list grid and an
 * option grid from stored data, lets the user copy an option's code and description into a list
 * row, saves the grid back to storage and transfers program data to or from the register. When no
 * NLU rows exist on load, it builds defaults from resource program files on a background worker
 * and then loads again. Every save or transfer runs on a BackgroundWorker while a wait dialog
 * shows and the main form is disabled; each completion handler re-enables the form and reports.
 * Transfer messages collect in commResult through the CommResult event, and doneEvent lets
 * CheckValueChanged block until a save has finished.
 */
namespace Main.Program
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Threading;
    using System.Windows.Forms;
    using Common.Define;
    using Common.EcrData;
    using Common.EcrData.Program;
    using Main.AppLibrary;
    using Main.Communication;
    using Main.MainForm;
    using Main.Resources.Language;

    internal class NluC
    {
        private EcrInfo SelectedEcr;
        private NluV View;
        /// <summary>
        /// Set by ChangeValue and cleared after a save; CheckValueChanged and UpDown use it to
        /// decide whether to offer saving first.
        /// </summary>
        public bool valueChanged;

        /// <summary>
        /// Cleared at the start of each transfer; each message is appended with a trailing CRLF,
        /// and the completion handler decides success from the exact text.
        /// </summary>
        public string commResult { get; set; }
        public event GetCommResult CommResult;

        /// <summary>
        /// Guards appends to commResult, which happen on a worker thread.
        /// </summary>
        private object lockThis = new object();
        /// <summary>
        /// Starts unsignaled; SaveData sets it in its finally block to release a waiting
        /// CheckValueChanged.
        /// </summary>
        private AutoResetEvent doneEvent = new AutoResetEvent(false);

        public NluC(NluV _view, EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;

            // Subscribes the class's own handler so the direct CommResult calls in UpDownData
            // always have a target and their text reaches commResult.
            CommResult += new GetCommResult(GetCommResult);
        }

        public static bool IsThereData(int _storeid, int _regid)
        {
            // True when the NLU table holds at least one row for this store and register pair.
            DataTable dt = NluM.SelectTable(_storeid, _regid);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        public void LoadForm()
        {
            if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                // With stored rows the right panel is shown and both grids are filled; otherwise
                // the panel stays hidden until default creation finishes and calls LoadForm again.
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                UpdateDgvList();
                UpdateDgvOption();
            }
            else
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
                CreateDefaultData();
            }
        }

        public void UpdateDgvList()
        {
            try
            {
                DataTable dt = NluM.SelectList(SelectedEcr.StoreId, SelectedEcr.RegId);
                View.dgvList.DataSource = dt;

                // n numbers the columns 0, 1 and 2; column 1 holds the PLU code that SaveData
                // reads and ChangeValue writes, and column 2 holds the description.
                int n = 0;
                AppLib_UI.CreateDgvColumn(View.dgvList, n++, DescList.NLU_CODE, 100, DataGridViewContentAlignment.MiddleLeft);
                AppLib_UI.CreateDgvColumn(View.dgvList, n++, DescList.PLU_CODE, 100, DataGridViewContentAlignment.MiddleLeft);
                AppLib_UI.CreateDgvColumn(View.dgvList, n++, DescList.PLU_DESCRIPTION, 170, DataGridViewContentAlignment.MiddleLeft);
            }
            catch (System.Exception _e)
            {
                MainFormV.ShowWarningMsg(_e.Message + "\r\n\r\n" + _e.StackTrace + "\r\n");
            }
        }

        public void UpdateDgvOption()
        {
            try
            {
                const int PGM_KIND = 1;
                // The option grid is filled from the PLU list of this register, with the constant
                // 1 passed as the kind.
                DataTable dt = PluM.SelectList(SelectedEcr.StoreId, SelectedEcr.RegId, PGM_KIND);
                
                View.dgvOption.DataSource = dt;

                int n = 0;
                AppLib_UI.CreateDgvColumn(View.dgvOption, n++, DescList.CODE, 100, DataGridViewContentAlignment.MiddleLeft);
                AppLib_UI.CreateDgvColumn(View.dgvOption, n++, DescList.DESCRIPTION, 295, DataGridViewContentAlignment.MiddleLeft);
                // The third column of the PLU result is hidden, so only code and description show.
                View.dgvOption.Columns[2].Visible = false;
            }
            catch (Exception _e)
            {
                MainFormV.ShowWarningMsg(_e.Message + "\r\n\r\n" + _e.StackTrace + "\r\n");
            }
        }

        public void CreateDefaultData()
        {
            BackgroundWorker createWorker = new BackgroundWorker();
            createWorker.DoWork += new DoWorkEventHandler(createWorker_DoWork);
            createWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);

            // The form stays disabled until createWorker_RunWorkerCompleted runs on the UI thread.
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            createWorker.RunWorkerAsync();
        }

        private void createWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var resPath = AppLib_UI.GetResourcePath(SelectedEcr.Model);
            var miscFile = string.Empty;
            // Runs on the worker thread; PLU data is loaded from plu.pgm only when none is stored,
            // because the option grid reads from it.
            if (!PluC.IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                PluM.PgmUpDown(new CommC(resPath + "/plu.pgm", 1), 
                    SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
            }

            // NR-500 with a 48KEY keyboard uses misc_48key.pgm, NR-500 with any other keyboard
            // uses misc_90key.pgm, and every other model uses misc.pgm.
            if (SelectedEcr.Model == "NR-500")
            {
                miscFile = SelectedEcr.Keyboard == "48KEY" ? "misc_48key.pgm" : "misc_90key.pgm";
            }
            else
            {
                miscFile = "misc.pgm";
            }

            MiscM.PgmUpDown(new CommC(resPath + "/" + miscFile, 1),
                SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP, MiscM.ONLY_NLU);
        }

        private void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            // An exception thrown in DoWork arrives here as e.Error; the panel then stays hidden
            // and only the error is shown.
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
            LoadForm();

            MainFormV.ClosePlzWait();
        }

        public void CheckValueChanged()
        {
            if (valueChanged == true)
            {
                // When the user answers Yes, the calling thread blocks on doneEvent until SaveData
                // finishes; the event is reset first so an earlier signal cannot release the wait
                // early.
                if (MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                {
                    doneEvent.Reset();
                    Save();
                    doneEvent.WaitOne();
                }
            }
        }

        public void Save()
        {
            BackgroundWorker saveWorker = new BackgroundWorker();
            saveWorker.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
            saveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);

            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            saveWorker.RunWorkerAsync();
        }

        private void SaveData()
        {
            try
            {
                // The units are built from the grid first, one unit per row in grid order, and
                // then all stored rows for this register are deleted and replaced by them.
                EcrData<Nlu> insertData = new EcrData<Nlu>();

                for (int ii = 0; ii < View.dgvList.RowCount; ii++)
                {
                    Nlu unit = new Nlu();

                    // Only column 1 is stored, as an unsigned 64-bit code; a null cell gives 0,
                    // while text that is not a number throws, and the worker reports it as
                    // e.Error.
                    unit.PluCode = Convert.ToUInt64(View.dgvList[1, ii].Value);

                    insertData.AddUnit(unit);
                }

                // All stored rows for the register are replaced, so an empty grid leaves none.
                NluM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
                NluM.InsertData(insertData, SelectedEcr.StoreId, SelectedEcr.RegId);
            }
            finally
            {
                // Runs whether or not the save succeeded, so a thread waiting in CheckValueChanged
                // is always released.
                doneEvent.Set();
                valueChanged = false;
            }
        }

        private void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
        }

        private void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // Reloads the list from storage so the grid shows what was actually saved.
            UpdateDgvList();

            valueChanged = false;

            MainFormV.ClosePlzWait(DescList.MSG_SAVED, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        public void ChangeValue()
        {
            // Needs a selected row in both grids; with either selection empty, SelectedRows[0]
            // throws.
            string optCode = View.dgvOption.SelectedRows[0].Cells[0].FormattedValue.ToString();
            string optDesc = View.dgvOption.SelectedRows[0].Cells[1].FormattedValue.ToString();
            int selectedRow = View.dgvList.SelectedRows[0].Index;

            // Code goes to column 1 and description to column 2 of the selected list row.
            View.dgvList[1, selectedRow].Value = optCode;
            View.dgvList[2, selectedRow].Value = optDesc;

            valueChanged = true;
        }

        private void GetCommResult(string msg)
        {
            lock (lockThis)
            {
                // The lock keeps concurrent appends from losing text.
                commResult += msg + "\r\n";
            }
        }

        public void UpDown()
        {
            // 이더넷 && 연결되지 않았으면 
            if (SelectedEcr.CommType == "ETHERNET" && !EcrInfo.CheckConnectedEthernetEcr(SelectedEcr.MacAddr))
            {
                // An Ethernet register has to be connected to the server before any transfer
                // starts.
                MainFormV.ShowWarningMsg(DescList.MSG_YOU_HAVE_TO_CONNECT_ECR_TO_SERVER);
                return;
            }

            // Only a DOWN transfer with unsaved edits asks to save; answering No falls through to
            // a plain transfer without saving the grid.
            if (View.CommDirection == ConstDefine.CommDirection.DOWN && valueChanged == true)
            {
                if (MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                {
                    BackgroundWorker saveDownWorker = new BackgroundWorker();
                    saveDownWorker.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
                    // Shares the transfer completion handler, so the result is reported in the
                    // same way.
                    saveDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

                    MainFormV.ShowPlzWait();
                    View.mainFormV.Enabled = false;
                    saveDownWorker.RunWorkerAsync();

                    return;
                }
            }

            BackgroundWorker upDownWorker = new BackgroundWorker();
            upDownWorker.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
            upDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            upDownWorker.RunWorkerAsync();
        }

        private void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
            // Saving comes first so the stored rows include the grid edits; if SaveData throws,
            // the transfer is skipped and the error arrives as e.Error.
            UpDownData();
        }

        private void UpDownData()
        {
            CommC comm = null;

            commResult = string.Empty;
            try
            {
                // SERIAL connects by port and baud rate; any other type connects by MAC address.
                if (SelectedEcr.CommType == "SERIAL")
                {
                    comm = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                }
                else
                {
                    comm = new CommC(SelectedEcr.MacAddr);
                }

                if (View.CommDirection == ConstDefine.CommDirection.UP)
                {
                    // In the UP direction the PLU program is transferred first, but only when no
                    // PLU data is stored for this register.
                    if (!PluC.IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
                    {
                        PluM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);
                    }
                }

                // Misc data is limited to the NLU part by ONLY_NLU, in either direction.
                MiscM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection, MiscM.ONLY_NLU);

                if (View.CommDirection == ConstDefine.CommDirection.UP)
                {
                    CommResult(DescList.MSG_UPLOADED);
                }
                else
                {
                    CommResult(DescList.MSG_DOWNLOADED);
                }
            }
            catch (System.Exception _e)
            {
                // Exceptions become a message here, so the worker ends without e.Error and the
                // failure is detected by the text check in the completion handler.
                CommResult(_e.Message);
            }
            finally
            {
                try
                {
                    // Only serial connections are disposed; if the constructor threw, comm is null
                    // and the resulting exception is swallowed by the empty catch.
                    if (SelectedEcr.CommType == "SERIAL")
                    {
                        comm.Dispose();
                    }
                }
                catch { }
            }
        }

        private void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UpDownData();
        }

        private void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // Success means commResult is exactly one success message plus CRLF; for example, an
            // upload that threw "Timeout" leaves "Timeout\r\n", which matches neither and is shown
            // as an error.
            if (commResult == DescList.MSG_UPLOADED + "\r\n" ||
                commResult == DescList.MSG_DOWNLOADED + "\r\n")
            {
                MainFormV.ClosePlzWait(commResult, System.Windows.Forms.MessageBoxIcon.Asterisk);

                // After a successful transfer the grids are reloaded from storage.
                LoadForm();
            }
            else
            {
                MainFormV.ClosePlzWait(commResult, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
