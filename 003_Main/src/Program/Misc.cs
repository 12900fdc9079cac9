/*
 * Drives a screen that edits the serial port settings of one register, picked by store id and
 * register id. LoadForm reads the stored ports through PortM into TempBuf. It then fills a port
 * list grid and an option grid built from ControlsTable. SaveTempBuf writes grid edits back into
 * TempBuf, and Save replaces the stored rows with it. When nothing is stored yet, defaults come
 * from a bundled pgm resource sent through MiscM.PgmUpDown. Database and register transfers run on
 * BackgroundWorkers that share TempBuf, valueChanged and commResult, so LoadForm must fill TempBuf
 * before UpdateControls or SaveTempBuf touch it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Common.Define;
using Common.EcrData.Program;
using Common.EcrData;

using Main.MainForm;
using Main.AppLibrary;
using Main.Resources.Language;
using Main.Communication;

namespace Main.Program
{

    class PortC
    {
        #region Field & Constructor
        /// <summary>
        /// Register whose store id, register id, model, keyboard and connection data drive every
        /// query and transfer here.
        /// </summary>
        EcrInfo SelectedEcr;

        PortV View;
        
        /// <summary>
        /// Working copy of all port units for the register; it stays null until LoadForm finds
        /// stored data.
        /// </summary>
        EcrData<CommunicationOption> TempBuf;

        /// <summary>
        /// Set by SaveTempBuf and cleared by SaveData; CheckValueChanged and UpDown use it to
        /// decide whether to offer a save.
        /// </summary>
        public bool valueChanged = false;

        /// <summary>
        /// Text of the last transfer, built line by line by GetCommResult and judged by
        /// upDownWorker_RunWorkerCompleted.
        /// </summary>
        public string commResult { get; set; }

        public event GetCommResult CommResult;

        /// <summary>
        /// Each row is title, control type, caption, then the selectable values from index 3 on; a
        /// stored option number n is shown as row[n + 3], so a stored baud rate of 4 is "19200".
        /// Row i is paired with the i-th value from Enum.GetValues of OptionType, so rows must stay
        /// in that order. The three TXT rows hold a number that is shown and stored as is.
        /// </summary>
        public List<string[]> ControlsTable = new List<string[]>
        {
            // Title, Type, Caption, Value1, Value2 .....
            new string[]{ "", "CMB", DescList.BAUDRATE, "9600", "1200", "2400", "4800", "19200", "38400", "57600", "115200" },
            new string[]{ "", "CMB", DescList.PARITY_CHECK, DescList.NONE, "ODD", "EVEN" },
            new string[]{ "", "CMB", DescList.DATA_BITS, "8 BIT", "7 BIT" },
            new string[]{ "", "CMB", DescList.STOP_BITS, "1 BIT", "2 BIT" },
            new string[]{ "", "CMB", DescList.DEVICE_FUNCTION, DescList.NONE, DescList.PC, DescList.PRINTER, DescList.SCANNER, DescList.POLE },
            new string[]{ "", "CMB", DescList.PRINTER_TYPE, DescList.NONE, "SAM4s 3 INCH", "SAM4s 2 INCH", "CITIZEN 3550", "EPSON TM-T88II", "STAR SP-200" },
            new string[]{ "", "CMB", DescList.DISPLAY_TYPE, "EPSON", "ICD", "SAM4s" },
            new string[]{ "", "NUO", DescList.SCALE_TYPE, "NCI", "CAS", "SOLO" },
            new string[]{ "", "TXT", DescList.KP_INITIAL_FEEDING_LINE + " (0-20)", "2"           },
            new string[]{ "", "TXT", DescList.KP_ENDING_FEEDING_LINE + " (0-20)", "2"            },
            new string[]{ "", "TXT", DescList.INITIAL_FEEDING_LINE_ON_SLIP + " (0-20)", "2" },
        };

        public PortC(PortV _view, EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;

            // Routes the class's own CommResult calls into GetCommResult, so transfer messages
            // collect in commResult.
            CommResult += new GetCommResult(GetCommResult);
        }
        #endregion


        #region Lock Object
        /// <summary>
        /// Guards the appends to commResult, which run on a worker thread.
        /// </summary>
        readonly object lockThis = new object();
        #endregion

        #region IsThereData
        /// <summary>
        /// True when PortM.SelectTable returns at least one row for this store and register.
        /// </summary>
        public static bool IsThereData( int _storeid, int _regid )
        {
            System.Data.DataTable dataTable = PortM.SelectTable( _storeid, _regid );
            
            if (dataTable.Rows.Count > 0)
                return true;

            return false;
        }
        #endregion

        #region UI Update & Control
        public void LoadForm()
        {
            // With stored data the panel is shown and the grids are filled for the first port;
            // otherwise the panel is hidden while defaults are created, and that worker's
            // completion calls LoadForm again.
            if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                TempBuf = PortM.GetAllData( SelectedEcr.StoreId, SelectedEcr.RegId );

                UpdateDgvList();
                UpdateDgvOption();
                UpdateControls(0);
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
                // Clears old columns and the data source first so the grid can be rebuilt with a
                // manual row count.
                View.dgvList.Columns.Clear();
                View.dgvList.DataSource = null;
                View.dgvList.Update();

                int col = 0;
                // One row per port unit, labelled "PORT# 1", "PORT# 2" and so on by the loop
                // below.
                View.dgvList.RowCount = TempBuf.UnitCount;
                View.dgvList.ColumnCount = 1; 

                AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.PORT, 370, DataGridViewContentAlignment.MiddleLeft);

                for (int row = 0; row < TempBuf.UnitCount; row++)
                {
                    col = 0;
                    View.dgvList.Rows[row].Cells[col++].Value = DescList.PORT + "# " + (row + 1).ToString();
                }
            }
            catch (System.Exception e)
            {
                // Errors are shown with their stack trace and not passed on, so the form stays
                // open.
                MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n" + e.StackTrace + "\r\n");
            }
        }

        public void UpdateDgvOption()
        {
            try
            {
                // Sizes the option grid to one row per ControlsTable entry before the rows are
                // built from the table.
                AppLib_UI.InitializeDataGridView(View.dgvOption, ControlsTable.Count, 275, 120);
                AppLib_UI.CreateDataGridView(View.dgvOption, ControlsTable);
            }
            catch (System.Exception e)
            {
                MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n" + e.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Shows the options of port _index in column 1 of the option grid; for non-number options
        /// the stored value picks the caption, e.g. parity 2 gives optionBuf[5] = "EVEN". A stored
        /// value with no matching caption throws and ends up in the warning box.
        /// </summary>
        public void UpdateControls(int _index)
        {
            try
            {
                // Option item
                string[] optionBuf = null;

                int columIndex = 0;

                System.Array optionItems = System.Enum.GetValues(typeof(CommunicationOption.OptionType));
                for (int i = 0; i < optionItems.Length; i++)
                {
                    optionBuf = ControlsTable[columIndex];

                    CommunicationOption.OptionType option = (CommunicationOption.OptionType)optionItems.GetValue(i);
                    if (option == CommunicationOption.OptionType.KpInitialFeeding ||
                        option == CommunicationOption.OptionType.KpEndingFeeding ||
                        option == CommunicationOption.OptionType.SlipInitialFeeding)
                        View.dgvOption[1, columIndex++].Value = TempBuf.DataUnit[_index].GetCommOption(option).ToString();
                    else
                        View.dgvOption[1, columIndex++].Value = optionBuf[TempBuf.DataUnit[_index].GetCommOption(option) + 3];
                }
            }
            catch (System.Exception e)
            {
                MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n" + e.StackTrace + "\r\n");
            }
        }
        #endregion

        #region Create DefaultData
        /// <summary>
        /// Locks the main form and shows the wait box before the worker starts; the completion
        /// handler undoes both.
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

        void createWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread: picks misc_48key.pgm or misc_90key.pgm for an NR-500 by
            // its keyboard, and misc.pgm for any other model, then sends that resource in the
            // UpLoad direction with MiscM.ONLY_PORT to fill the stored port rows.
            string resourcePath = AppLib_UI.GetResourcePath(SelectedEcr.Model);
            string keyboard = string.Empty;

            if (SelectedEcr.Model == "NR-500")
            {
                if (SelectedEcr.Keyboard == "48KEY")
                    keyboard = "misc_48key.pgm";
                else
                    keyboard = "misc_90key.pgm";
            }
            else
                keyboard = "misc.pgm";
            MiscM.PgmUpDown(new CommC(resourcePath + "/" + keyboard, 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UpLoad, MiscM.ONLY_PORT);
        }

        void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The form is enabled again before the error check so a failed creation does not leave
            // it locked.
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
                return;
            }

            // On success the panel is shown again and LoadForm rereads the newly stored rows.
            ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);

            LoadForm();
            MainFormV.ClosePlzWait();
        }
        #endregion

        #region CheckValueChanged
        /// <summary>
        /// Offers to save only when grid edits are pending; Save is asynchronous, so this returns
        /// before the data is written.
        /// </summary>
        public void CheckValueChanged()
        {
            if (valueChanged)
            {
                if (MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                {
                    Save();
                }
            }
        }
        #endregion

        #region SaveTempBuf
        /// <summary>
        /// Reads the option grid back into the unit of the selected port; with no selected port the
        /// index lookup throws and is reported.
        /// </summary>
        public void SaveTempBuf()
        {
            try
            {
                // Option item
                string[] optionBuf = null;

                int idx = View.dgvList.SelectedRows[0].Index;

                System.Array optionItems = System.Enum.GetValues(typeof(CommunicationOption.OptionType));
                for (int i = 0; i < optionItems.Length; i++)
                {
                    CommunicationOption.OptionType option = (CommunicationOption.OptionType)optionItems.GetValue(i);
                    if (option == CommunicationOption.OptionType.KpInitialFeeding ||
                        option == CommunicationOption.OptionType.KpEndingFeeding ||
                        option == CommunicationOption.OptionType.SlipInitialFeeding)
                        TempBuf.DataUnit[idx].SetCommOption(option, System.Convert.ToInt16(View.dgvOption[1, i].Value));
                    else
                    {
                        optionBuf = ControlsTable[i];

                        // Other options store the position of the matching caption minus 3, e.g.
                        // "EVEN" at index 5 is stored as 2; with no match the option keeps its old
                        // value.
                        for (int j = 3; j < optionBuf.Length; j++)
                        {
                            if (View.dgvOption[1, i].Value.ToString() == optionBuf[j])
                                TempBuf.DataUnit[idx].SetCommOption(option, j - 3);
                        }

                    }
                }

                // Marks pending changes even if the edited values equal the old ones.
                valueChanged = true;
            }
            catch (System.Exception e)
            {
                MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n" + e.StackTrace + "\r\n");
            }
        }
        #endregion

        #region Save Data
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
        /// Runs on a worker thread: deletes every stored port row of the register, inserts TempBuf,
        /// then rereads TempBuf so it matches what was written.
        /// </summary>
        void SaveData()
        {
            PortM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
            PortM.InsertData(TempBuf, SelectedEcr.StoreId, SelectedEcr.RegId);

            TempBuf = PortM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);

            valueChanged = false;
        }

        void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
        }

        void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
                return;
            }

            // Only reached without an error, so the saved message means both delete and insert
            // went through.
            MainFormV.ClosePlzWait(DescList.MSG_SAVED, MessageBoxIcon.Information);
        }
        #endregion

        #region Get Communication Result
        /// <summary>
        /// Runs on the worker thread; each message becomes one line ending in "\r\n".
        /// </summary>
        void GetCommResult(string s)
        {
            lock (lockThis)
            {
                commResult = commResult + s + "\r\n";
            }
        }
        #endregion

        #region UpDown
        public void UpDown()
        {
            //Ethernet
            if (SelectedEcr.CommType == "ETHERNET" && !EcrInfo.CheckConnectedEthernetEcr(SelectedEcr.MacAddr))
            {
                MainFormV.ShowWarningMsg(DescList.MSG_YOU_HAVE_TO_CONNECT_ECR_TO_SERVER);
                return;
            }

            // When downloading with unsaved edits that the user agrees to save, the save and the
            // transfer run in one worker; otherwise only the transfer runs. Both end in the same
            // completion handler.
            if (View.CommDirection == ConstDefine.CommDirection.DownLoad && valueChanged &&
                MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
            {
                BackgroundWorker saveDownWorker = new BackgroundWorker();
                saveDownWorker.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
                saveDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;

                saveDownWorker.RunWorkerAsync();
            }
            else
            {
                BackgroundWorker upDownWorker = new BackgroundWorker();
                upDownWorker.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
                upDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;

                upDownWorker.RunWorkerAsync();
            }
        }

        void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
            UpDownData();
        }

        void UpDownData()
        {
            CommC comm = null;
            // Cleared before each transfer so the completion handler sees only this run's
            // messages.
            commResult = string.Empty;
            try
            {
                if (SelectedEcr.CommType == "SERIAL")
                {
                    // Serial registers use port name and baud rate; every other connection type is
                    // opened by MAC address.
                    comm = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                }
                else
                {
                    comm = new CommC(SelectedEcr.MacAddr);
                }

                MiscM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection, MiscM.ONLY_PORT);

                if (View.CommDirection == ConstDefine.CommDirection.UpLoad)
                {
                    CommResult(DescList.MSG_UPLOADED);
                }
                else
                {
                    CommResult(DescList.MSG_DOWNLOADED);
                }
            }
            catch (System.Exception ex)
            {
                // Transfer errors become text in commResult rather than exceptions, so the worker
                // reports no Error for them.
                CommResult(ex.Message);
            }
            finally
            {
                try
                {
                    // Only serial connections are disposed; disposal errors are ignored, including
                    // when comm was never created.
                    if (SelectedEcr.CommType == "SERIAL")
                    {
                        (comm as System.IDisposable).Dispose();
                    }
                }
                catch {}
            }
        }

        void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UpDownData();
        }

        void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
                return;
            }

            // Success is known only by commResult being exactly one success line; any other text,
            // such as an exception message, is shown as an error.
            if (commResult == DescList.MSG_UPLOADED + "\r\n" ||
                commResult == DescList.MSG_DOWNLOADED + "\r\n")
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Information);
                // Reloads the form so uploaded settings appear in the grids.
                LoadForm();
            }
            else
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
