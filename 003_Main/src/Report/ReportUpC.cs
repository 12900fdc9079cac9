/*
 * Drives a report-upload screen: it fills one grid with the available reports, each with a
 * checkbox and a combo of report types, and another grid with the registers stored for the
 * selected ECR's store. Ethernet registers that are not currently connected are dropped from the
 * register grid. PollingReport checks that reports and registers are selected, disables the main
 * form and starts a BackgroundWorker. The worker starts one thread per checked register and waits
 * for all of them; each thread opens a CommC connection, calls the matching report module's
 * ReportUp for every checked report, and raises CommResult with a success or error line.
 * UpdateReportList and UpdateRegisterList must run before SetDefaultRegister and PollingReport,
 * because those read the cells the two update methods create.
 */
using Common.Define;
using Common.Library;
using Main.AppLibrary;
using Main.Communication;
using Main.MainForm;
using Main.Resources.Language;
using Main.Setting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;
namespace Main.Report
{
    public class ReportUpC
    {
        /// <summary>
        /// Backing delegate for CommResult; CommTask invokes it directly, once per register, from
        /// the worker threads.
        /// </summary>
        event GetCommResult commResultHandler;
        /// <summary>
        /// Custom accessors combine into and remove from the private delegate, so subscribers are
        /// called in the order they were added.
        /// </summary>
        public event GetCommResult CommResult
        {
            add { commResultHandler = (GetCommResult)Delegate.Combine(commResultHandler, value); }
            remove { commResultHandler = (GetCommResult)Delegate.Remove(commResultHandler, value); }
        }
        /// <summary>
        /// Checkbox header cell whose click toggles every row's checkbox in the report grid.
        /// </summary>
        public DatagridViewCheckBoxHeaderCell rptHeader = new DatagridViewCheckBoxHeaderCell();
        /// <summary>
        /// Checkbox header cell that UpdateRegisterList installs on the register grid's first
        /// column; its click toggles every register row.
        /// </summary>
        public DatagridViewCheckBoxHeaderCell regHeader = new DatagridViewCheckBoxHeaderCell();
        /// <summary>
        /// Maps each report command to its display text; the keys are enumerated to build the
        /// report rows, and the text fills the list column.
        /// </summary>
        public static Dictionary<ConstDefine.RptCmdList, string> RPTCMDLIST = new Dictionary<ConstDefine.RptCmdList, string>()
        {
            {ConstDefine.RptCmdList.FINANCIAL,DescList.FINANCIAL},
            {ConstDefine.RptCmdList.TIME,DescList.TIME },
            {ConstDefine.RptCmdList.PLU,DescList.PLU },
            {ConstDefine.RptCmdList.CLERK,DescList.CLERK },
            {ConstDefine.RptCmdList.GROUP,DescList.GROUP },
            {ConstDefine.RptCmdList.STOCK,DescList.STOCK },
            {ConstDefine.RptCmdList.TRAIN_FINANCIAL,DescList.TRAIN_FINANCIAL },
            {ConstDefine.RptCmdList.MINIMUM_STOCK,DescList.MINIMUM_STOCK },
            {ConstDefine.RptCmdList.BEST_PLU_SALE,DescList.BEST_PLU_SALE },
            {ConstDefine.RptCmdList.BEST_PLU_QTY,DescList.BEST_PLU_QTY },
            {ConstDefine.RptCmdList.WORST_PLU_SALE,DescList.WORST_PLU_SALE },
            {ConstDefine.RptCmdList.WORST_PLU_QTY,DescList.WORST_PLU_QTY },
            {ConstDefine.RptCmdList.EJ_COPY,DescList.EJ },
            {ConstDefine.RptCmdList.OPEN_TABLE_LIST,DescList.OPEN_TABLE },
            {ConstDefine.RptCmdList.VOID_REPORT,DescList.VOID },
        };
        /// <summary>
        /// Column indexes of the report grid; RPTCOL_MAX is the column count and bounds the
        /// per-cell loop in UpdateReportList.
        /// </summary>
        public static int RPTCOL_CHKBOX = 0, RPTCOL_LIST = 1, RPTCOL_TYPE = 2, RPTCOL_MAX = 3;
        /// <summary>
        /// Column indexes of the register grid after UpdateRegisterList inserts the image column at
        /// 1: checkbox 0, image 1, port 2, name 3.
        /// </summary>
        public static int REGCOL_CHKBOX = 0, REGCOL_COMMIMG = 1, REGCOL_COMMPORT = 2, REGCOL_REGNAME = 3, REGCOL_MAX = 4;
        ReportUpV View;
        MainForm.EcrInfo SelectedEcr;
        /// <summary>
        /// Keeps the view and the selected ECR for later grid and lookup work, and subscribes both
        /// header checkbox events.
        /// </summary>
        public ReportUpC(ReportUpV _view, MainForm.EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;
            rptHeader.OnCheckBoxClicked += rptHeader_OnCheckBoxClicked;
            regHeader.OnCheckBoxClicked += regHeader_OnCheckBoxClicked;
        }
        /// <summary>
        /// Binds a three-column DataTable with one blank row per report, then replaces each bound
        /// cell with a typed cell: checkbox, read-only text or combo.
        /// </summary>
        public void UpdateReportList()
        {
            try
            {
                DataTable reportList = new DataTable();
                reportList.Columns.Add(" ");
                reportList.Columns.Add(DescList.REPORT_LIST);
                reportList.Columns.Add(DescList.TYPE);
                // Copies the dictionary keys into an array so that rows can be addressed by
                // position, and each row can be matched back to its report.
                Array cmdList = new List<ConstDefine.RptCmdList>(RPTCMDLIST.Keys).ToArray();
                for (int i = 0; i < cmdList.Length; i++)
                {
                    // Only the first cell gets a value here; the loop below overwrites every cell
                    // after binding, so these rows only fix the row count.
                    reportList.Rows.Add(new object[] { "" });
                }
                View.dgvList.DataSource = reportList;
                View.dgvList.Columns[RPTCOL_CHKBOX].Width = 20;
                View.dgvList.Columns[RPTCOL_LIST].Width = 250;
                View.dgvList.Columns[RPTCOL_TYPE].Width = 100;
                View.dgvList.Columns[RPTCOL_CHKBOX].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvList.Columns[RPTCOL_LIST].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvList.Columns[RPTCOL_TYPE].SortMode = DataGridViewColumnSortMode.NotSortable;
                // Only the description column is read-only; the checkbox and the type combo stay
                // editable.
                View.dgvList.Columns[RPTCOL_LIST].ReadOnly = true;
                string description = string.Empty;
                for (int i = 0; i < cmdList.Length; i++)
                {
                    for (int j = 0; j < RPTCOL_MAX; j++)
                    {
                        if (j == RPTCOL_CHKBOX)
                        {
                            DataGridViewCheckBoxCell chk = new DataGridViewCheckBoxCell();
                            chk.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            // Replaces the bound cell with a checkbox cell and unchecks it, so
                            // every report starts unselected.
                            View.dgvList[RPTCOL_CHKBOX, i] = chk;
                            View.dgvList[RPTCOL_CHKBOX, i].Value = false;
                        }
                        else if (j == RPTCOL_LIST)
                        {
                            ConstDefine.RptCmdList cmd = (ConstDefine.RptCmdList)cmdList.GetValue(i);
                            // If the command were missing from the map, TryGetValue would set
                            // description to null and the cell would stay blank.
                            RPTCMDLIST.TryGetValue(cmd, out description);
                            DataGridViewTextBoxCell txt = new DataGridViewTextBoxCell();
                            View.dgvList[RPTCOL_LIST, i] = txt;
                            View.dgvList[RPTCOL_LIST, i].Value = description;
                        }
                        else
                        {
                            // GetCmbItem receives the row index cast to the enum, which matches
                            // the enum value only while the reports are numbered from zero with
                            // no gaps, in the order RPTCMDLIST lists them.
                            View.dgvList[RPTCOL_TYPE, i] = GetCmbItem((ConstDefine.RptCmdList)i);
                            // Every combo built by GetCmbItem contains X, so defaulting each row
                            // to X is always a valid choice.
                            View.dgvList[RPTCOL_TYPE, i].Value = ConstDefine.RptType.X.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the grid is shown as a warning with its stack trace,
                // and the grid may be left partly filled.
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }
        /// <summary>
        /// Sets every editable cell in the clicked column to the header's state. The first
        /// RefreshEdit drops an uncommitted edit in the current cell so it cannot overwrite the new
        /// value, and the second redraws the cell being edited.
        /// </summary>
        public void rptHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            View.dgvList.RefreshEdit();
            foreach (DataGridViewRow row in View.dgvList.Rows)
            {
                if (!row.Cells[columnIndex].ReadOnly)
                    row.Cells[columnIndex].Value = state;
            }
            View.dgvList.RefreshEdit();
        }
        /// <summary>
        /// Builds the type combo for one report. STOCK and OPEN_TABLE_LIST offer X and Z. The four
        /// best/worst reports offer X and TOT. MINIMUM_STOCK and EJ_COPY offer only X. Every other
        /// report, for example FINANCIAL, offers X, TOT, Z and RESET.
        /// </summary>
        public DataGridViewComboBoxCell GetCmbItem(ConstDefine.RptCmdList _cmdList)
        {
            DataGridViewComboBoxCell cmb = new DataGridViewComboBoxCell();
            if (_cmdList == ConstDefine.RptCmdList.STOCK || _cmdList == ConstDefine.RptCmdList.OPEN_TABLE_LIST)
            {
                cmb.Items.Add(ConstDefine.RptType.X.ToString());
                cmb.Items.Add(ConstDefine.RptType.Z.ToString());
            }
            else if (_cmdList >= ConstDefine.RptCmdList.BEST_PLU_SALE && _cmdList <= ConstDefine.RptCmdList.WORST_PLU_QTY)
            {
                cmb.Items.Add(ConstDefine.RptType.X.ToString());
                cmb.Items.Add(ConstDefine.RptType.TOT.ToString());
            }
            else if (_cmdList == ConstDefine.RptCmdList.MINIMUM_STOCK || _cmdList == ConstDefine.RptCmdList.EJ_COPY)
            {
                cmb.Items.Add(ConstDefine.RptType.X.ToString());
            }
            else
            {
                cmb.Items.Add(ConstDefine.RptType.X.ToString());
                cmb.Items.Add(ConstDefine.RptType.TOT.ToString());
                cmb.Items.Add(ConstDefine.RptType.Z.ToString());
                cmb.Items.Add(ConstDefine.RptType.RESET.ToString());
            }
            return cmb;
        }
        /// <summary>
        /// Fills the unbound register grid from the store's register table, adds the
        /// connection-type image column, then removes Ethernet registers that are not currently
        /// connected.
        /// </summary>
        public void UpdateRegisterList()
        {
            try
            {
                // The literal indexes 0 to 2 used up to the image insertion are checkbox, port and
                // name; the REGCOL constants only apply after the insert below.
                View.dgvOption.ColumnCount = 3;
                DataTable registerList = SetRegisterM.SelectTable(SelectedEcr.StoreId);
                View.dgvOption.RowCount = registerList.Rows.Count;
                // Installing regHeader here is what lets a header click reach
                // regHeader_OnCheckBoxClicked.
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
                for (int rowidx = 0; rowidx < View.dgvOption.RowCount; rowidx++)
                {
                    for (int cellidx = 0; cellidx < View.dgvOption.ColumnCount; cellidx++)
                    {
                        if (cellidx == 0)
                        {
                            DataGridViewCheckBoxCell chk = new DataGridViewCheckBoxCell();
                            chk.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            View.dgvOption[cellidx, rowidx] = chk;
                            View.dgvOption[cellidx, rowidx].Value = false;
                        }
                        else if (cellidx == 1)
                        {
                            DataGridViewTextBoxCell txt = new DataGridViewTextBoxCell();
                            View.dgvOption[cellidx, rowidx] = txt;
                            // Serial registers show their port name; any other type shows the type
                            // text itself, so Ethernet rows read "ETHERNET", which the image loop
                            // below tests for.
                            if (registerList.Rows[rowidx]["COMM_TYPE"].ToString() == "SERIAL")
                                View.dgvOption[cellidx, rowidx].Value = registerList.Rows[rowidx]["COMM_PORT"].ToString();
                            else
                                View.dgvOption[cellidx, rowidx].Value = registerList.Rows[rowidx]["COMM_TYPE"].ToString();
                        }
                        else if (cellidx == 2)
                        {
                            DataGridViewTextBoxCell txt = new DataGridViewTextBoxCell();
                            View.dgvOption[cellidx, rowidx] = txt;
                            View.dgvOption[cellidx, rowidx].Value = registerList.Rows[rowidx]["DESC"].ToString();
                        }
                    }
                }
                // Inserted after the cells are filled, so the port and name columns shift to 2 and
                // 3. The column image defaults to the serial icon, and only Ethernet rows get a
                // per-cell image.
                DataGridViewImageColumn imgCol = new DataGridViewImageColumn();
                System.Drawing.Image img = Properties.Resources.serial;
                imgCol.Image = img;
                View.dgvOption.Columns.Insert(REGCOL_COMMIMG, imgCol);
                imgCol.HeaderText = "  ";
                imgCol.Name = "img";
                for (int i = 0; i < View.dgvOption.RowCount; i++)
                {
                    if (View.dgvOption[REGCOL_COMMPORT, i].Value.ToString() == "ETHERNET")
                    {
                        img = Properties.Resources.ethernet;
                        View.dgvOption[REGCOL_COMMIMG, i].Value = img;
                    }
                    // The register id is resolved from the description shown in the name column,
                    // not carried from the table row.
                    int regid = MainForm.EcrInfo.GetRegIdwithDesc(SelectedEcr.StoreId, View.dgvOption[REGCOL_REGNAME, i].Value.ToString());
                    MainForm.EcrInfo info = MainForm.EcrInfo.GetRegInfo(SelectedEcr.StoreId, regid);
                    if (info.CommType == "ETHERNET")
                    {
                        // A disconnected Ethernet register is removed. Decrementing i rechecks the
                        // row that slides into this index. For example, with rows 0 to 2 and row 1
                        // removed, i becomes 0 and the next pass checks the former row 2, now at
                        // index 1.
                        if (!MainForm.EcrInfo.CheckConnectedEthernetEcr(info.MacAddr))
                        {
                            View.dgvOption.Rows.Remove(View.dgvOption.Rows[i]);
                            i--;
                        }
                    }
                }
                // Width, sort mode and read-only for the image column are set only after the
                // insert, because the column index does not exist before it.
                View.dgvOption.Columns[REGCOL_COMMIMG].Width = 20;
                View.dgvOption.Columns[REGCOL_COMMIMG].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvOption.Columns[REGCOL_COMMIMG].ReadOnly = true;
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }
        /// <summary>
        /// Checks and focuses the first visible row whose name equals the selected ECR's
        /// description. If exactly one register remains, that row and the header checkbox are
        /// checked even when the names differ.
        /// </summary>
        public void SetDefaultRegister()
        {
            for (int i = 0; i < View.dgvOption.RowCount; i++)
            {
                if (View.dgvOption[REGCOL_REGNAME, i].Value.ToString() == SelectedEcr.RegDesc
                    && View.dgvOption.Rows[i].Visible)
                {
                    View.dgvOption[REGCOL_CHKBOX, i].Value = true;
                    View.dgvOption.CurrentCell = View.dgvOption[REGCOL_CHKBOX, i];
                    break;
                }
            }
            if (View.dgvOption.RowCount == 1)
            {
                regHeader.Checked = true;
                View.dgvOption[REGCOL_CHKBOX, 0].Value = true;
                View.dgvOption.CurrentCell = View.dgvOption[REGCOL_CHKBOX, 0];
            }
        }
        /// <summary>
        /// Same select-all behaviour as rptHeader_OnCheckBoxClicked, applied to the register grid.
        /// </summary>
        public void regHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            View.dgvOption.RefreshEdit();
            foreach (DataGridViewRow row in View.dgvOption.Rows)
            {
                if (!row.Cells[columnIndex].ReadOnly)
                    row.Cells[columnIndex].Value = state;
            }
            View.dgvOption.RefreshEdit();
        }
        /// <summary>
        /// Three guards run before any work starts: at least one report checked, at least one
        /// report row selected, and at least one register checked. Each failure shows a warning and
        /// returns.
        /// </summary>
        public void PollingReport()
        {
            if (AppLib_UI.GetDgvCheckedCount(View.dgvList, 0) == 0)
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_REPORT);
                return;
            }
            if (View.dgvList.SelectedRows.Count <= 0)
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_REPORT);
                return;
            }
            if (AppLib_UI.GetDgvCheckedCount(View.dgvOption, 0) == 0)
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_REGISTER);
                return;
            }
            // The wait dialog is shown and the main form disabled before the worker starts, so the
            // grids cannot change while the worker and its threads read them; RunWorkerCompleted
            // undoes both.
            BackgroundWorker uploadWorker = new BackgroundWorker();
            uploadWorker.DoWork += new DoWorkEventHandler(uploadWorker_DoWork);
            uploadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(uploadWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            uploadWorker.RunWorkerAsync();
        }
        /// <summary>
        /// Runs on the worker thread: it gathers the ids of the checked registers, runs one
        /// CommTask thread per register in parallel, and blocks until all have finished.
        /// </summary>
        void uploadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<int> regList = new List<int>();
            for (int i = 0; i < View.dgvOption.RowCount; i++)
            {
                if (Convert.ToBoolean(View.dgvOption[REGCOL_CHKBOX, i].Value)) // selected only
                {
                    regList.Add(MainForm.EcrInfo.GetRegIdwithDesc(SelectedEcr.StoreId, View.dgvOption[REGCOL_REGNAME, i].Value.ToString()));
                }
            }
            var tasks = new Thread[regList.Count];
            // Cleared before any thread starts, because the completion handler shows
            // View.commResult as the outcome of this run.
            View.commResult = string.Empty;
            for (int idx = 0; idx < regList.Count; idx++)
            {
                // Copies the id into a local so each lambda captures its own value. The for
                // variable idx is shared across iterations, and a thread could otherwise read it
                // after it had moved on, even past the last index.
                var regid = regList[idx];
                tasks[idx] = new Thread(() => CommTask(regid));
                tasks[idx].Start();
            }
            // Joining every thread keeps RunWorkerCompleted from firing until all registers are
            // done.
            for (int idx = 0; idx < regList.Count; idx++)
            {
                tasks[idx].Join();
            }
        }
        /// <summary>
        /// Runs after DoWork returns. CommTask catches its own exceptions, so e.Error only carries
        /// failures raised in DoWork itself; otherwise the collected result text is shown.
        /// </summary>
        void uploadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            if (e.Error != null)
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            else
                MainFormV.ClosePlzWait(View.commResult, MessageBoxIcon.None);
        }
        /// <summary>
        /// Uploads every checked report from one register over one connection, in row order. The
        /// first exception skips that register's remaining reports and is reported as an error
        /// line.
        /// </summary>
        public void CommTask(int _regid)
        {
            MainForm.EcrInfo _info = MainForm.EcrInfo.GetRegInfo(SelectedEcr.StoreId, _regid);
            CommC comm = null;
            ReportInfo ReportInfo = new ReportInfo();
            ReportInfo.Type = ConstDefine.RptType.X;
            try
            {
                // Serial registers connect by port and baud rate; any other type connects by MAC
                // address.
                if (_info.CommType == "SERIAL")
                    comm = new CommC(_info.CommPort, _info.BaudRate);
                else
                    comm = new CommC(_info.MacAddr);
                // Turns off WinForms cross-thread call checking for the whole process, because the
                // loop below reads grid cells from this non-UI thread.
                System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
                for (int i = 0; i < View.dgvList.RowCount; i++)
                {
                    if (Convert.ToBoolean(View.dgvList[0, i].Value)) // selected only
                    {
                        // The report is taken from the row position, not from the description
                        // text, and the type is parsed from the combo's current text.
                        ReportInfo.Report = (ConstDefine.RptCmdList)i;
                        ReportInfo.Type = AppLib_UI.GetReportType(View.dgvList[RPTCOL_TYPE, i].Value.ToString());
                        switch ((ConstDefine.RptCmdList)i)
                        {
                            case ConstDefine.RptCmdList.FINANCIAL:
                                FinancialReportM.ReportUp(comm, SelectedEcr.StoreId, _regid, ReportInfo);
                                break;
                            case ConstDefine.RptCmdList.TIME:
                                TimeReportM.ReportUp(comm, SelectedEcr.StoreId, _regid, ReportInfo);
                                break;
                            case ConstDefine.RptCmdList.PLU:
                                PluReportM.ReportUp(comm, SelectedEcr.StoreId, _regid, ReportInfo);
                                break;
                            case ConstDefine.RptCmdList.CLERK:
                                ClerkReportM.ReportUp(comm, SelectedEcr.StoreId, _regid, ReportInfo);
                                break;
                            case ConstDefine.RptCmdList.GROUP:
                                GroupReportM.ReportUp(comm, SelectedEcr.StoreId, _regid, ReportInfo);
                                break;
                            case ConstDefine.RptCmdList.STOCK:
                                StockReportM.ReportUp(comm, SelectedEcr.StoreId, _regid, ReportInfo);
                                break;
                            case ConstDefine.RptCmdList.TRAIN_FINANCIAL:
                                TrainFinancialReportM.ReportUp(comm, SelectedEcr.StoreId, _regid, ReportInfo);
                                break;
                            case ConstDefine.RptCmdList.MINIMUM_STOCK:
                                MinimumStockReportM.ReportUp(comm, SelectedEcr.StoreId, _regid, ReportInfo);
                                break;
                            // The four best/worst reports share one module and pass their own
                            // command so it can tell them apart.
                            case ConstDefine.RptCmdList.BEST_PLU_SALE:
                                BestWorstReportM.ReportUp(comm, SelectedEcr.StoreId, _regid, ConstDefine.RptCmdList.BEST_PLU_SALE, ReportInfo);
                                break;
                            case ConstDefine.RptCmdList.BEST_PLU_QTY:
                                BestWorstReportM.ReportUp(comm, SelectedEcr.StoreId, _regid, ConstDefine.RptCmdList.BEST_PLU_QTY, ReportInfo);
                                break;
                            case ConstDefine.RptCmdList.WORST_PLU_SALE:
                                BestWorstReportM.ReportUp(comm, SelectedEcr.StoreId, _regid, ConstDefine.RptCmdList.WORST_PLU_SALE, ReportInfo);
                                break;
                            case ConstDefine.RptCmdList.WORST_PLU_QTY:
                                BestWorstReportM.ReportUp(comm, SelectedEcr.StoreId, _regid, ConstDefine.RptCmdList.WORST_PLU_QTY, ReportInfo);
                                break;
                            case ConstDefine.RptCmdList.EJ_COPY:
                                EjReportM.ReportUp(comm, SelectedEcr.StoreId, _regid, ReportInfo);
                                break;
                            case ConstDefine.RptCmdList.OPEN_TABLE_LIST:
                                OpenTableReportM.ReportUp(comm, SelectedEcr.StoreId, _regid, ReportInfo);
                                break;
                            case ConstDefine.RptCmdList.VOID_REPORT:
                                VoidReportM.ReportUp(comm, SelectedEcr.StoreId, _regid, ReportInfo);
                                break;
                        }
                    }
                }
                // Raised once per register, only after every checked report for that register has
                // returned without throwing.
                commResultHandler(_info.RegDesc + " " + DescList.SUCCESS);
            }
            catch (Exception ex)
            {
                // The error line carries the register description, so results from parallel
                // threads can be told apart.
                commResultHandler(_info.RegDesc + " " + ex.Message);
            }
            finally
            {
                // Only serial connections are disposed here, and any exception from Dispose is
                // swallowed so it cannot replace the result already raised.
                try
                {
                    if (_info.CommType == "SERIAL")
                        comm.Dispose();
                }
                catch { }
            }
        }
    }
}
