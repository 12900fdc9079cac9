/*
 * Lets the user pick stored register programs and target registers, then sends the ticked programs
 * to each ticked register. UpdateDownProgramList fills dgvList from PGMDOWNCMDLIST,
 * UpdateRegisterList fills dgvOption with the store's registers, and SetDefaultRegister then ticks
 * the register the screen was opened for. CommPgmUpDown checks that both grids have a tick and
 * starts a BackgroundWorker, which starts one thread per ticked register. Each thread runs
 * CommTask: CheckNoData first loads default .pgm files for any empty program, then each ticked
 * program's PgmUpDown runs. Each register's outcome goes to the CommResult event, and
 * View.commResult is shown once every thread has joined.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Main.AppLibrary;
using Main.MainForm;
using Main.Communication;
using Main.Resources.Language;
using Common.Define;
using Common.Library;
using static Common.Define.ConstDefine;

namespace Main.Program
{
    public class PgmDownC
    {
        /// <summary>
        /// Maps each program kind to its grid caption. Rows are built by casting the row index to
        /// PgmDownCmdList, so the enum values must run 0 to Count-1 with no gaps. The MISC caption
        /// names NLU, PORT and KEYBOARD_LAYOUT because MISC covers those three, whose own rows are
        /// hidden.
        /// </summary>
        public static Dictionary<PgmDownCmdList, string> PGMDOWNCMDLIST = new Dictionary<PgmDownCmdList, string>
        {
            { PgmDownCmdList.PLU, DescList.PLU },
            { PgmDownCmdList.GROUP, DescList.GROUP },
            { PgmDownCmdList.TAX, DescList.TAX },
            { PgmDownCmdList.OPTIONS, DescList.OPTIONS },
            { PgmDownCmdList.TIME_AND_DATE, DescList.TIME_SCHEDULE },
            { PgmDownCmdList.FUNCTION_KEY, DescList.FUNCTION_KEY },
            { PgmDownCmdList.CLERK, DescList.CLERK },
            { PgmDownCmdList.LOGO_DESC, DescList.LOGO_DESCRIPTION },
            { PgmDownCmdList.LOGO_DESC_FINANCIAL, DescList.FINANCIAL_REPORT_LOGO },
            { PgmDownCmdList.LOGO_DESC_CLERK, DescList.CLERK_REPORT_LOGO },
            { PgmDownCmdList.STOCK, DescList.STOCK },
            { PgmDownCmdList.NLU, DescList.NLU },
            { PgmDownCmdList.MACRO, DescList.MACRO },
            { PgmDownCmdList.MISC, "MISC (" + DescList.NLU + ", " + DescList.PORT + ", " + DescList.KEYBOARD_LAYOUT + ")" },
            { PgmDownCmdList.PORT, DescList.PORT },
            { PgmDownCmdList.KEYBOARD_LAYOUT, DescList.KEYBOARD_LAYOUT },
            { PgmDownCmdList.MIX_AND_MATCH, DescList.MIX_AND_MATCH}
        };

        /// <summary>
        /// Subscribers of the CommResult event; CommTask calls it once per register, from that
        /// register's own thread.
        /// </summary>
        GetCommResult commResult;
        EcrInfo SelectedEcr;
        PgmDownV View;

        /// <summary>
        /// Custom accessors so that handlers can be added or removed from any thread without a
        /// lock.
        /// </summary>
        public event GetCommResult CommResult
        {
            add
            {
                // Take a snapshot and build the combined delegate from it. CompareExchange stores
                // the new delegate only if the field still equals the snapshot; if it does not, it
                // returns the newer value and the loop retries with that value.
                GetCommResult getCommResult = commResult;
                GetCommResult getCommResult2;
                do
                {
                    getCommResult2 = getCommResult;
                    GetCommResult value2 = (GetCommResult)Delegate.Combine(getCommResult2, value);
                    getCommResult = Interlocked.CompareExchange(ref commResult, value2, getCommResult2);
                }
                while (getCommResult != getCommResult2);
            }
            remove
            {
                // Same retry loop as add, but builds the new delegate with Delegate.Remove;
                // removing a handler that was never added leaves the list as it was.
                GetCommResult getCommResult = commResult;
                GetCommResult getCommResult2;
                do
                {
                    getCommResult2 = getCommResult;
                    GetCommResult value2 = (GetCommResult)Delegate.Remove(getCommResult2, value);
                    getCommResult = Interlocked.CompareExchange(ref commResult, value2, getCommResult2);
                }
                while (getCommResult != getCommResult2);
            }
        }

        /// <summary>
        /// Header cells that draw a select-all checkbox; their click events are wired in the
        /// constructor to tick or clear the whole column.
        /// </summary>
        public DatagridViewCheckBoxHeaderCell pgmHeader = new DatagridViewCheckBoxHeaderCell();
        public DatagridViewCheckBoxHeaderCell regHeader = new DatagridViewCheckBoxHeaderCell();
        /// <summary>
        /// Column indexes in dgvOption that hold only after UpdateRegisterList inserts the image
        /// column at index 1. That insert moves port from 1 to 2 and the register name from 2 to 3.
        /// RegCol_CheckBox keeps its default of 0.
        /// </summary>
        public int RegCol_CheckBox;
        public int RegCol_CommImg = 1;
        public int RegCol_CommPort = 2;
        public int RegCol_RegName = 3;

        #region Constructor
        public PgmDownC(PgmDownV _view, EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;

            // Wire the header checkboxes here so select-all works as soon as the grids use these
            // header cells.
            pgmHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(pgmHeader_OnCheckBoxClicked);
            regHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(regHeader_OnCheckBoxClicked);
        }
        #endregion Constructor

        #region Method Display List
        /// <summary>
        /// Rebuilds dgvList with one row per PGMDOWNCMDLIST entry. The rows start unticked and
        /// those the device does not use are hidden. Any exception is shown as a warning rather
        /// than thrown.
        /// </summary>
        public void UpdateDownProgramList()
        {
            try
            {
                DataTable dt = new DataTable();

                dt.Columns.Add(" "); // Checkbox
                dt.Columns.Add(DescList.DOWNLOAD + " " + DescList.PROGRAM_LIST); // ProgramList List

                // Empty rows only set the row count; each cell is replaced by a typed cell below.
                for (int row = 0; row < PGMDOWNCMDLIST.Count; row++)
                {
                    dt.Rows.Add("");
                }

                // Bind first so the columns exist before the header cell and widths are set on
                // them.
                View.dgvList.DataSource = dt;

                View.dgvList.Columns[0].HeaderCell = pgmHeader;
                View.dgvList.Columns[0].Width = 20;
                View.dgvList.Columns[1].Width = 350;

                View.dgvList.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvList.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvList.Columns[1].ReadOnly = true;

                // Row index doubles as the enum value. For example, row 0 gets the PLU caption and
                // is later read in CommTask as PgmDownCmdList.PLU.
                for (int row = 0; row < PGMDOWNCMDLIST.Count; row++)
                {

                    for (int column = 0; column < 2; column++)
                    {
                        if (column == 0)
                        {
                            // Replace the bound text cell with a checkbox cell so the column can
                            // be ticked; false gives Convert.ToBoolean a defined value when it
                            // reads the column later.
                            DataGridViewCheckBoxCell dgcCheckBox = new DataGridViewCheckBoxCell();
                            dgcCheckBox.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            View.dgvList[0, row] = dgcCheckBox;
                            View.dgvList[0, row].Value = false;
                        }
                        else
                        {
                            DataGridViewTextBoxCell dgcText = new DataGridViewTextBoxCell();
                            View.dgvList[1, row] = dgcText;
                            View.dgvList[1, row].Value = PGMDOWNCMDLIST[(PgmDownCmdList)row];
                        }
                    }
                }

                // Must run after the rows exist, because it indexes rows by enum value.
                CheckNotUsedProgram();
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Not used in device
        /// </summary>
        private void CheckNotUsedProgram()
        {
            // Hidden rows stay in the grid, so their indexes still match the enum. CommTask skips
            // invisible rows even when they are ticked.
            View.dgvList.Rows[Convert.ToInt16(PgmDownCmdList.NLU)].Visible = false;
            View.dgvList.Rows[Convert.ToInt16(PgmDownCmdList.PORT)].Visible = false;
            View.dgvList.Rows[Convert.ToInt16(PgmDownCmdList.KEYBOARD_LAYOUT)].Visible = false;
            View.dgvList.Rows[Convert.ToInt16(PgmDownCmdList.MIX_AND_MATCH)].Visible = false;
        }

        /// <summary>
        /// Fills dgvOption with the registers of SelectedEcr.StoreId. Ethernet registers that do
        /// not report as connected are dropped. The column layout then matches the RegCol_ indexes.
        /// </summary>
        public void UpdateRegisterList()
        {
            try
            {
                // Three columns before the image column is inserted: checkbox, port or comm type,
                // register name.
                View.dgvOption.ColumnCount = 3; // checkbox, comm type, register name
                DataTable dt = Setting.SetRegisterM.SelectTable(SelectedEcr.StoreId);
                View.dgvOption.RowCount = dt.Rows.Count;

                View.dgvOption.Columns[0].HeaderCell = regHeader;
                View.dgvOption.Columns[0].Name = " ";
                View.dgvOption.Columns[1].Name = DescList.PORT;
                View.dgvOption.Columns[2].Name = DescList.REGISTER_NAME;

                View.dgvOption.Columns[0].Width = 20;
                View.dgvOption.Columns[1].Width = 100;
                View.dgvOption.Columns[2].Width = 200;

                View.dgvOption.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvOption.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvOption.Columns[1].ReadOnly = true;
                View.dgvOption.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvOption.Columns[2].ReadOnly = true;

                for (int row = 0; row < View.dgvOption.RowCount; row++)
                {
                    for (int column = 0; column < View.dgvOption.ColumnCount; column++)
                    {
                        if (column == 0)
                        {
                            DataGridViewCheckBoxCell dgcCheckBox = new DataGridViewCheckBoxCell();
                            dgcCheckBox.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            View.dgvOption[column, row] = dgcCheckBox;
                            View.dgvOption[column, row].Value = false;
                        }
                        else if (column == 1)
                        {
                            DataGridViewTextBoxCell dgcText = new DataGridViewTextBoxCell();
                            View.dgvOption[column, row] = dgcText;

                            // Serial registers show their port name; any other type shows the type
                            // text. An Ethernet register therefore shows "ETHERNET", and the image
                            // loop below tests for that text.
                            if (dt.Rows[row]["COMM_TYPE"].ToString() == "SERIAL")
                            {
                                View.dgvOption[column, row].Value = dt.Rows[row]["COMM_PORT"].ToString();
                            }
                            else
                            {
                                View.dgvOption[column, row].Value = dt.Rows[row]["COMM_TYPE"].ToString();
                            }
                        }
                        else if (column == 2)
                        {
                            DataGridViewTextBoxCell dgcText = new DataGridViewTextBoxCell();
                            View.dgvOption[column, row] = dgcText;
                            View.dgvOption[column, row].Value = dt.Rows[row]["DESC"].ToString();
                        }
                    }
                }

                // Every row shows the serial image by default. Inserting at RegCol_CommImg (1)
                // shifts the text columns right to RegCol_CommPort (2) and RegCol_RegName (3).
                DataGridViewImageColumn connectionTypeImageColumn = new DataGridViewImageColumn();
                Image connectionTypeImage = Properties.Resources.serial;
                connectionTypeImageColumn.Image = connectionTypeImage;
                View.dgvOption.Columns.Insert(RegCol_CommImg, connectionTypeImageColumn);
                connectionTypeImageColumn.HeaderText = "  ";
                connectionTypeImageColumn.Name = "img";

                // RowCount is read again on every pass, so the count stays right after a removal.
                for (int row = 0; row < View.dgvOption.RowCount; row++)
                {
                    // Only Ethernet rows get a per-cell image; every other row keeps the column's
                    // default serial image.
                    if (View.dgvOption[RegCol_CommPort, row].Value.ToString() == "ETHERNET")
                    {
                        connectionTypeImage = Properties.Resources.ethernet;
                        View.dgvOption[RegCol_CommImg, row].Value = connectionTypeImage;
                    }

                    // Delete when device stop responding
                    int regid = EcrInfo.GetRegIdwithDesc(SelectedEcr.StoreId, View.dgvOption[RegCol_RegName, row].Value.ToString());
                    // The register is looked up by its description, so the grid row maps back to a
                    // register id only if descriptions are unique within the store.
                    EcrInfo info = EcrInfo.GetRegInfo(SelectedEcr.StoreId, regid);

                    // Serial registers are always kept; an Ethernet register is removed when
                    // CheckConnectedEthernetEcr fails for its MAC address.
                    if (info.CommType == "ETHERNET" && !EcrInfo.CheckConnectedEthernetEcr(info.MacAddr))
                    {
                        View.dgvOption.Rows.Remove(View.dgvOption.Rows[row]);
                        // Step back because the next row has moved into this index. For example,
                        // after removing row 2, the old row 3 is now row 2 and must be checked
                        // next.
                        row--;
                    }
                }

                View.dgvOption.Columns[RegCol_CommImg].Width = 20;
                View.dgvOption.Columns[RegCol_CommImg].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvOption.Columns[RegCol_CommImg].ReadOnly = true;
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Check register desc as it is SelectedRegister at first
        /// </summary>
        public void SetDefaultRegister()
        {
            // Ticks the first visible row whose name equals SelectedEcr.RegDesc and makes it the
            // current cell. If no name matches, nothing is ticked by this loop.
            for (int row = 0; row < View.dgvOption.RowCount; row++)
            {
                if (View.dgvOption[RegCol_RegName, row].Value.ToString() == SelectedEcr.RegDesc && View.dgvOption.Rows[row].Visible == true)
                {
                    View.dgvOption[RegCol_CheckBox, row].Value = true; // Register desc
                    View.dgvOption.CurrentCell = View.dgvOption[RegCol_CheckBox, row];
                    break;
                }
            }
            // With a single register, tick it and the header whether or not the name matched. The
            // header then shows everything as selected.
            if (View.dgvOption.RowCount == 1)
            {
                regHeader.Checked = true;
                View.dgvOption[RegCol_CheckBox, 0].Value = true; // Register desc
                View.dgvOption.CurrentCell = View.dgvOption[RegCol_CheckBox, 0];
            }
        }

        #region pgmHeader
        /// <summary>
        /// Sets every editable cell in the clicked column of dgvList to the header state, including
        /// hidden rows.
        /// </summary>
        public void pgmHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            // RefreshEdit before and after makes a cell that is in edit mode show the new value
            // rather than its pending edit.
            View.dgvList.RefreshEdit();
            foreach (DataGridViewRow row in View.dgvList.Rows)
            {
                if (!row.Cells[columnIndex].ReadOnly)
                {
                    row.Cells[columnIndex].Value = state;
                }
            }
            View.dgvList.RefreshEdit();
        }
        #endregion

        #region regHeader
        /// <summary>
        /// Same select-all behaviour as the program header, applied to dgvOption.
        /// </summary>
        public void regHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            View.dgvOption.RefreshEdit();
            foreach (DataGridViewRow row in View.dgvOption.Rows)
            {
                if (!row.Cells[columnIndex].ReadOnly)
                {
                    row.Cells[columnIndex].Value = state;
                }
            }
            View.dgvOption.RefreshEdit();
        }
        #endregion
        #endregion

        #region Method Communication
        /// <summary>
        /// Entry point for the download button. It returns with a warning if no program or no
        /// register is ticked. Otherwise it disables the main form, shows the wait box and does the
        /// work on a BackgroundWorker.
        /// </summary>
        public void CommPgmUpDown(ConstDefine.CommDirection _direct)
        {
            if (AppLib_UI.GetDgvCheckedCount(View.dgvList, 0) == 0)
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_PROGRAM);
                return;
            }

            if (AppLib_UI.GetDgvCheckedCount(View.dgvOption, 0) == 0)
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_REGISTER);
                return;
            }

            // The worker's completion handler runs on the UI thread, which re-enables the form and
            // closes the wait box.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(downloadWorker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(downloadWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            // Disabled so that grid ticks cannot change while the worker threads are reading them.
            View.mainFormV.Enabled = false;

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread. It collects the ticked register ids, runs CommTask for each
        /// on its own thread with DOWNLOAD, and blocks until all of them finish.
        /// </summary>
        private void downloadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<int> regid_list = new List<int>();
            // Ids come from the name column via a store lookup. A register ticked twice by name
            // resolves to the same id each time.
            for (int row = 0; row < View.dgvOption.RowCount; row++)
            {
                if (Convert.ToBoolean(View.dgvOption[RegCol_CheckBox, row].Value))
                {
                    regid_list.Add(EcrInfo.GetRegIdwithDesc(SelectedEcr.StoreId, View.dgvOption[RegCol_RegName, row].Value.ToString()));
                }
            }

            Thread[] arrThread = new Thread[regid_list.Count];
            // Cleared before the threads start, so the message shown at the end covers only this
            // run.
            View.commResult = string.Empty;

            for (int i = 0; i < regid_list.Count; i++)
            {
                // Copy into a variable scoped to this iteration so each lambda captures its own
                // id. Capturing i would let threads see a later index.
                int regid = regid_list[i];
                arrThread[i] = new Thread(() =>
                {
                    CommTask(regid, ConstDefine.CommDirection.DOWNLOAD);
                });
                arrThread[i].Start();
            }

            // Join every thread so that RunWorkerCompleted fires only after all registers are
            // done.
            for (int i = 0; i < regid_list.Count; i++)
            {
                arrThread[i].Join();
            }
        }

        /// <summary>
        /// Runs after DoWork ends. CommTask handles its own exceptions, so e.Error is set only when
        /// DoWork itself fails.
        /// </summary>
        private void downloadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
                return;
            }
            MainFormV.ClosePlzWait(View.commResult, MessageBoxIcon.None);
        }

        /// <summary>
        /// Sends every ticked, visible program to one register and reports "&lt;register&gt;
        /// SUCCESS" or "&lt;register&gt; &lt;error message&gt;" through CommResult. The first
        /// exception stops the remaining programs for that register.
        /// </summary>
        public void CommTask(int _regid, ConstDefine.CommDirection _direct)
        {
            EcrInfo ecrinfo = EcrInfo.GetRegInfo(SelectedEcr.StoreId, _regid);
            CommC comm = null;
            try
            {
                // Serial registers open by port and baud rate; every other type is reached by MAC
                // address.
                if (ecrinfo.CommType == "SERIAL")
                {
                    comm = new CommC(ecrinfo.CommPort, ecrinfo.BaudRate);
                }
                else
                {
                    comm = new CommC(ecrinfo.MacAddr);
                }

                // Lets this non-UI thread read dgvList without a cross-thread exception.
                Control.CheckForIllegalCrossThreadCalls = false;
                // Starts at the number of ticked programs and is decremented before each send.
                // With 3 ticked, it reads 2, 1 and then 0 during the three PgmUpDown calls, so the
                // last send sees 0.
                comm.commCount = AppLib_UI.GetDgvCheckedCount(View.dgvList, 0);

                int regid;
                int storeid;

                for (int row = 0; row < View.dgvList.RowCount; row++)
                {
                    // Hidden rows are skipped even if select-all ticked them.
                    if (Convert.ToBoolean(View.dgvList[0, row].Value) && View.dgvList.Rows[row].Visible)
                    {
                        regid = _regid;
                        storeid = SelectedEcr.StoreId;

                        // Runs before the send so that an empty program is first filled from its
                        // default file; the send then always has rows to download.
                        CheckNoData(storeid, regid, (PgmDownCmdList)row);
                        comm.commCount--;

                        // Each row maps to one model's PgmUpDown. MISC also passes ALL_MISC so
                        // that the misc model handles all of its parts.
                        switch ((PgmDownCmdList)row)
                        {
                            case PgmDownCmdList.PLU:
                                PluM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.GROUP:
                                GroupM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.TAX:
                                TaxM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.OPTIONS:
                                OptionsM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.TIME_AND_DATE:
                                TimeAndDateM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.FUNCTION_KEY:
                                FunctionKeyM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.CLERK:
                                ClerkM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.LOGO_DESC:
                                LogoDescM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.LOGO_DESC_FINANCIAL:
                                LogoDescFinancialM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.LOGO_DESC_CLERK:
                                LogoDescClerkM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.STOCK:
                                StockM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.MACRO:
                                MacroM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.PORT:
                                PortM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.KEYBOARD_LAYOUT:
                                KeyboardLayoutM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.MIX_AND_MATCH:
                                MixAndMatchM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.NLU:
                                NluM.PgmUpDown(comm, storeid, regid, _direct);
                                break;
                            case PgmDownCmdList.MISC:
                                MiscM.PgmUpDown(comm, storeid, regid, _direct, MiscM.ALL_MISC);
                                break;
                        }
                    }
                }

                // Reached only when every ticked program was sent without throwing.
                commResult(ecrinfo.RegDesc + " " + DescList.SUCCESS);
            }
            catch (Exception ex)
            {
                commResult(ecrinfo.RegDesc + " " + ex.Message);
            }
            finally
            {
                // Only serial connections are disposed here. Any exception from Dispose is
                // swallowed so the result already reported stands.
                try
                {
                    if (ecrinfo.CommType == "SERIAL")
                    {
                        comm.Dispose();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// When the store has no data for a program on this register, it fills that data from the
        /// model's default .pgm file. A CommC built from a file path is used with UPLOAD for this.
        /// Programs that depend on others first load those others if they are empty too.
        /// </summary>
        public void CheckNoData(int _storeid, int _regid, ConstDefine.PgmDownCmdList _pgm)
        {
            // Default files are read from the folder that AppLib_UI returns for SelectedEcr.Model.
            string resource_path = AppLib_UI.GetResourcePath(SelectedEcr.Model);
            // keyboard.pgm unless the model is "NR-500".
            string keyboard_name = "keyboard.pgm"; // default

            switch (_pgm)
            {
                case PgmDownCmdList.PLU:
                    // Pattern for every case: if IsThereData is false, read the matching default
                    // file into the store for this store and register pair.
                    if (!PluC.IsThereData(_storeid, _regid))
                    {
                        PluM.PgmUpDown(new CommC(resource_path + "/plu.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case PgmDownCmdList.GROUP:
                    if (!GroupC.IsThereData(_storeid, _regid))
                    {
                        GroupM.PgmUpDown(new CommC(resource_path + "/group.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case PgmDownCmdList.TAX:
                    if (!TaxC.IsThereData(_storeid, _regid))
                    {
                        TaxM.PgmUpDown(new CommC(resource_path + "/tax.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case PgmDownCmdList.OPTIONS:
                    if (!OptionsC.IsThereData(_storeid, _regid))
                    {
                        OptionsM.PgmUpDown(new CommC(resource_path + "/options.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case PgmDownCmdList.TIME_AND_DATE:
                    if (!TimeAndDateC.IsThereData(_storeid, _regid))
                    {
                        TimeAndDateM.PgmUpDown(new CommC(resource_path + "/time.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case PgmDownCmdList.FUNCTION_KEY:
                    if (!FunctionKeyC.IsThereData(_storeid, _regid))
                    {
                        FunctionKeyM.PgmUpDown(new CommC(resource_path + "/function.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case PgmDownCmdList.CLERK:
                    if (!ClerkC.IsThereData(_storeid, _regid))
                    {
                        ClerkM.PgmUpDown(new CommC(resource_path + "/clerk.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case PgmDownCmdList.LOGO_DESC:
                    // An empty logo description also loads the financial and clerk logo defaults.
                    // Their own two cases below load nothing, so those defaults come only through
                    // this branch.
                    if (!LogoDescC.IsThereData(_storeid, _regid))
                    {
                        LogoDescM.PgmUpDown(new CommC(resource_path + "/logodesc.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        LogoDescFinancialM.PgmUpDown(new CommC(resource_path + "/finlogo.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        LogoDescClerkM.PgmUpDown(new CommC(resource_path + "/clklogo.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case PgmDownCmdList.LOGO_DESC_FINANCIAL:
                    break;
                case PgmDownCmdList.LOGO_DESC_CLERK:
                    break;
                case PgmDownCmdList.STOCK:
                    // Stock defaults are loaded only after PLU data exists, so PLU is filled first
                    // when empty.
                    if (!StockC.IsThereData(_storeid, _regid))
                    {
                        if (!PluC.IsThereData(_storeid, _regid))
                        {
                            PluM.PgmUpDown(new CommC(resource_path + "/plu.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        }
                        StockM.PgmUpDown(new CommC(resource_path + "/stock.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case PgmDownCmdList.MACRO:
                    // Macro defaults are loaded after function keys and the keyboard layout, each
                    // of which is filled first only when empty.
                    if (!MacroC.IsThereData(_storeid, _regid))
                    {
                        if (!FunctionKeyC.IsThereData(_storeid, _regid))
                        {
                            FunctionKeyM.PgmUpDown(new CommC(resource_path + "/function.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        }
                        if (!KeyboardLayoutC.IsThereData(_storeid, _regid))
                        {
                            // For example, an NR-500 set to "48KEY" loads keyboard_48key.pgm, and
                            // any other NR-500 keyboard value loads keyboard_90key.pgm.
                            if (SelectedEcr.Model == "NR-500")
                            {
                                keyboard_name = SelectedEcr.Keyboard == "48KEY" ? "keyboard_48key.pgm" : "keyboard_90key.pgm";
                            }
                            KeyboardLayoutM.PgmUpDown(new CommC(resource_path + "/" + keyboard_name, 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        }
                        MacroM.PgmUpDown(new CommC(resource_path + "/macro.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case PgmDownCmdList.PORT:
                    if (!PortC.IsThereData(_storeid, _regid))
                    {
                        PortM.PgmUpDown(new CommC(resource_path + "/port.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case PgmDownCmdList.KEYBOARD_LAYOUT:
                    // The keyboard layout needs function key data, so function keys are filled
                    // first when empty.
                    if (!KeyboardLayoutC.IsThereData(_storeid, _regid))
                    {
                        if (!FunctionKeyC.IsThereData(_storeid, _regid))
                        {
                            FunctionKeyM.PgmUpDown(new CommC(resource_path + "/function.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        }
                        if (SelectedEcr.Model == "NR-500")
                        {
                            keyboard_name = SelectedEcr.Keyboard == "48KEY" ? "keyboard_48key.pgm" : "keyboard_90key.pgm";
                        }
                        KeyboardLayoutM.PgmUpDown(new CommC(resource_path + "/" + keyboard_name, 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case PgmDownCmdList.MIX_AND_MATCH:
                    if (!MixAndMatchC.IsThereData(_storeid, _regid))
                    {
                        MixAndMatchM.PgmUpDown(new CommC(resource_path + "/mnm.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case PgmDownCmdList.NLU:
                    // NLU defaults are loaded after PLU data, which is filled first when empty.
                    if (!NluC.IsThereData(_storeid, _regid))
                    {
                        if (!PluC.IsThereData(_storeid, _regid))
                        {
                            PluM.PgmUpDown(new CommC(resource_path + "/plu.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        }
                        NluM.PgmUpDown(new CommC(resource_path + "/nlu.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case PgmDownCmdList.MISC:
                    // MISC reloads its defaults when any one of NLU, port or keyboard layout is
                    // empty. For example, if only port is empty, misc.pgm is still loaded in full
                    // with ALL_MISC.
                    if (!NluC.IsThereData(_storeid, _regid) || !PortC.IsThereData(_storeid, _regid) || !KeyboardLayoutC.IsThereData(_storeid, _regid))
                    {
                        if (!PluC.IsThereData(_storeid, _regid))
                        {
                            PluM.PgmUpDown(new CommC(resource_path + "/plu.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        }
                        if (!FunctionKeyC.IsThereData(_storeid, _regid))
                        {
                            FunctionKeyM.PgmUpDown(new CommC(resource_path + "/function.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        }
                        // PLU and function keys are filled first when empty, because the misc
                        // parts depend on them.
                        MiscM.PgmUpDown(new CommC(resource_path + "/misc.pgm", 1), _storeid, _regid, ConstDefine.CommDirection.UPLOAD, MiscM.ALL_MISC);
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion Method
    }
}
