/*
 * Lets the user tick groups of register settings in a grid and copy them between the register's
 * settings store and .pgm files in a chosen folder. UpdateProgramList builds the grid, with one
 * row per entry of PGMCMDLIST, and hides rows that are not offered. Export and import first read
 * the ticked, visible rows and the folder on the UI thread. A BackgroundWorker then calls each
 * group's PgmUpDown, in row order, with a file-backed CommC. DOWN writes the files and UP reads
 * them, while the main form stays disabled until the completion handler re-enables it and reports
 * the outcome.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Common.Define;
using Common.Library;
using Main.AppLibrary;
using Main.Communication;
using Main.MainForm;

namespace Main.Program
{
    /// <summary>
    /// Controller for the PgmIoV form. It owns the grid's contents and the header checkbox, and
    /// runs the export and import workers.
    /// </summary>
    public class PgmIoC
    {
        /// <summary>
        /// Supplies the StoreId and RegId passed to every PgmUpDown call, so all groups in one run
        /// belong to the same register.
        /// </summary>
        private EcrInfo SelectedEcr;

        /// <summary>
        /// The form whose dgvList, txtPath and mainFormV this controller reads and changes.
        /// </summary>
        private PgmIoV View;

        /// <summary>
        /// Static table shared by every instance that maps each command to the text shown in the
        /// grid. UpdateProgramList creates one row per key and labels it from this value. The
        /// MISC_ALL label is built from three descriptions joined in a fixed pattern rather than
        /// taken from a single resource.
        /// </summary>
        public static Dictionary<ConstDefine.PgmUpCmdList, string> PGMCMDLIST = new Dictionary<ConstDefine.PgmUpCmdList, string>()
        {
            {ConstDefine.PgmUpCmdList.PLU, Resources.Language.DescList.PLU},
            {ConstDefine.PgmUpCmdList.GROUP, Resources.Language.DescList.GROUP},
            {ConstDefine.PgmUpCmdList.TAX, Resources.Language.DescList.TAX},
            {ConstDefine.PgmUpCmdList.OPTIONS, Resources.Language.DescList.OPTIONS},
            {ConstDefine.PgmUpCmdList.TIME_N_DATE, Resources.Language.DescList.TIME_SCHEDULE},
            {ConstDefine.PgmUpCmdList.FUNCTION_KEY, Resources.Language.DescList.FUNCTION_KEY},
            {ConstDefine.PgmUpCmdList.CLERK, Resources.Language.DescList.CLERK},
            {ConstDefine.PgmUpCmdList.LOGO_DESCRIPTION, Resources.Language.DescList.LOGO_DESCRIPTION},
            {ConstDefine.PgmUpCmdList.FINANCIAL_LOGO, Resources.Language.DescList.FINANCIAL_REPORT_LOGO},
            {ConstDefine.PgmUpCmdList.CLERK_LOGO, Resources.Language.DescList.CLERK_REPORT_LOGO},
            {ConstDefine.PgmUpCmdList.STOCK, Resources.Language.DescList.STOCK},
            {ConstDefine.PgmUpCmdList.NLU, Resources.Language.DescList.NLU},
            {ConstDefine.PgmUpCmdList.MACRO, Resources.Language.DescList.MACRO},
            {ConstDefine.PgmUpCmdList.MISC_ALL, "MISC ("+Resources.Language.DescList.NLU+", "+Resources.Language.DescList.PORT+", "+Resources.Language.DescList.KEYBOARD_LAYOUT+")"},
            {ConstDefine.PgmUpCmdList.PORT, Resources.Language.DescList.PORT},
            {ConstDefine.PgmUpCmdList.KEYBOARD, Resources.Language.DescList.KEYBOARD_LAYOUT},
            {ConstDefine.PgmUpCmdList.MIX_AND_MATCH,Resources.Language.DescList.MIX_AND_MATCH},
            {ConstDefine.PgmUpCmdList.ALLOC, Resources.Language.DescList.MEMORY_ALLOCATION},
        };

        /// <summary>
        /// Header cell placed on the checkbox column so a single click can tick or clear every row.
        /// The constructor wires its click event.
        /// </summary>
        public DatagridViewCheckBoxHeaderCell pgmHeader = new DatagridViewCheckBoxHeaderCell();
        
        /// <summary>
        /// Both arguments are stored as given. The grid is not built here, so UpdateProgramList
        /// must run before export or import can find any rows.
        /// </summary>
        public PgmIoC(PgmIoV _view, EcrInfo _selectedEcr)
        {
            View            = _view;
            SelectedEcr     = _selectedEcr;            
            // Subscribed once per controller. Creating a second controller gives it its own header
            // cell, because this field is per instance.
            pgmHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(pgmHeader_OnCheckBoxClicked);
        }
        #region 프로그램 Import/Export
        /// <summary>
        /// 프로그램 다운로드 옵션 리스트를 갱신한다.
        /// </summary>
        public void UpdateProgramList()
        {
            try
            {
                // The table only sets the column count and headers and supplies one blank row per
                // command. Every cell is then replaced below with a typed checkbox or text cell.
                DataTable tblItemList = new DataTable();
                tblItemList.Columns.Add(" ");
                tblItemList.Columns.Add(Resources.Language.DescList.PROGRAM_LIST);
                // Copies the keys in the dictionary's enumeration order. The row index and the
                // command used for its label both come from this array.
                Array value           = new List<ConstDefine.PgmUpCmdList>(PGMCMDLIST.Keys).ToArray();

                for (int i = 0; i < value.Length; i++)
                {
                    // Row count equals the number of commands, so the grid's row indices run from
                    // 0 to PGMCMDLIST.Count - 1.
                    tblItemList.Rows.Add("");
                }

                // Binding must come before the column settings below, because the grid creates its
                // columns from the table's two columns at this point.
                View.dgvList.DataSource                   = tblItemList;
                // Swapping in pgmHeader makes clicks on this column header raise
                // OnCheckBoxClicked, which ticks or clears the whole column.
                View.dgvList.Columns[0].HeaderCell        = pgmHeader;
                View.dgvList.Columns[0].Width             = 20;
                View.dgvList.Columns[1].Width             = 350;
                View.dgvList.Columns[0].SortMode          = DataGridViewColumnSortMode.NotSortable;
                View.dgvList.Columns[1].SortMode          = DataGridViewColumnSortMode.NotSortable;
                // Read-only text cells are skipped by the header handler, so a header click
                // changes only the checkbox column.
                View.dgvList.Columns[1].ReadOnly          = true;                
                string cmdDescKey                        = string.Empty;

                // Row order follows PGMCMDLIST, which lists the commands by their numeric value, so
                // row i holds the command whose value sits at position i. The export and
                // import switches compare the row index itself against the enum values, so the
                // enum values must run 0, 1, 2 … with no gaps or the wrong setting group will be
                // transferred.
                for (int rowIndex = 0; rowIndex < value.Length; rowIndex++)
                {
                    // Cell 0 of each row becomes an unticked centered checkbox, and cell 1 becomes
                    // a text cell holding the command's label.
                    for (int ii = 0; ii < 2; ii++)
                    {
                        if (ii == 0)
                        {                            
                            DataGridViewCheckBoxCell chkColumn  = new DataGridViewCheckBoxCell();
                            chkColumn.Style.Alignment           = DataGridViewContentAlignment.MiddleCenter;
                            View.dgvList[0, rowIndex]           = chkColumn;
                            View.dgvList[0, rowIndex].Value     = false;
                        }
                        else
                        {
                            // The key comes from PGMCMDLIST itself, so TryGetValue always finds
                            // it. cmdDescKey is reused across rows and is overwritten every time.
                            ConstDefine.PgmUpCmdList cmdIndex   = (ConstDefine.PgmUpCmdList)value.GetValue(rowIndex);
                            PGMCMDLIST.TryGetValue(cmdIndex, out cmdDescKey);

                            DataGridViewTextBoxCell cmdColumn   = new DataGridViewTextBoxCell();
                            View.dgvList[1, rowIndex]           = cmdColumn;
                            View.dgvList[1, rowIndex].Value     = cmdDescKey;
                        }
                    }
                }
                // Hiding must follow row creation, because it indexes rows that only exist once
                // the loop above has run.
                CheckNotUsedProgram();
            }
            catch (Exception ex)
            {
                // Any failure while building the grid is shown with its stack trace, and the grid
                // is left in whatever partial state it had reached.
                MainFormV.ShowWarningMsg(ex.Message+"\r\n\r\n"+ex.StackTrace+"\r\n");
            }            
        }
        /// <summary>
        /// ECR에서 미사용 중인 항목들을 숨긴다.
        /// </summary>
        private void CheckNotUsedProgram()
        {
            // Rows are addressed by the numeric value of PgmDownCmdList members. Hidden rows stay
            // in the grid and keep their tick state, but GetSelectedRows and the import check both
            // ignore them.
            View.dgvList.Rows[Convert.ToInt16(ConstDefine.PgmDownCmdList.MIX_AND_MATCH)].Visible = false;
            View.dgvList.Rows[Convert.ToInt16(ConstDefine.PgmDownCmdList.PORT)].Visible = false;
            View.dgvList.Rows[Convert.ToInt16(ConstDefine.PgmDownCmdList.KEYBOARD)].Visible = false;
            View.dgvList.Rows[Convert.ToInt16(ConstDefine.PgmDownCmdList.ALLOC)].Visible = false;
        }
        /// <summary>
        /// Pgm Header 클릭 이벤트 핸들러
        /// </summary>
        public void pgmHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            // Discards any edit in progress on the current cell. Without this, a half-edited
            // checkbox could keep showing its old state after the loop sets a new value.
            View.dgvList.RefreshEdit();

            foreach (DataGridViewRow dgvr in View.dgvList.Rows)
            {
                // Read-only cells are skipped. Hidden rows are still set, which is harmless
                // because every transfer also requires the row to be visible.
                if (!dgvr.Cells[columnIndex].ReadOnly)
                {
                    dgvr.Cells[columnIndex].Value = state;
                }
            }
            // Redraws the current cell from its new value, so the checkbox under the cursor
            // matches the rest of the column.
            View.dgvList.RefreshEdit();
        }
        /// <summary>
        /// 폴더경로 생성
        /// </summary>
        public static string CreateDirectory(string path)
        {
            try
            {
                // DirectoryInfo rejects an empty or malformed path by throwing. The catch below
                // reports that, and the path is still returned unchanged.
                DirectoryInfo info = new DirectoryInfo(path);
                if (!info.Exists)
                {
                    // Create also builds any missing parent folders. An existing folder is left as
                    // it is.
                    info.Create();
                }
            }
            catch (Exception ex)
            {
                // Creation errors are only shown, not rethrown. Callers go on to use the path, so
                // later file access fails separately if the folder is still missing.
                MainFormV.ShowErrorMsg(ex.Message);
            }
            return path;
        }
        /// <summary>
        /// Default 폴더 경로 반환
        /// </summary>
        public static string GetDefaultDirectoryPath(string _storeName, string _regName, string _lastFolderName)
        {
            // Builds the folder from the user's Personal (Documents) folder, a fixed subfolder,
            // then store, register and last folder name. For example, store "S1", register "R2"
            // and "Pgm" give Documents\<subfolder>\S1\R2\Pgm. The folder is not created here.
            string defaultPath              = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + '\\' + "eSpresso" + '\\';
            return defaultPath + _storeName + '\\' + _regName + '\\' + _lastFolderName;
        }
        /// <summary>
        /// Pgm 파일 Export
        /// </summary>
        public void ExportPgmFile()
        {
            try
            {
                // Checked count comes from column 0. If nothing is ticked, the user is warned and
                // no worker or wait dialog is started.
                if (AppLib_UI.GetDgvCheckedCount(View.dgvList,0) == 0)
                {
                    MainFormV.ShowWarningMsg(Resources.Language.DescList.MSG_SELECT_PROGRAM);
                    return;
                }

                // The folder is created and the selection captured here on the UI thread, so the
                // worker never touches form controls. The ticks are frozen at this moment, and
                // later clicks do not change the running export.
                object[] workerArgs             = new object[] { CreateDirectory(View.txtPath.Text), GetSelectedRows() };
                BackgroundWorker exportWorker   = new BackgroundWorker();
                exportWorker.DoWork             += exportWorker_DoWork;
                exportWorker.RunWorkerCompleted += exportWorker_RunWorkerCompleted;

                MainFormV.ShowPlzWait();
                // The main form is disabled before the worker starts and re-enabled only in
                // exportWorker_RunWorkerCompleted. That blocks a second export or import from
                // overlapping this one.
                View.mainFormV.Enabled          = false;
                // RunWorkerAsync returns at once. The try/catch here covers only setup, and errors
                // during the transfer reach the completed handler instead.
                exportWorker.RunWorkerAsync(workerArgs);
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message+"\r\n\r\n"+ex.StackTrace+"\r\n");
            }            
        }

        /// <summary>
        /// Reads, on the UI thread, which rows are both ticked and visible.
        /// </summary>
        private bool[] GetSelectedRows()
        {
            // Produces one flag per grid row, indexed the same way the DoWork switches index
            // commands.
            bool[] selected = new bool[View.dgvList.RowCount];
            for (int row = 0; row < selected.Length; row++)
            {
                // A row counts only if its checkbox value converts to true and the row is visible.
                // A ticked but hidden row therefore yields false.
                selected[row] = Convert.ToBoolean(View.dgvList[0, row].Value) && View.dgvList.Rows[row].Visible;
            }
            return selected;
        }

        /// <summary>
        /// Runs on a worker thread and uses the path and row selection read on the UI thread. Any exception
        /// thrown here stops the remaining rows and comes back as e.Error. Groups already written
        /// before the failure stay on disk.
        /// </summary>
        private void exportWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Unpacks the array built in ExportPgmFile: element 0 is the folder path and element 1
            // the per-row selection flags.
            object[] args                           = (object[])e.Argument;
            string filePath                         = (string)args[0];
            bool[] selected                         = (bool[])args[1];

            // Groups are written in ascending row order, not in the order of the cases below. For
            // example, with rows 0 and 2 ticked, the group at row 0 is written before the group at
            // row 2.
            for (int row = 0; row < selected.Length; row++)
            {
                if (selected[row])
                {
                    // Each row index selects one group and one fixed file name in the chosen
                    // folder. The path is joined with "/", so "C:\Pgm" gives "C:\Pgm/plu.pgm",
                    // which Windows accepts. A row index with no matching case writes nothing.
                    switch (row)
                    {
                        case (int)ConstDefine.PgmUpCmdList.PLU:
                            // The value 1 makes CommC use the file. DOWN is used for export
                            // (to the file) and UP for import (from the file).
                            PluM.PgmUpDown(new CommC(filePath+"/plu.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.GROUP:
                            GroupM.PgmUpDown(new CommC(filePath + "/group.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.TAX:
                            TaxM.PgmUpDown(new CommC(filePath + "/tax.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.OPTIONS:
                            OptionsM.PgmUpDown(new CommC(filePath + "/options.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.TIME_N_DATE:
                            TimeAndDateM.PgmUpDown(new CommC(filePath + "/time.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.FUNCTION_KEY:
                            FunctionKeyM.PgmUpDown(new CommC(filePath + "/function.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.CLERK:
                            ClerkM.PgmUpDown(new CommC(filePath + "/clerk.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.LOGO_DESCRIPTION:
                            LogoDescM.PgmUpDown(new CommC(filePath + "/logodesc.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.FINANCIAL_LOGO:
                            LogoDescFinancialM.PgmUpDown(new CommC(filePath + "/finlogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.CLERK_LOGO:
                            LogoDescClerkM.PgmUpDown(new CommC(filePath + "/clklogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.STOCK:
                            StockM.PgmUpDown(new CommC(filePath + "/stock.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.PORT:
                            PortM.PgmUpDown(new CommC(filePath + "/port.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.KEYBOARD:
                            KeyboardLayoutM.PgmUpDown(new CommC(filePath + "/keyboard.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.MIX_AND_MATCH:
                            MixAndMatchM.PgmUpDown(new CommC(filePath + "/mnm.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.MACRO:
                            MacroM.PgmUpDown(new CommC(filePath + "/macro.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.ALLOC:
                            MemoryAllocationM.PgmUpDown(new CommC(filePath + "/info.pgm",1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.NLU:
                            NluM.PgmUpDown(new CommC(filePath+"/nlu.pgm",1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.MISC_ALL:
                            // MISC_ALL is the only group that passes an extra argument,
                            // MiscM.ALL_MISC, to its PgmUpDown call.
                            MiscM.PgmUpDown(new CommC(filePath + "/misc.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWN,MiscM.ALL_MISC);
                            break;
                    }
                }
            }
        }

        private void exportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Re-enabled first, before the result is reported, so the form is usable again even
            // after a failed transfer.
            View.mainFormV.Enabled                  = true;

            // e.Error holds the exception thrown in DoWork, if there was one. The wait dialog is
            // closed with that message, or with the success text otherwise.
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message,MessageBoxIcon.Error);
            }
            else
            {
                MainFormV.ClosePlzWait(Resources.Language.DescList.SUCCESS, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Pgm 파일 Import
        /// </summary>
        public void ImportPgmFile()
        {
            try
            {
                // Uses the same guard as export, so nothing is read when no checkbox is ticked.
                if (AppLib_UI.GetDgvCheckedCount(View.dgvList, 0) == 0)
                {
                    MainFormV.ShowWarningMsg(Resources.Language.DescList.MSG_SELECT_PROGRAM);
                    return;
                }

                // Turns false only inside a case, and the check after the switch returns at once.
                // So only the first missing file is reported.
                bool isExist                        = true;
                // The folder is created if absent. A newly made folder holds no .pgm files, so any
                // ticked row then fails the existence check.
                string path                         = CreateDirectory(View.txtPath.Text);

                // Existence checks run on the UI thread before any worker starts. One missing file
                // cancels the whole import, so no group is half imported just because a file is
                // missing.
                for (int row = 0; row < View.dgvList.RowCount; row++)
                {
                    // Uses the same ticked-and-visible test as GetSelectedRows, so every file
                    // checked here is one the worker will later read.
                    if (Convert.ToBoolean(View.dgvList[0, row].Value) && View.dgvList.Rows[row].Visible)
                    {
                        switch (row)
                        {
                            case (int)ConstDefine.PgmUpCmdList.PLU:
                                if (!File.Exists(path + "/plu.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("plu.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.GROUP:
                                if (!File.Exists(path + "/group.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("group.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.TAX:
                                if (!File.Exists(path + "/tax.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("tax.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.OPTIONS:
                                if (!File.Exists(path + "/options.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("options.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.TIME_N_DATE:
                                if (!File.Exists(path + "/time.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("time.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.FUNCTION_KEY:
                                if (!File.Exists(path + "/function.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("function.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.CLERK:
                                if (!File.Exists(path + "/clerk.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("clerk.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.LOGO_DESCRIPTION:
                                if (!File.Exists(path + "/logodesc.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("logodesc.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.FINANCIAL_LOGO:
                                if (!File.Exists(path + "/finlogo.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("finlogo.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.CLERK_LOGO:
                                if (!File.Exists(path + "/clklogo.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("clklogo.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.STOCK:
                                if (!File.Exists(path + "/stock.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("stock.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.PORT:
                                if (!File.Exists(path + "/port.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("port.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.KEYBOARD:
                                if (!File.Exists(path + "/keyboard.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("keyboard.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.MIX_AND_MATCH:
                                if (!File.Exists(path + "/mnm.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("mnm.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.MACRO:
                                if (!File.Exists(path + "/macro.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("macro.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.NLU:
                                if (!File.Exists(path + "/nlu.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("nlu.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;

                            case (int)ConstDefine.PgmUpCmdList.MISC_ALL:
                                if (!File.Exists(path + "/misc.pgm"))
                                {
                                    isExist = false;
                                    MainFormV.ShowWarningMsg("misc.pgm " + Resources.Language.DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                        }
                        // Stops at the first ticked group whose file is missing. Only its warning
                        // is shown, and the main form stays enabled because no wait dialog was
                        // opened.
                        if (!isExist)
                        {
                            return;
                        }
                    }
                }

                // The selection is read again after the checks. It matches the rows just checked
                // because nothing between them changes the grid.
                object[] workerArgs             = new object[] { path, GetSelectedRows() };
                BackgroundWorker importWorker   = new BackgroundWorker();
                importWorker.DoWork             += importWorker_DoWork;
                importWorker.RunWorkerCompleted += importWorker_RunWorkerCompleted;

                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled          = false;
                // The main form stays disabled until importWorker_RunWorkerCompleted runs, which
                // keeps the user from changing the grid mid-import.
                importWorker.RunWorkerAsync(workerArgs);
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
            
        }

        /// <summary>
        /// Mirrors exportWorker_DoWork with the direction set to UP, using the same file names.
        /// It also uses the path and row selection read on the UI thread.
        /// </summary>
        private void importWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Unpacks the same two-element array layout as the export: the folder path first, then
            // the per-row flags.
            object[] args                           = (object[])e.Argument;
            string filePath                         = (string)args[0];
            bool[] selected                         = (bool[])args[1];

            // Groups are read in ascending row order. If one PgmUpDown call throws, later groups
            // are not read, and the groups already read keep the changes they made.
            for (int row = 0; row < selected.Length; row++)
            {
                if (selected[row])
                {
                    switch (row)
                    {
                        case (int)ConstDefine.PgmUpCmdList.PLU:
                            PluM.PgmUpDown(new CommC(filePath + "/plu.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.GROUP:
                            GroupM.PgmUpDown(new CommC(filePath + "/group.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.TAX:
                            TaxM.PgmUpDown(new CommC(filePath + "/tax.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.OPTIONS:
                            OptionsM.PgmUpDown(new CommC(filePath + "/options.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.TIME_N_DATE:
                            TimeAndDateM.PgmUpDown(new CommC(filePath + "/time.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.FUNCTION_KEY:
                            FunctionKeyM.PgmUpDown(new CommC(filePath + "/function.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.CLERK:
                            ClerkM.PgmUpDown(new CommC(filePath + "/clerk.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.LOGO_DESCRIPTION:
                            LogoDescM.PgmUpDown(new CommC(filePath + "/logodesc.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.FINANCIAL_LOGO:
                            LogoDescFinancialM.PgmUpDown(new CommC(filePath + "/finlogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.CLERK_LOGO:
                            LogoDescClerkM.PgmUpDown(new CommC(filePath + "/clklogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.STOCK:
                            StockM.PgmUpDown(new CommC(filePath + "/stock.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.PORT:
                            PortM.PgmUpDown(new CommC(filePath + "/port.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.KEYBOARD:
                            KeyboardLayoutM.PgmUpDown(new CommC(filePath + "/keyboard.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.MIX_AND_MATCH:
                            MixAndMatchM.PgmUpDown(new CommC(filePath + "/mnm.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.MACRO:
                            MacroM.PgmUpDown(new CommC(filePath + "/macro.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.NLU:
                            NluM.PgmUpDown(new CommC(filePath + "/nlu.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP);
                            break;

                        case (int)ConstDefine.PgmUpCmdList.MISC_ALL:
                            // Reads misc.pgm with the same MiscM.ALL_MISC argument used when it
                            // was written, so the same scope is applied in both directions.
                            MiscM.PgmUpDown(new CommC(filePath + "/misc.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UP,MiscM.ALL_MISC);
                            break;
                    }
                }
            }
        }

        private void importWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after the worker ends, whether it succeeded or failed, so the form cannot be
            // left disabled by an import error.
            View.mainFormV.Enabled                  = true;

            // A failure shows only the exception message, without a stack trace, unlike the setup
            // errors caught in ImportPgmFile.
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainFormV.ClosePlzWait(Resources.Language.DescList.SUCCESS, MessageBoxIcon.Information);
            }
        }

        #endregion 프로그램 Import/Export        
    }
}
