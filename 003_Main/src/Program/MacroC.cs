/*
 * Edits the macros of one selected register (ECR). Macro rows and their key codes are read from
 * storage into the view's TempDesc and TempBuf buffers. The combo box, list view and keyboard grid
 * are filled from those buffers, and the buffers are written back on save. Creating default data,
 * saving, and uploading or downloading each run on a BackgroundWorker while the main form is
 * disabled behind a wait box; each completion handler re-enables the form and refreshes the
 * controls. During a transfer, messages collect in commResult through the CommResult event, and
 * success is decided by comparing that text.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using Main.AppLibrary;
using Main.MainForm;
using Main.Communication;
using Main.Resources.Language;
using Common.Define;
using Common.EcrData.Program;

namespace Main.Program
{
    /// <summary>
    /// Holds no macro data of its own: the view owns TempDesc, TempBuf, valueChanged, macroIndex
    /// and CommDirection, and this class reads and writes them directly.
    /// </summary>
    internal class MacroC
    {

        /// <summary>
        /// UpDownData clears this text, each CommResult raise appends one line ending in CRLF, and
        /// upDownWorker_RunWorkerCompleted shows it and tests it for success.
        /// </summary>
        public string commResult { get; set; }
        /// <summary>
        /// Subscribed to GetCommResult in the constructor, so raising it from a worker thread
        /// appends to commResult.
        /// </summary>
        public event GetCommResult CommResult;

        private MainForm.EcrInfo SelectedEcr;
        private MacroV View;
        /// <summary>
        /// Guards the append in GetCommResult.
        /// </summary>
        private object lockThis = new object();

        /// <summary>
        /// Picks the description shown in txtDesc and the combo entry restored after saving; this
        /// class reads it but never assigns it, so it stays 0 unless set from outside.
        /// </summary>
        public int selectedMacroIndex;

        public MacroC(MacroV _view, MainForm.EcrInfo _selectedEcr)
        {
            this.View = _view;
            this.SelectedEcr = _selectedEcr;

            CommResult += new GetCommResult(this.GetCommResult);
        }

        /// <summary>
        /// Used by UpDownData: when no macro rows are stored, an upload also brings in function
        /// keys and the keyboard layout first.
        /// </summary>
        public static bool IsThereData(Int32 _storeid, Int32 _regid)
        {
            DataTable dt;
            dt = MacroM.SelectMacroTable(_storeid, _regid);

            if (dt.Rows.Count > 0)
                return true;
            else
                return false;
        }

        #region Form Load

        /// <summary>
        /// Panel2 is hidden while the buffers and controls are rebuilt, then shown again. When no
        /// macro rows are stored, CreateDefaultData runs instead, and its completion handler calls
        /// LoadForm again.
        /// </summary>
        public void LoadForm()
        {
            DataTable dt;
            dt = MacroM.SelectMacroTable(SelectedEcr.StoreId, SelectedEcr.RegId);

            if (dt.Rows.Count > 0)
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
                // With 3 macros stored, TempBuf becomes 3 x 51 and TempDesc gets 3 entries. New
                // int slots start at 0, which SaveData treats as the end of a macro's key list.
                View.TempBuf = new int[dt.Rows.Count, 51];
                View.TempDesc = new string[dt.Rows.Count];

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow row;
                    row = dt.Rows[i];
                    View.TempDesc[i] = row["DESC"].ToString();
                }

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Row position i is passed as the macro index, the same 0-based index SaveData
                    // writes with. More than 51 key rows would not fit in one TempBuf row.
                    DataTable innerTable = MacroM.SelectMacroKeyTable(SelectedEcr.StoreId, SelectedEcr.RegId, i);
                    for (int j = 0; j < innerTable.Rows.Count; j++)
                    {
                        DataRow row;
                        row = innerTable.Rows[j];
                        View.TempBuf[i, j] = Convert.ToInt32(row["REL_CODE"]);
                    }
                }

                // Selecting index 0 needs at least one combo item, which the row-count check above
                // ensures.
                UpdateMacroComboBox();
                View.cmbMacroList.SelectedIndex = 0;
                String temp = View.cmbMacroList.SelectedItem.ToString();
                View.cmbMacroList.Text = temp;

                // The keyboard grid is created before it is updated.
                UpdateKbdLayout();
                UpdateControls();

                View.txtDesc.Text = View.TempDesc[selectedMacroIndex];

                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
            }
            else
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
                CreateDefaultData();
            }
        }

        /// <summary>
        /// The third column holds the raw rel code at width 0, so the code stays in each item
        /// without being visible.
        /// </summary>
        public void CreateListViewColumn()
        {
            View.lvMacro.Columns.Add(DescList.NO_);
            View.lvMacro.Columns.Add(DescList.KEY_LIST);
            View.lvMacro.Columns.Add(DescList.CODE);
            View.lvMacro.Columns[0].Width = 30;
            View.lvMacro.Columns[1].Width = 123;
            View.lvMacro.Columns[2].Width = 0;
        }

        #endregion

        #region Control Update

        /// <summary>
        /// Descriptions come from storage, not from TempDesc, so unsaved description edits do not
        /// appear here. Exceptions are reported with their stack trace and not rethrown.
        /// </summary>
        public void UpdateMacroComboBox()
        {
            try
            {
                DataTable dt = MacroM.SelectMacroTable(SelectedEcr.StoreId, SelectedEcr.RegId);

                View.cmbMacroList.Items.Clear();
                View.cmbMacroList.BeginUpdate();

                foreach (DataRow row in dt.Rows)
                {
                    View.cmbMacroList.Items.Add(row["DESC"].ToString());
                }

                View.cmbMacroList.EndUpdate();
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Builds all 51 rows for the macro selected in the combo box, empty slots included: a slot
        /// holding 0 is still listed, with whatever description FunctionKeyM gives for code 0. Slot
        /// i is shown as number i+1. All items are built first and added in one AddRange between
        /// BeginUpdate and EndUpdate. With no selection the index is -1, the buffer read throws,
        /// and the catch reports it.
        /// </summary>
        public void UpdateMacroListView()
        {
            try
            {
                int selectedMacro = View.cmbMacroList.SelectedIndex;

                ListViewItem[] items = new ListViewItem[51];

                for (int i = 0; i < 51; i++)
                {
                    items[i] = new ListViewItem((i + 1).ToString());
                    int itemRelCode = View.TempBuf[selectedMacro, i];
                    items[i].SubItems.Add(FunctionKeyM.GetFunctionKeyDesc(SelectedEcr.StoreId, SelectedEcr.RegId, itemRelCode));
                    items[i].SubItems.Add(itemRelCode.ToString());
                }

                View.lvMacro.Items.Clear();
                View.lvMacro.BeginUpdate();
                View.lvMacro.Items.AddRange(items);
                View.lvMacro.EndUpdate();

                View.txtDesc.Text = View.TempDesc[selectedMacroIndex];
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// LoadForm calls this before UpdateControls, so the grid exists before it is updated.
        /// </summary>
        public void UpdateKbdLayout()
        {
            KeyboardLayoutC.CreateKeyboard(SelectedEcr, View.dgvMacro);
        }

        public void UpdateControls()
        {
            KeyboardLayoutC.UpdateKeyboard(SelectedEcr, View.dgvMacro, 0, true);
        }

        #endregion

        #region Create Data

        /// <summary>
        /// Fills storage from the model's resource .pgm files on a worker thread. The main form
        /// stays disabled until createWorker_RunWorkerCompleted re-enables it.
        /// </summary>
        public void CreateDefaultData()
        {
            BackgroundWorker createWorker = new BackgroundWorker();
            createWorker.DoWork += new DoWorkEventHandler(createWorker_DoWork);
            createWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            createWorker.RunWorkerAsync();
        }

        private void createWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The resource folder depends on the register's model, so each model reads its own
            // files.
            String path = AppLib_UI.GetResourcePath(SelectedEcr.Model);

            // Function keys load first so the macro rel codes can be resolved to key descriptions.
            // Function keys and the keyboard layout load from their .pgm files only when none are
            // stored yet, so stored ones are not overwritten.
            if (!FunctionKeyC.IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
                FunctionKeyM.PgmUpDown(new CommC(path + "/function.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.Up);

            if (!KeyboardLayoutC.IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
                MiscM.PgmUpDown(new CommC(path + "/misc.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.Up, MiscM.ONLY_KBD);

            // Macros are loaded without a check, because this worker runs only after LoadForm
            // found no macro rows.
            MacroM.PgmUpDown(new CommC(path + "/macro.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.Up);
        }

        /// <summary>
        /// The form is re-enabled first, whatever the outcome. On success, LoadForm rebuilds the
        /// buffers and controls from the newly stored rows before the wait box closes.
        /// </summary>
        private void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);

                LoadForm();

                MainFormV.ClosePlzWait();
            }
        }
        #endregion

        /// <summary>
        /// Asks only when the view flags unsaved edits. A No answer leaves valueChanged set. Save
        /// runs asynchronously, so this returns before saving finishes.
        /// </summary>
        public void CheckValueChanged()
        {
            if (View.valueChanged)
            {
                if (MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                {
                    Save();
                }
            }
        }
        #region Save

        public void Save()
        {
            BackgroundWorker saveWorker = new BackgroundWorker();
            saveWorker.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
            saveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            saveWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a worker thread. For each macro i, the description row is updated, then the key
        /// rows are replaced by deleting them and inserting them again from a Macro object.
        /// valueChanged is cleared only when every macro got through without an exception.
        /// </summary>
        private void SaveData()
        {
            try
            {
                // This static switch turns off cross-thread checks for every control in the
                // application, so the worker can touch view controls.
                Control.CheckForIllegalCrossThreadCalls = false;

                for (int i = 0; i < View.TempDesc.Length; i++)
                {
                    Macro newMacro = new Macro();
                    newMacro.Description = View.TempDesc[i];

                    MacroM.UpdateData(newMacro, SelectedEcr.StoreId, SelectedEcr.RegId, i);

                    for (int j = 0; j < 51; j++)
                    {
                        // A 0 ends the key list: a buffer row beginning 12, 40, 0, 7 saves codes
                        // 12 and 40 only.
                        if (View.TempBuf[i, j] == 0)
                            break;

                        newMacro.SetRelCode(j, (UInt16)View.TempBuf[i, j]);
                    }

                    // Deleting before inserting leaves only the current key list stored for macro
                    // i.
                    MacroM.DeleteOneData(SelectedEcr.StoreId, SelectedEcr.RegId, i);
                    MacroM.InsertOneData(newMacro, SelectedEcr.StoreId, SelectedEcr.RegId, i);
                }
                View.valueChanged = false;
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        private void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
        }

        /// <summary>
        /// After the wait box closes, the combo box is reloaded from storage and selectedMacroIndex
        /// is selected again. Then the view's macroIndex is read from MacroM for that macro.
        /// </summary>
        private void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainFormV.ClosePlzWait(DescList.MSG_SAVED, MessageBoxIcon.Asterisk);
            }

            UpdateMacroComboBox();
            View.cmbMacroList.SelectedIndex = selectedMacroIndex;
            String temp = View.cmbMacroList.SelectedItem.ToString();
            View.cmbMacroList.Text = temp;

            View.macroIndex = MacroM.GetMacroKeyIndex(SelectedEcr.StoreId, SelectedEcr.RegId, View.cmbMacroList.SelectedIndex);
        }

        #endregion

        #region Up / Down

        /// <summary>
        /// Each message goes on its own line; the lock keeps overlapping raises from interleaving
        /// their appends.
        /// </summary>
        private void GetCommResult(String s)
        {
            lock (lockThis)
            {
                commResult = commResult + s + "\r\n";
            }
        }

        /// <summary>
        /// An Ethernet register must be connected first, otherwise nothing starts. For a download
        /// with unsaved edits, a Yes answer runs saveDownWorker, which saves before transferring so
        /// the register receives the edited macros. A No answer, an upload, or no edits lead to a
        /// plain transfer. Both paths finish in upDownWorker_RunWorkerCompleted.
        /// </summary>
        public void UpDown()
        {
            if (SelectedEcr.CommType == "ETHERNET")
            {
                if (!MainForm.EcrInfo.CheckConnectedEthernetEcr(SelectedEcr.MacAddr))
                {
                    MainFormV.ShowWarningMsg(DescList.MSG_YOU_HAVE_TO_CONNECT_ECR_TO_SERVER);
                    return;
                }
            }

            if (View.CommDirection == ConstDefine.CommDirection.Down)
            {
                if (View.valueChanged)
                {
                    if (MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                    {
                        BackgroundWorker saveDownWorker = new BackgroundWorker();
                        saveDownWorker.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
                        saveDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
                        MainFormV.ShowPlzWait();
                        View.mainFormV.Enabled = false;
                        saveDownWorker.RunWorkerAsync();
                        return;
                    }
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
            UpDownData();
        }

        /// <summary>
        /// Opens a serial connection with the configured port and baud rate, or, for any other comm
        /// type, a connection by MAC address. Failures are reported through CommResult with the
        /// exception message instead of being thrown.
        /// </summary>
        private void UpDownData()
        {
            CommC comm = null;
            // Cleared so that only this run's messages are tested afterwards.
            commResult = string.Empty;

            try
            {
                if (SelectedEcr.CommType == "SERIAL")
                {
                    comm = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                }
                else
                {
                    comm = new CommC(SelectedEcr.MacAddr);
                }

                if (View.CommDirection == ConstDefine.CommDirection.Up)
                {
                    // For an upload into an empty store, function keys and the keyboard layout use
                    // the same connection before the macros do.
                    if (!MacroC.IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
                    {
                        FunctionKeyM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);
                        KeyboardLayoutM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);
                    }
                }

                MacroM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);

                if (View.CommDirection == ConstDefine.CommDirection.Up)
                {
                    CommResult(DescList.MSG_UPLOADED);
                }
                else
                {
                    CommResult(DescList.MSG_DOWNLOADED);
                }
            }
            catch (Exception e)
            {
                CommResult(e.Message);
            }
            finally
            {
                // Only serial connections are disposed here. Any error while disposing is ignored,
                // including comm still being null because its constructor threw.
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

        private void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UpDownData();
        }

        /// <summary>
        /// Success means commResult is exactly one uploaded or downloaded line, for example the
        /// downloaded message followed by CRLF; any other text, such as an exception message, is
        /// shown with the error icon.
        /// </summary>
        private void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (commResult == DescList.MSG_UPLOADED + "\r\n" ||
                commResult == DescList.MSG_DOWNLOADED + "\r\n")
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Asterisk);
            }
            else
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);
            }

            DataTable dt = MacroM.SelectMacroTable(SelectedEcr.StoreId, SelectedEcr.RegId);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row;
                row = dt.Rows[i];
                View.TempDesc[i] = row["DESC"].ToString();
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataTable innerTable = MacroM.SelectMacroKeyTable(SelectedEcr.StoreId, SelectedEcr.RegId, i);
                // Each buffer row is zeroed before it is refilled, so a shorter key list does not
                // keep old codes after its end, and SaveData stops at the right slot.
                for (int j = 0; j < 51; j++)
                    View.TempBuf[i, j] = 0;
                for (int j = 0; j < innerTable.Rows.Count; j++)
                {
                    DataRow row;
                    row = innerTable.Rows[j];
                    View.TempBuf[i, j] = Convert.ToInt32(row["REL_CODE"]);
                }
            }

            UpdateMacroComboBox();
            // After a transfer the first macro is selected, and macroIndex below is read for macro
            // 0 to match.
            View.cmbMacroList.SelectedIndex = 0;
            String temp = View.cmbMacroList.SelectedItem.ToString();
            View.cmbMacroList.Text = temp;

            View.macroIndex = MacroM.GetMacroKeyIndex(SelectedEcr.StoreId, SelectedEcr.RegId, 0);

            // Refreshes the list view for the newly selected macro, using the reloaded buffers.
            UpdateMacroListView();
        }

        #endregion
    }
}
