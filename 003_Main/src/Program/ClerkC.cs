/*
 * Edits the clerk records of one register in two grids and moves them between a local database and
 * the register. LoadForm reads every clerk for the selected store and register into an in-memory
 * buffer, lists them, and fills the option grid for the first one. If the database holds none, a
 * background worker first builds a default set from a model template and then calls LoadForm
 * again. SaveTempBuf copies grid edits into the buffer and raises valueChanged, and Save replaces
 * the stored rows with the buffer on a worker thread and clears the flag. UpDown runs the serial
 * or Ethernet transfer on a worker and collects status text through the CommResult event into
 * commResult, which the completion handler then inspects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using MyLib = Main.AppLibrary.AppLib_UI;
using Define = Common.Define.ConstDefine;
using Common.EcrData.Program;
using Common.EcrData;
using Main.AppLibrary;
using Main.MainForm;
using Resource = Main.Resources.Language.DescList;

namespace Main.Program
{
    using Clerk = Common.EcrData.Program.Clerk;

    public class ClerkC
    {
        /// <summary>
        /// Register being edited: its StoreId and RegId key every database call here, and its
        /// CommType, port, baud rate and MAC address choose the transfer link.
        /// </summary>
        private MainForm.EcrInfo SelectedEcr;

        /// <summary>
        /// Form whose dgvList, dgvOption, splitContainer1 panel, main form and CommDirection this
        /// controller reads and drives.
        /// </summary>
        private ClerkV View;

        /// <summary>
        /// Working copy of all clerks, filled by LoadForm and SaveData; grid edits land here and
        /// reach the database only through SaveData. It stays null until LoadForm finds data, so
        /// the grid methods need LoadForm to have run first.
        /// </summary>
        private EcrData<Clerk> TempBuf;

        /// <summary>
        /// Set by SaveTempBuf and cleared by SaveData; CheckValueChanged and UpDown use it to
        /// decide whether to offer a save.
        /// </summary>
        public bool valueChanged;

        /// <summary>
        /// Raised from UpDownData on the worker thread; the constructor wires it to GetCommResult,
        /// so every message is appended to commResult.
        /// </summary>
        public event GetCommResult CommResult;
        /// <summary>
        /// Accumulated transfer messages, one per line ending in CRLF, reset at the start of each
        /// transfer.
        /// </summary>
        public String commResult { get; set; }

        /// <summary>
        /// Each value's ordinal is used directly as a dgvOption row index, so the order must match
        /// ControlsTable row for row: 38 values against 38 rows.
        /// </summary>
        public enum ClkOptIdx
        {
            DESCRIPTION,
            CODE,

            TRAIN_CLERK,
            ALLOW_X_REPORTS,
            ALLOW_Z_MODE,
            ALLOW_PGM_MODE,
            ALLOW_S_MODE,
            ALLOW_VOID_MODE,

            /// <summary>
            /// The thirty PLU rows must stay last and contiguous: UpdateControls walks from
            /// PLU_CODE1 to the end of the enum, and SaveTempBuf maps PLU_CODEn to slot n-1.
            /// </summary>
            PLU_CODE1,	PLU_CODE2,	PLU_CODE3,	PLU_CODE4,	PLU_CODE5,
            PLU_CODE6,	PLU_CODE7,	PLU_CODE8,	PLU_CODE9,	PLU_CODE10,
            PLU_CODE11, PLU_CODE12, PLU_CODE13,	PLU_CODE14,	PLU_CODE15,
            PLU_CODE16,	PLU_CODE17,	PLU_CODE18,	PLU_CODE19,	PLU_CODE20,
            PLU_CODE21,	PLU_CODE22,	PLU_CODE23,	PLU_CODE24,	PLU_CODE25,
            PLU_CODE26,	PLU_CODE27,	PLU_CODE28,	PLU_CODE29,	PLU_CODE30,
        }

        /// <summary>
        /// Row definitions for dgvOption, in ClkOptIdx order. Element 1 picks a text ("TXT") or
        /// check-box ("CHK") row, element 2 is the label, and only text rows carry element 3, a
        /// maximum length as a string. Row 1, labelled with the password resource, is the one read
        /// and written as the clerk's Code.
        /// </summary>
        public List<String[]> ControlsTable = new List<String[]>()
        {
            /* index:  OptionName,				    KeyIn, Length */

            /*  0 */	new String[] { "", "TXT", Resource.DESCRIPTION,	"16" },
            /*  1 */	new String[] { "", "TXT", Resource.PASSWORD,	"6" },
            /*  2 */	new String[] { "", "CHK", Resource.TRAIN_CLERK },
            /*  3 */	new String[] { "", "CHK", Resource.ALLOW_X_REPORTS },
            /*  4 */	new String[] { "", "CHK", Resource.ALLOW_Z_MODE },
            /*  5 */	new String[] { "", "CHK", Resource.ALLOW_P_MODE },
            /*  6 */	new String[] { "", "CHK", Resource.ALLOW_S_MODE },
            /*  7 */	new String[] { "", "CHK", Resource.ALLOW_VOID_MODE },
            /*  8 */	new String[] { "", "TXT", Resource.PLU_CODE + " #1",	"14" },
            /*  9 */	new String[] { "", "TXT", Resource.PLU_CODE + " #2",	"14" },
            /*  10 */	new String[] { "", "TXT", Resource.PLU_CODE + " #3",	"14" },
            /*  11 */	new String[] { "", "TXT", Resource.PLU_CODE + " #4",	"14" },
            /*  12 */	new String[] { "", "TXT", Resource.PLU_CODE + " #5",	"14" },

            /*  13 */	new String[] { "", "TXT", Resource.PLU_CODE + " #6",	"14" },
            /*  14 */	new String[] { "", "TXT", Resource.PLU_CODE + " #7",	"14" },
            /*  15 */	new String[] { "", "TXT", Resource.PLU_CODE + " #8",	"14" },
            /*  16 */	new String[] { "", "TXT", Resource.PLU_CODE + " #9",	"14" },
            /*  17 */	new String[] { "", "TXT", Resource.PLU_CODE + " #10",	"14" },

            /*  18 */	new String[] { "", "TXT", Resource.PLU_CODE + " #11",	"14" },
            /*  19 */	new String[] { "", "TXT", Resource.PLU_CODE + " #12",	"14" },
            /*  20 */	new String[] { "", "TXT", Resource.PLU_CODE + " #13",	"14" },
            /*  21 */	new String[] { "", "TXT", Resource.PLU_CODE + " #14",	"14" },
            /*  22 */	new String[] { "", "TXT", Resource.PLU_CODE + " #15",	"14" },

            /*  23 */	new String[] { "", "TXT", Resource.PLU_CODE + " #16",	"14" },
            /*  24 */	new String[] { "", "TXT", Resource.PLU_CODE + " #17",	"14" },
            /*  25 */	new String[] { "", "TXT", Resource.PLU_CODE + " #18",	"14" },
            /*  26 */	new String[] { "", "TXT", Resource.PLU_CODE + " #19",	"14" },
            /*  27 */	new String[] { "", "TXT", Resource.PLU_CODE + " #20",	"14" },

            /*  28 */	new String[] { "", "TXT", Resource.PLU_CODE + " #21",	"14" },
            /*  29 */	new String[] { "", "TXT", Resource.PLU_CODE + " #22",	"14" },
            /*  30 */	new String[] { "", "TXT", Resource.PLU_CODE + " #23",	"14" },
            /*  31 */	new String[] { "", "TXT", Resource.PLU_CODE + " #24",	"14" },
            /*  32 */	new String[] { "", "TXT", Resource.PLU_CODE + " #25",	"14" },

            /*  33 */	new String[] { "", "TXT", Resource.PLU_CODE + " #26",	"14" },
            /*  34 */	new String[] { "", "TXT", Resource.PLU_CODE + " #27",	"14" },
            /*  35 */	new String[] { "", "TXT", Resource.PLU_CODE + " #28",	"14" },
            /*  36 */	new String[] { "", "TXT", Resource.PLU_CODE + " #29",	"14" },
            /*  37 */	new String[] { "", "TXT", Resource.PLU_CODE + " #30",	"14" },
        };

        /// <summary>
        /// Stores the view and register, then subscribes GetCommResult, so raising CommResult never
        /// meets an empty event list.
        /// </summary>
        public ClerkC(ClerkV _view, MainForm.EcrInfo _selectedEcr)
        {
            View = _view;

            SelectedEcr = _selectedEcr;

            CommResult += new GetCommResult(this.GetCommResult);
        }

        /// <summary>
        /// True when the clerk table query for this store and register returns at least one row;
        /// LoadForm uses it to choose between loading and creating defaults.
        /// </summary>
        public static bool IsThereData(int _storeid, int _regid)
        {
            DataTable dt = ClerkM.SelectTable(_storeid, _regid);

            if (dt.Rows.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// With data, it shows the option panel, reloads TempBuf from the database and rebuilds
        /// both grids, showing clerk 0. Without data, it hides the panel and starts the
        /// default-data worker, whose completion handler calls back in here once rows exist.
        /// </summary>
        public void LoadForm()
        {
            if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);

                TempBuf = ClerkM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);

                UpdateDgvList();

                UpdateDgvOption();

                UpdateControls(0);
            }
            else
            {
                // Option controls stay hidden while there is nothing to edit;
                // createWorker_RunWorkerCompleted shows them again.
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);

                CreateDefaultData();
            }
        }

        /// <summary>
        /// Rebuilds the clerk list as an unbound grid: one row per buffered clerk, a number column
        /// 50 wide and a description column 320 wide.
        /// </summary>
        public void UpdateDgvList()
        {
            try
            {
                // Dropping the old columns and any data source first lets RowCount and ColumnCount
                // be set by hand on a grid that may already be filled.
                View.dgvList.Columns.Clear();
                View.dgvList.DataSource = null;
                View.dgvList.Update();

                View.dgvList.RowCount = TempBuf.UnitCount;
                View.dgvList.ColumnCount = 2;

                int colIdx = 0;
                MyLib.CreateDgvColumn(View.dgvList, colIdx++, Resource.NO_, 50, System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft);
                MyLib.CreateDgvColumn(View.dgvList, colIdx++, Resource.DESCRIPTION, 320, System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft);

                for (int posIdx = 0; posIdx < TempBuf.UnitCount; posIdx++)
                {
                    colIdx = 0;
                    // Display numbers are one-based, so buffer slot 0 shows as "1" and slot 29 as
                    // "30".
                    View.dgvList.Rows[posIdx].Cells[colIdx++].Value = (posIdx + 1).ToString();
                    View.dgvList.Rows[posIdx].Cells[colIdx++].Value = TempBuf.DataUnit[posIdx].Description.ToString();
                }
            }
            catch (Exception ex)
            {
                // Any failure while filling is reported with message and stack trace instead of
                // reaching the caller.
                MainForm.MainFormV.ShowWarningMsg(ex.Message + "\r\n" + "\r\n" + ex.StackTrace + "\r\n");
            }
        }


        /// <summary>
        /// Sizes the option grid to ControlsTable.Count rows (38) and builds its rows from the
        /// table; the values are filled later by UpdateControls.
        /// </summary>
        public void UpdateDgvOption()
        {
            try
            {
                MyLib.InitializeDataGridView(View.dgvOption, ControlsTable.Count, 275, 120);

                MyLib.CreateDataGridView(View.dgvOption, ControlsTable);
            }
            catch (Exception ex)
            {
                MainForm.MainFormV.ShowWarningMsg(ex.Message + "\r\n" + "\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Copies clerk _index from TempBuf into column 1 (the value column) of the option grid. It
        /// needs UpdateDgvOption to have built all 38 rows first.
        /// </summary>
        public void UpdateControls(int _index)
        {
            try
            {
                View.dgvOption[1, (int)ClkOptIdx.DESCRIPTION].Value = TempBuf.DataUnit[_index].Description;
                View.dgvOption[1, (int)ClkOptIdx.CODE].Value = TempBuf.DataUnit[_index].Code;

                // Each status flag goes through Convert.ToBoolean so the check-box cell gets a
                // bool. The row-to-status pairs here, including ALLOW_PGM_MODE to ALLOW_P_MODE and
                // ALLOW_VOID_MODE to ALLOW_VOID, must match the pairs in SaveTempBuf.
                View.dgvOption[1, (int)ClkOptIdx.TRAIN_CLERK].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Clerk.Status.TRAIN_CLERK));
                View.dgvOption[1, (int)ClkOptIdx.ALLOW_X_REPORTS].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Clerk.Status.ALLOW_X_REPORTS));
                View.dgvOption[1, (int)ClkOptIdx.ALLOW_Z_MODE].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Clerk.Status.ALLOW_Z_MODE));
                View.dgvOption[1, (int)ClkOptIdx.ALLOW_PGM_MODE].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Clerk.Status.ALLOW_P_MODE));
                View.dgvOption[1, (int)ClkOptIdx.ALLOW_S_MODE].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Clerk.Status.ALLOW_S_MODE));
                View.dgvOption[1, (int)ClkOptIdx.ALLOW_VOID_MODE].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Clerk.Status.ALLOW_VOID));

                // Enum.GetValues returns the values in ascending order, and they run 0 to 37
                // without gaps, so the array position equals the grid row.
                Array enumList = Enum.GetValues(typeof(ClkOptIdx));
                int optStartIdx = (int)ClkOptIdx.PLU_CODE1;
                int unitStartIdx = 0;

                // Example: posIdx 8 is PLU_CODE1 and reads PLU slot 0, and posIdx 37 is PLU_CODE30
                // and reads slot 29, so slots 0 to 29 fill rows 8 to 37.
                for (int posIdx = optStartIdx; posIdx < enumList.Length; posIdx++)
                {
                    ClkOptIdx optIdx = (ClkOptIdx)enumList.GetValue(posIdx);
                    View.dgvOption[1, (int)optIdx].Value = TempBuf.DataUnit[_index].GetPluCode(unitStartIdx);
                    unitStartIdx++;
                }
            }
            catch (Exception ex)
            {
                MainForm.MainFormV.ShowWarningMsg(ex.Message + "\r\n" + "\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Reports whether the code typed in the option grid already belongs to another clerk,
        /// meaning any buffered clerk except the first selected list row. Example: codes 10, 20 and
        /// 30 with row 1 selected; typing 30 matches slot 2 and returns true, while typing 20 only
        /// matches slot 1, which is skipped, so it returns false.
        /// </summary>
        public bool CheckCodeExist()
        {
            bool ret = false;

            // At least one list row must be selected, or this index access throws. There is no
            // catch here, so that error and a non-numeric code cell both reach the caller.
            int currentIdx = View.dgvList.SelectedRows[0].Index;
            ulong code = Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.CODE].Value);

            for (int posIdx = 0; posIdx < TempBuf.UnitCount; posIdx++)
            {
                if ((currentIdx != posIdx) && (code == TempBuf.DataUnit[posIdx].Code))
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Builds the default clerk set off the UI thread. The wait box is shown and the main form
        /// is disabled until createWorker_RunWorkerCompleted undoes both.
        /// </summary>
        public void CreateDefaultData()
        {
            BackgroundWorker createWorker = new BackgroundWorker();
            createWorker.DoWork += new DoWorkEventHandler(this.createWorker_DoWork);
            createWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.createWorker_RunWorkerCompleted);

            {
                MainForm.MainFormV.ShowPlzWait();

                View.mainFormV.Enabled = false;

                createWorker.RunWorkerAsync();
            }
        }

        private void createWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string path = MyLib.GetResourcePath( SelectedEcr.Model );

            // The default set is built by reading the model's "clerk.pgm" template through the
            // normal transfer routine. This writes rows for this store and register into the local
            // database.
            ClerkM.PgmUpDown(new Main.Communication.CommC(path + "/clerk.pgm",1), SelectedEcr.StoreId, SelectedEcr.RegId, Define.CommDirection.UPLOAD);
        }

        /// <summary>
        /// Re-enables the main form in both branches. An exception thrown by createWorker_DoWork
        /// arrives here as e.Error and is shown in place of the wait box.
        /// </summary>
        private void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);

                // The template rows now exist, so LoadForm takes its data branch, fills TempBuf
                // and builds the grids.
                LoadForm();

                MainForm.MainFormV.ClosePlzWait();
            }
        }

        /// <summary>
        /// Offers to save only when edits are pending. Yes starts the asynchronous Save; No leaves
        /// the edits in TempBuf and the flag set.
        /// </summary>
        public void CheckValueChanged()
        {
            if (valueChanged == true)
            {
                if (MainForm.MainFormV.ShowQuestionMsg(Resource.MSG_Q_SAVED) == System.Windows.Forms.DialogResult.Yes)
                {
                    Save();
                }
            }
        }

        /// <summary>
        /// Writes the option row being edited into every clerk selected in the list, then marks the
        /// buffer changed. Example: with clerks 2, 4 and 5 selected and the cursor on the
        /// ALLOW_Z_MODE row, all three get that row's check value.
        /// </summary>
        public void SaveTempBuf()
        {
            try
            {
                for (int posIdx = 0; posIdx < View.dgvList.SelectedRows.Count; posIdx++)
                {
                    int unitIdx = View.dgvList.SelectedRows[posIdx].Index;
                    // Only the option row under the cursor is copied; other rows in the grid are
                    // not read.
                    int optIdx = View.dgvOption.CurrentRow.Index;

                    // Description and Code are copied only when exactly one clerk is selected, so
                    // editing either with several clerks selected changes nothing, as the switch
                    // has no case for those rows.
                    if (View.dgvList.SelectedRows.Count == 1)
                    {
                        TempBuf.DataUnit[unitIdx].Description = View.dgvOption[1, (int)ClkOptIdx.DESCRIPTION].Value.ToString();
                        TempBuf.DataUnit[unitIdx].Code = Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.CODE].Value.ToString());
                    }
                    

                    // The option row index is cast back to ClkOptIdx, which relies on the enum
                    // order matching the grid rows.
                    switch ((ClkOptIdx)optIdx)
                    {
                        case ClkOptIdx.TRAIN_CLERK:
                            // A checked box is stored as 1 and an unchecked one as 0.
                            TempBuf.DataUnit[unitIdx].SetStatus(Common.EcrData.Program.Clerk.Status.TRAIN_CLERK, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)ClkOptIdx.TRAIN_CLERK].Value)));
                            break;
                        case ClkOptIdx.ALLOW_X_REPORTS:
                            TempBuf.DataUnit[unitIdx].SetStatus(Common.EcrData.Program.Clerk.Status.ALLOW_X_REPORTS, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)ClkOptIdx.ALLOW_X_REPORTS].Value)));
                            break;
                        case ClkOptIdx.ALLOW_Z_MODE:
                            TempBuf.DataUnit[unitIdx].SetStatus(Common.EcrData.Program.Clerk.Status.ALLOW_Z_MODE, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)ClkOptIdx.ALLOW_Z_MODE].Value)));
                            break;
                        case ClkOptIdx.ALLOW_PGM_MODE:
                            TempBuf.DataUnit[unitIdx].SetStatus(Common.EcrData.Program.Clerk.Status.ALLOW_P_MODE, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)ClkOptIdx.ALLOW_PGM_MODE].Value)));
                            break;
                        case ClkOptIdx.ALLOW_S_MODE:
                            TempBuf.DataUnit[unitIdx].SetStatus(Common.EcrData.Program.Clerk.Status.ALLOW_S_MODE, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)ClkOptIdx.ALLOW_S_MODE].Value)));
                            break;
                        case ClkOptIdx.ALLOW_VOID_MODE:
                            TempBuf.DataUnit[unitIdx].SetStatus(Common.EcrData.Program.Clerk.Status.ALLOW_VOID, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)ClkOptIdx.ALLOW_VOID_MODE].Value)));
                            break;

                        // PLU slots are zero-based: PLU_CODE1 writes slot 00 and PLU_CODE30 writes
                        // slot 29. The cell text must parse as an unsigned number, or the catch
                        // below reports it.
                        case ClkOptIdx.PLU_CODE1: TempBuf.DataUnit[unitIdx].SetPluCode(00, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE1].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE2: TempBuf.DataUnit[unitIdx].SetPluCode(01, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE2].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE3: TempBuf.DataUnit[unitIdx].SetPluCode(02, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE3].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE4: TempBuf.DataUnit[unitIdx].SetPluCode(03, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE4].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE5: TempBuf.DataUnit[unitIdx].SetPluCode(04, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE5].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE6: TempBuf.DataUnit[unitIdx].SetPluCode(05, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE6].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE7: TempBuf.DataUnit[unitIdx].SetPluCode(06, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE7].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE8: TempBuf.DataUnit[unitIdx].SetPluCode(07, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE8].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE9: TempBuf.DataUnit[unitIdx].SetPluCode(08, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE9].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE10: TempBuf.DataUnit[unitIdx].SetPluCode(09, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE10].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE11: TempBuf.DataUnit[unitIdx].SetPluCode(10, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE11].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE12: TempBuf.DataUnit[unitIdx].SetPluCode(11, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE12].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE13: TempBuf.DataUnit[unitIdx].SetPluCode(12, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE13].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE14: TempBuf.DataUnit[unitIdx].SetPluCode(13, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE14].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE15: TempBuf.DataUnit[unitIdx].SetPluCode(14, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE15].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE16: TempBuf.DataUnit[unitIdx].SetPluCode(15, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE16].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE17: TempBuf.DataUnit[unitIdx].SetPluCode(16, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE17].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE18: TempBuf.DataUnit[unitIdx].SetPluCode(17, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE18].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE19: TempBuf.DataUnit[unitIdx].SetPluCode(18, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE19].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE20: TempBuf.DataUnit[unitIdx].SetPluCode(19, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE20].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE21: TempBuf.DataUnit[unitIdx].SetPluCode(20, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE21].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE22: TempBuf.DataUnit[unitIdx].SetPluCode(21, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE22].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE23: TempBuf.DataUnit[unitIdx].SetPluCode(22, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE23].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE24: TempBuf.DataUnit[unitIdx].SetPluCode(23, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE24].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE25: TempBuf.DataUnit[unitIdx].SetPluCode(24, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE25].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE26: TempBuf.DataUnit[unitIdx].SetPluCode(25, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE26].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE27: TempBuf.DataUnit[unitIdx].SetPluCode(26, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE27].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE28: TempBuf.DataUnit[unitIdx].SetPluCode(27, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE28].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE29: TempBuf.DataUnit[unitIdx].SetPluCode(28, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE29].Value.ToString())); break;
                        case ClkOptIdx.PLU_CODE30: TempBuf.DataUnit[unitIdx].SetPluCode(29, Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.PLU_CODE30].Value.ToString())); break;
                    }

                    // Refreshes that clerk's description in the list so it matches the buffer.
                    View.dgvList[1, unitIdx].Value = TempBuf.DataUnit[unitIdx].Description;
                }

                // Set after the loop, so it is set even when no list row is selected; an exception
                // inside the loop skips it.
                valueChanged = true;
            }
            catch (Exception ex)
            {
                MainForm.MainFormV.ShowWarningMsg(ex.Message + "\r\n" + "\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Starts SaveData on a worker, with the wait box shown and the main form disabled until
        /// saveWorker_RunWorkerCompleted runs.
        /// </summary>
        public void Save()
        {
            BackgroundWorker saveWorker = new BackgroundWorker();
            saveWorker.DoWork += new DoWorkEventHandler(this.saveWorker_DoWork);
            saveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.saveWorker_RunWorkerCompleted);

            {
                MainForm.MainFormV.ShowPlzWait();

                View.mainFormV.Enabled = false;

                saveWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on a worker thread. It replaces the stored clerks for this store and register with
        /// the buffer, then reloads the buffer from what was stored.
        /// </summary>
        private void SaveData()
        {
            // The whole set is deleted before the buffer is inserted, so the stored rows end up
            // being exactly the buffered clerks rather than a merge with the old ones.
            ClerkM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
            ClerkM.InsertData(TempBuf, SelectedEcr.StoreId, SelectedEcr.RegId);

            // TempBuf becomes a fresh read of the database; the grids are not rebuilt here.
            TempBuf = ClerkM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);

            valueChanged = false;
        }

        private void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
        }

        /// <summary>
        /// Re-enables the form and closes the wait box with either the worker's exception message
        /// or the saved notice.
        /// </summary>
        private void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                MainForm.MainFormV.ClosePlzWait(Resource.MSG_SAVED, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Handler for CommResult: appends one message plus CRLF. Example: a single success message
        /// M leaves commResult as "M\r\n", the exact form upDownWorker_RunWorkerCompleted tests
        /// for.
        /// </summary>
        private void GetCommResult(String _msg)
        {
            lock (lockThis)
            {
                commResult += _msg + "\r\n";
            }
        }

        /// <summary>
        /// Guards the appends to commResult made from worker threads through GetCommResult.
        /// </summary>
        private object lockThis = new object();

        /// <summary>
        /// Starts a program transfer in the direction chosen on the view. Ethernet registers must
        /// be connected first, found by MAC address; serial registers skip that check.
        /// </summary>
        public void UpDown()
        {
            if (SelectedEcr.CommType == "ETHERNET" &&
                false == MainForm.EcrInfo.CheckConnectedEthernetEcr(SelectedEcr.MacAddr))
            {
                MainForm.MainFormV.ShowWarningMsg(Resource.MSG_YOU_HAVE_TO_CONNECT_ECR_TO_SERVER);
                return;
            }

            // When sending to the register with unsaved edits, the user is asked first. Yes
            // saves and transfers in one worker, so the register receives the saved data. No falls
            // through to a transfer of what is already stored.
            if (View.CommDirection == Define.CommDirection.DOWNLOAD && valueChanged == true)
            {
                if (MainForm.MainFormV.ShowQuestionMsg(Resource.MSG_Q_SAVED) == System.Windows.Forms.DialogResult.Yes)
                {
                    BackgroundWorker upDownWorker = new BackgroundWorker();
                    upDownWorker.DoWork += new DoWorkEventHandler(this.saveDownWorker_DoWork);
                    upDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.upDownWorker_RunWorkerCompleted);

                    {
                        MainForm.MainFormV.ShowPlzWait();

                        View.mainFormV.Enabled = false;

                        upDownWorker.RunWorkerAsync();
                    }

                    return;
                }
            }

            // Reached for uploads, for downloads with no pending edits, and when the user declines
            // to save before a download.
            BackgroundWorker upDownWorker2 = new BackgroundWorker();
            upDownWorker2.DoWork += new DoWorkEventHandler(this.upDownWorker_DoWork);
            upDownWorker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.upDownWorker_RunWorkerCompleted);

            {
                MainForm.MainFormV.ShowPlzWait();

                View.mainFormV.Enabled = false;

                upDownWorker2.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Saves and then transfers in the same worker, so the transfer always follows a finished
        /// save. If SaveData throws, the transfer is skipped and the exception reaches the
        /// completion handler as e.Error.
        /// </summary>
        private void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
            
            UpDownData();
        }

        /// <summary>
        /// Opens a link for the register, runs the clerk transfer in View.CommDirection, and
        /// records the outcome in commResult through the CommResult event.
        /// </summary>
        private void UpDownData()
        {
            Main.Communication.CommC comm = null;

            // Cleared before each transfer so the completion check sees only this run's messages.
            commResult = string.Empty;

            try
            {
                // "SERIAL" opens the configured port at the configured baud rate; every other
                // CommType connects by MAC address.
                if (SelectedEcr.CommType == "SERIAL")
                {
                    comm = new Main.Communication.CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                }
                else
                {
                    comm = new Main.Communication.CommC(SelectedEcr.MacAddr );
                }

                ClerkM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);

                // On success exactly one message is appended, chosen by direction.
                if (View.CommDirection == Define.CommDirection.UPLOAD)
                {
                    CommResult( Resource.MSG_UPLOADED );
                }
                else
                {
                    CommResult( Resource.MSG_DOWNLOADED );
                }

            }
            catch (Exception e)
            {
                // Transfer errors are captured as result text and do not reach e.Error, so the
                // completion handler judges the transfer from commResult.
                CommResult( e.Message );
            }
            finally
            {
                // Only serial links are disposed here. If the constructor threw, comm is still
                // null, and the resulting exception is swallowed by the empty catch.
                try
                {
                    if (SelectedEcr.CommType == "SERIAL")
                        comm.Dispose();
                }
                catch { }
            }
        }
        
        private void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UpDownData();
        }

        /// <summary>
        /// Runs when either transfer worker finishes. A transfer counts as successful only when
        /// commResult is exactly one success line plus CRLF. Any caught transfer error, or any
        /// extra message, makes it differ and shows it with the error icon. Example: "timeout\r\n"
        /// fails the test.
        /// </summary>
        private void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else if ( commResult == Resource.MSG_UPLOADED + "\r\n" || commResult == Resource.MSG_DOWNLOADED + "\r\n" )
            {
                MainForm.MainFormV.ClosePlzWait(commResult, System.Windows.Forms.MessageBoxIcon.Information);

                // Reloads from the database and rebuilds both grids, so data received by an upload
                // is shown.
                LoadForm();
            }
            else
            {
                MainForm.MainFormV.ClosePlzWait(commResult, System.Windows.Forms.MessageBoxIcon.Error);
            }

        }
    }
}
