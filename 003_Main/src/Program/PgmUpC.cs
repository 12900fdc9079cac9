/*
 * Lists programs and registers in two grid views and transfers the checked programs with each
 * checked register. UpdateUpProgramList fills View.dgvList with one checkbox row per PGMUPCMDLIST
 * entry, and UpdateRegisterList fills View.dgvOption with the store's registers, dropping network
 * registers that are not connected. CommPgmUpDown checks that both grids have a selection, then
 * runs a BackgroundWorker that starts one CommTask thread per checked register and waits for all
 * of them. Each CommTask walks the checked program rows in grid order, hands them to the matching
 * module's PgmUpDown, and reports one line through the CommResult event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data;
using System.Threading;

using Common;
using Common.Library;
using Common.Define;

using Main;
using Main.AppLibrary;
using Main.Resources.Language;
using Main.MainForm;
using Main.Program;
using Main.Communication;

using Setting = Main.Setting;

namespace Main.Program
{
	public class PgmUpC
	{
        /// <summary>
        /// Row i of View.dgvList shows the value stored under key (PgmUpCmdList)i, so the grid's
        /// row order and CommTask's switch both follow the enum's numbering. Every enum value from
        /// 0 to Count-1 must be a key, or the lookup while filling the grid throws. The MISC label
        /// joins the NLU, PORT and KEYBOARD_LAYOUT descriptions into one entry.
        /// </summary>
        public static Dictionary<ConstDefine.PgmUpCmdList, String> PGMUPCMDLIST = new Dictionary<ConstDefine.PgmUpCmdList, String>() { 
            { ConstDefine.PgmUpCmdList.PLU, DescList.PLU }, 
            { ConstDefine.PgmUpCmdList.GROUP, DescList.GROUP }, 
            { ConstDefine.PgmUpCmdList.TAX, DescList.TAX },
            { ConstDefine.PgmUpCmdList.OPTIONS, DescList.OPTIONS },
            { ConstDefine.PgmUpCmdList.TIME_SCHEDULE, DescList.TIME_SCHEDULE },
            { ConstDefine.PgmUpCmdList.FUNCTION_KEY, DescList.FUNCTION_KEY },
            { ConstDefine.PgmUpCmdList.CLERK, DescList.CLERK },
            { ConstDefine.PgmUpCmdList.LOGO_DESCRIPTION, DescList.LOGO_DESCRIPTION },
            { ConstDefine.PgmUpCmdList.FINANCIAL_REPORT_LOGO, DescList.FINANCIAL_REPORT_LOGO },
            { ConstDefine.PgmUpCmdList.CLERK_REPORT_LOGO, DescList.CLERK_REPORT_LOGO },
            { ConstDefine.PgmUpCmdList.STOCK, DescList.STOCK },
            { ConstDefine.PgmUpCmdList.NLU, DescList.NLU },
            { ConstDefine.PgmUpCmdList.MACRO, DescList.MACRO },
            { ConstDefine.PgmUpCmdList.MISC, "MISC (" + DescList.NLU + ", " + DescList.PORT + ", " + DescList.KEYBOARD_LAYOUT + ")" },
            { ConstDefine.PgmUpCmdList.PORT, DescList.PORT },
            { ConstDefine.PgmUpCmdList.KEYBOARD_LAYOUT, DescList.KEYBOARD_LAYOUT },
            { ConstDefine.PgmUpCmdList.MIX_AND_MATCH, DescList.MIX_AND_MATCH },
            { ConstDefine.PgmUpCmdList.MEMORY_ALLOCATION, DescList.MEMORY_ALLOCATION },
        };

        /// <summary>
        /// Backing delegate for the CommResult event; CommTask threads call it once per register,
        /// so a handler must be attached through CommResult before CommPgmUpDown runs, as it is
        /// invoked with no null check.
        /// </summary>
        private GetCommResult commResultHandler;
		/// <summary>
		/// Supplies StoreId for every register lookup and RegDesc for choosing the default checked
		/// register.
		/// </summary>
		private MainForm.EcrInfo SelectedEcr;
        private PgmUpV View;
        /// <summary>
        /// Column indexes into View.dgvOption. The checkbox column stays at 0, while the other
        /// three indexes hold only after UpdateRegisterList inserts the image column.
        /// </summary>
        public int RegCol_CheckBox = 0;

        /// <summary>
        /// Adds and removes handlers without a lock by retrying a compare-and-swap until no other
        /// thread has changed commResultHandler in between.
        /// </summary>
        public event GetCommResult CommResult
        {
            add
            {
                GetCommResult comdEvent;
                GetCommResult oldComdEvent = commResultHandler;
                GetCommResult prevComdEvent;
                do
                {
                    prevComdEvent = oldComdEvent;
                    // Builds the combined delegate from the snapshot, not from the live field, so
                    // the swap below can tell whether the snapshot is still current.
                    comdEvent = prevComdEvent + value;
                    // The exchange succeeds only if commResultHandler still holds the snapshot. If
                    // another thread changed commResultHandler in between, the returned value
                    // differs and the loop retries with it.
                    oldComdEvent = System.Threading.Interlocked.CompareExchange(ref commResultHandler, comdEvent, prevComdEvent);
                }
                while ((object)oldComdEvent != (object)prevComdEvent);
            }
            // Same retry loop as add, with delegate removal in place of combination.
            remove
            {
                GetCommResult comdEvent;
                GetCommResult oldComdEvent = commResultHandler;
                GetCommResult prevComdEvent;
                do
                {
                    prevComdEvent = oldComdEvent;
                    comdEvent = prevComdEvent - value;
                    oldComdEvent = System.Threading.Interlocked.CompareExchange(ref commResultHandler, comdEvent, prevComdEvent);
                }
                while ((object)oldComdEvent != (object)prevComdEvent);
            }
        }

        /// <summary>
        /// // Add Checkbox for DataGridView.
        /// </summary>
        public DatagridViewCheckBoxHeaderCell pgmHeader = new DatagridViewCheckBoxHeaderCell();
        /// <summary>
        /// Header checkbox for the register grid's first column; SetDefaultRegister also ticks it
        /// when only one register is listed.
        /// </summary>
        public DatagridViewCheckBoxHeaderCell regHeader = new DatagridViewCheckBoxHeaderCell();
		
        /// <summary>
        /// Before the image column is inserted at index 1, the grid holds checkbox 0, port 1 and
        /// name 2; afterwards port moves to 2 and name to 3, which these values match.
        /// </summary>
        public int RegCol_CommImg = 1;
        public int RegCol_CommPort = 2;
        public int RegCol_RegName = 3;
		
        /// <summary>
        /// Both header checkboxes are wired here, so clicking either header ticks or clears that
        /// grid's whole checkbox column.
        /// </summary>
        public PgmUpC(PgmUpV _view, MainForm.EcrInfo _selectedEcr)
        {
            this.View = _view;
			SelectedEcr = _selectedEcr;			
			
            pgmHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(pgmHeader_OnCheckBoxClicked);
            regHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(regHeader_OnCheckBoxClicked);
        }
		
		#region PgmList
		/// <summary>
		/// Update program list.
		/// </summary>
        public void UpdateUpProgramList()
        {
            try
            {
                // The DataTable only sets the row count and the header texts; its columns are
                // strings, so the grid makes text columns, and the loop below swaps in checkbox
                // cells for column 0.
                DataTable table = new DataTable();
                table.Columns.Add(" ");
                table.Columns.Add(DescList.UPLOAD + " " + DescList.PROGRAM_LIST);
                
				// One blank row per command; the real cells and texts are put in after binding.
				for (int i = 0; i < PgmUpC.PGMUPCMDLIST.Count; i++)
                {
                    table.Rows.Add("");
                }

                View.dgvList.DataSource = table;
                // The custom header cell gives column 0 a check-all box whose clicks arrive at
                // pgmHeader_OnCheckBoxClicked.
                View.dgvList.Columns[0].HeaderCell = pgmHeader;
                
                View.dgvList.Columns[0].Width = 20;
                View.dgvList.Columns[1].Width = 350;
				
                View.dgvList.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvList.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
				
                View.dgvList.Columns[1].ReadOnly = true;

                // Replaces each bound cell. Column 0 becomes an unchecked checkbox, and column 1
                // becomes a text cell with the description for enum value i.
                for (int i = 0; i < PgmUpC.PGMUPCMDLIST.Count; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        if (j == 0)
                        {
                            DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                            cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            View.dgvList[0, i] = cell;
                            View.dgvList[0, i].Value = false;
                        }
                        else
                        {
                            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                            View.dgvList[1, i] = cell;
                            View.dgvList[1, i].Value = PGMUPCMDLIST[(ConstDefine.PgmUpCmdList)i];
                        }
                    }
                }
				// Hiding rows matters beyond display, because CommTask skips invisible rows even
				// when they are checked.
				CheckNotUsedProgram();
            }
            catch (Exception ex)
            {
                // Any failure while building the grid is shown as a warning with its stack trace,
                // and the grid stays as far as it got.
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }
		
		/// <summary>
		/// Hides four fixed rows by index, so these entries are never offered or sent.
		/// </summary>
		private void CheckNotUsedProgram()
		{
            // Cashier Report Logo not used.
            View.dgvList.Rows[(int)ConstDefine.PgmDownCmdList.CASHIER_REPORT_LOGO].Visible = false;
            View.dgvList.Rows[(int)ConstDefine.PgmDownCmdList.SHOW_ORDER_CALC_SLIP].Visible = false;
            View.dgvList.Rows[(int)ConstDefine.PgmDownCmdList.MSR_NUMBER_CONVERSION].Visible = false;
            View.dgvList.Rows[(int)ConstDefine.PgmDownCmdList.BARCODE_NUMBER_CONVERSION].Visible = false;
		}
		#endregion

        #region RegisterList
		/// <summary>
		/// Check List Viewer Register
		/// </summary>
        public void UpdateRegisterList()
        {
            try
            {
                // The register grid is unbound, so columns and rows are sized by hand and every
                // cell is filled in the loop below.
                View.dgvOption.ColumnCount = 3; // Checkbox + COMM_PORT + Register Name

                // One grid row per register row returned for the selected store, in the same
                // order, so row i here matches regTable.Rows[i].
                DataTable regTable = Setting.SetRegisterM.SelectTable(SelectedEcr.StoreId);
                View.dgvOption.RowCount = regTable.Rows.Count;

                View.dgvOption.Columns[0].HeaderCell = regHeader;  ///*Header Checkbox*/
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

                for (int i = 0; i < View.dgvOption.RowCount; i++)
                {
                    for (int j = 0; j < View.dgvOption.ColumnCount; j++)
                    {
                        if (j == 0)
                        {
                            DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                            cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            View.dgvOption[j, i] = cell;
                            View.dgvOption[j, i].Value = false;
                        }
                        else if (j == 1)
                        {
                            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                            View.dgvOption[j, i] = cell;

                            // Serial registers show their port name, and any other type shows the
                            // type itself, so the later "ETHERNET" test on this column matches
                            // network registers.
                            if (regTable.Rows[i]["COMM_TYPE"].ToString() == "SERIAL")
                            {
                                View.dgvOption[j, i].Value = regTable.Rows[i]["COMM_PORT"].ToString();
                            }
                            else
                            {
                                View.dgvOption[j, i].Value = regTable.Rows[i]["COMM_TYPE"].ToString();
                            }
                        }
                        else if (j == 2)
                        {
                            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                            View.dgvOption[j, i] = cell;
                            View.dgvOption[j, i].Value = regTable.Rows[i]["DESC"].ToString();
                        }
                    }
                }

                // The image column defaults every row to the serial icon; the next loop changes
                // only ethernet rows.
                DataGridViewImageColumn imgColum = new DataGridViewImageColumn();
                Image dgvImg = Main.Properties.Resources.serial;
                imgColum.Image = dgvImg;
                View.dgvOption.Columns.Insert(RegCol_CommImg, imgColum);
                imgColum.HeaderText = "  ";
                imgColum.Name = "img";

                // RowCount is read again on each pass because rows can be removed inside the loop.
                for (int i = 0; i < View.dgvOption.RowCount; i++)
                {
                    if (View.dgvOption[RegCol_CommPort, i].Value.ToString() == "ETHERNET")
                    {
                        dgvImg = Main.Properties.Resources.ethernet;
                        View.dgvOption[RegCol_CommImg, i].Value = dgvImg;
                    }
                    // The register id is looked up again from the displayed description, so the
                    // description has to lead back to the intended register.
                    int regid = EcrInfo.GetRegIdwithDesc(SelectedEcr.StoreId, View.dgvOption[RegCol_RegName, i].Value.ToString());
                    EcrInfo regInfo = EcrInfo.GetRegInfo(SelectedEcr.StoreId, regid);
                    if (regInfo.CommType == "ETHERNET")
                    {
                        if (EcrInfo.CheckConnectedEthernetEcr(regInfo.MacAddr) == false)
                        {
                            // Drops network registers that CheckConnectedEthernetEcr reports as
                            // not connected. With rows A, B, C and B removed at i = 1, C moves to
                            // index 1, and i-- makes the next pass test index 1 again, so C is
                            // still checked.
                            View.dgvOption.Rows.Remove(View.dgvOption.Rows[i]);
                            i--;
                        }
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
        /// Must run after UpdateRegisterList, since it reads the name through RegCol_RegName, which
        /// is 3 only once the image column exists.
        /// </summary>
        public void SetDefaultRegister()
        {
            for (int i = 0; i < View.dgvOption.RowCount; i++)
            {
                // Ticks and focuses the first visible row whose name matches the selected
                // register, then stops.
                if (View.dgvOption[RegCol_RegName, i].Value.ToString() == SelectedEcr.RegDesc &&
                    View.dgvOption.Rows[i].Visible == true)
                {
                    View.dgvOption[RegCol_CheckBox, i].Value = true;
                    View.dgvOption.CurrentCell = View.dgvOption[RegCol_CheckBox, i];
                    break;
                }
            }

            // With a single register listed, it is ticked whatever its name, and the header box is
            // ticked to match.
            if (View.dgvOption.RowCount == 1)
            {
                regHeader.Checked = true;
                View.dgvOption[RegCol_CheckBox, 0].Value = true;
                View.dgvOption.CurrentCell = View.dgvOption[RegCol_CheckBox, 0];
            }
        }
		
		/// <summary>
		/// Program List Header checkbox click
		/// </summary>
        public void pgmHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            // RefreshEdit reloads the current cell from its stored value while it is being edited,
            // which drops an uncommitted click; after the loop it makes that cell show the new
            // state.
            View.dgvList.RefreshEdit();

            foreach (DataGridViewRow r in View.dgvList.Rows)
            {
                // Read-only cells keep their value, so only editable checkboxes follow the header.
                if (r.Cells[columnIndex].ReadOnly == false)
                {
                    r.Cells[columnIndex].Value = state;
                }
            }

            View.dgvList.RefreshEdit();
        }
		
		/// <summary>
		/// Register List Header checkbox click.
		/// </summary>
        public void regHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            // Same refresh, set and refresh sequence as the program header, applied to the
            // register grid.
            View.dgvOption.RefreshEdit();

            foreach (DataGridViewRow r in View.dgvOption.Rows)
            {
                if (r.Cells[columnIndex].ReadOnly == false)
                {
                    r.Cells[columnIndex].Value = state;
                }
            }

            View.dgvOption.RefreshEdit();
        }
        #endregion
		
        #region Comm
        /// <summary>
        /// Stops with a warning unless column 0 of each grid has at least one checked row.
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

            BackgroundWorker uploadWorker = new BackgroundWorker();
            uploadWorker.DoWork += new DoWorkEventHandler(uploadWorker_DoWork);
            uploadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(uploadWorker_RunWorkerCompleted);
            // The main form stays disabled and the wait dialog open until
            // uploadWorker_RunWorkerCompleted reverses both.
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            uploadWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs off the UI thread and reads the register grid directly, collecting the id of each
        /// checked row by its description.
        /// </summary>
        void uploadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<int> RegIdList = new List<int>();
            for (int regRow = 0; regRow < View.dgvOption.RowCount; regRow++)
            {
                if (Convert.ToBoolean(View.dgvOption[RegCol_CheckBox, regRow].Value) == true)
                {
                    RegIdList.Add(EcrInfo.GetRegIdwithDesc(SelectedEcr.StoreId, View.dgvOption[RegCol_RegName, regRow].Value.ToString()));
                }
            }

            //// Thread
            Thread[] th = new Thread[RegIdList.Count];
            // Cleared before any thread starts; the completion handler shows whatever this holds
            // once every thread has ended.
            View.commResult = "";
            for (int idx = 0; idx < RegIdList.Count; idx++)
            {
                // Copying the id into a variable scoped to the loop body gives each lambda its own
                // value; capturing idx would let a thread read a later index, or one past the end.
                int regid = RegIdList[idx];
                th[idx] = new Thread(() => CommTask(regid, ConstDefine.CommDirection.UPLOAD));
                th[idx].Start();
            }

            // Joining every thread keeps DoWork running, and so holds off RunWorkerCompleted,
            // until each register has finished.
            for (int i = 0; i < RegIdList.Count; i++)
            {
                th[i].Join();
            }
        }

        /// <summary>
        /// e.Error carries only exceptions thrown by DoWork itself; failures inside CommTask are
        /// caught there and reported through commResultHandler.
        /// </summary>
        void uploadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainFormV.ClosePlzWait(View.commResult, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// This runs on its own thread, one per checked register. It reports exactly one line
        /// through commResultHandler: success, or the message of the first exception.
        /// </summary>
        public void CommTask(int _regid, ConstDefine.CommDirection _direct)
        {
            // Looked up before the try, so regInfo is available to the catch and finally blocks.
            EcrInfo regInfo = EcrInfo.GetRegInfo(SelectedEcr.StoreId, _regid);
            CommC comm = null;

            try
            {
                // Serial registers connect by port and baud rate; any other type connects by MAC
                // address.
                if (regInfo.CommType == "SERIAL")
                {
                    comm = new CommC(regInfo.CommPort, regInfo.BaudRate);
                }
                else
                {
                    comm = new CommC(regInfo.MacAddr);
                }

                // Turns off WinForms' cross-thread check, so reading View.dgvList from this thread
                // below does not raise InvalidOperationException.
                Control.CheckForIllegalCrossThreadCalls = false;

                // Starts at the count of checked program rows and is lowered before each transfer,
                // so with three checked programs the calls see 2, 1, then 0.
                comm.commCount = AppLib_UI.GetDgvCheckedCount(View.dgvList, 0);

                for (int pgmIdx = 0; pgmIdx < View.dgvList.RowCount; pgmIdx++)
                {
                    // Only rows that are both visible and checked are transferred, in grid order.
                    if ((View.dgvList.Rows[pgmIdx].Visible == true) &&
                        Convert.ToBoolean(View.dgvList[0, pgmIdx].Value) == true &&
                        View.dgvList.Rows[pgmIdx].Visible == true)
                    {
                        comm.commCount--;

                        // The row index is cast straight to the command enum, which relies on the
                        // grid rows having been built in PGMUPCMDLIST order. Every program shares
                        // one CommC connection in turn, and the first exception ends the remaining
                        // programs for this register.
                        switch ((ConstDefine.PgmUpCmdList)pgmIdx)
                        {
                            case ConstDefine.PgmUpCmdList.PLU:
                                PluM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.GROUP:
                                GroupM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.TAX:
                                TaxM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.OPTIONS:
                                OptionsM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.TIME_SCHEDULE:
                                TimeAndDateM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.FUNCTION_KEY:
                                FunctionKeyM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.CLERK:
                                ClerkM.PgmUpDown(comm, SelectedEcr.StoreId,  _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.LOGO_DESCRIPTION:
                                LogoDescM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.FINANCIAL_REPORT_LOGO:
                                LogoDescFinancialM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.CLERK_REPORT_LOGO:
                                LogoDescClerkM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.STOCK:
                                StockM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.MACRO:
                                MacroM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            // MISC ( NLU / PORT / KEYBOARD_LAYOUT)
                            case ConstDefine.PgmUpCmdList.PORT:
                                PortM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.KEYBOARD_LAYOUT:
                                KeyboardLayoutM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.MIX_AND_MATCH:
                                MixAndMatchM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.NLU:
                                NluM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.MEMORY_ALLOCATION :
                                MemoryAllocationM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                break;
                            case ConstDefine.PgmUpCmdList.MISC:
                                MiscM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct, MiscM.ALL_MISC);
                                break;
                        }
                    }
                }

                // Reached only if every checked program finished without an exception.
                this.commResultHandler(regInfo.RegDesc + " " + DescList.SUCCESS);
            }
            catch (Exception ex)
            {
                // Reports the register name with the exception message; programs before the
                // failure have already been sent.
                this.commResultHandler(regInfo.RegDesc + " " + ex.Message);
            }
            finally
            {
                try
                {
                    // Only serial connections are disposed here. If the CommC constructor threw,
                    // comm is null, and the empty catch absorbs the resulting exception.
                    if (regInfo.CommType == "SERIAL")
                    {
                        comm.Dispose();
                    }
                }
                catch
                {
                }
            }
        }

        #endregion
    }
}
