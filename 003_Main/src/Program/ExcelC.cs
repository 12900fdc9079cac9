/*
 * Moves PLU, clerk and group records for one selected register between the database, a
 * DataGridView and CSV files. LoadTable reads the rows for the register's store and register ids
 * and turns flag columns into Y/N text. It then binds them to the view's grid, hides and freezes
 * columns, and labels them through RedefineColName. ImportExcel replaces the grid with a CSV file
 * that ExportCsv wrote to a per-store, per-register folder, after checking its column count, and
 * enables the save button. SaveData reads the grid back cell by cell on a BackgroundWorker,
 * deletes the register's stored rows and inserts the rebuilt ones while the main form is disabled.
 * Register options such as price level, printer type and serial port count decide which optional
 * columns are shown, labelled and read.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using Main.AppLibrary;
using Main.Resources.Language;
using Common.EcrData;
using Common.EcrData.Program;

namespace Main.Program
{
    /// <summary>
    /// Works on the grid, button panel and main form owned by an ExcelV. The only state it keeps is
    /// the selected register and the view, so every method reads the current grid or database
    /// contents at the moment it is called.
    /// </summary>
    public class ExcelC
    {
        /// <summary>
        /// Register whose StoreId and RegId scope every select, delete and insert in this class;
        /// its Printer and SerialPortCount values also decide which optional columns are hidden,
        /// labelled or read.
        /// </summary>
        private MainForm.EcrInfo SelectedEcr;

        /// <summary>
        /// Supplies dgvTable, mainFormV and splitContainer1, the objects that the load, import,
        /// export and save steps read and change.
        /// </summary>
        private ExcelV View;

        /// <summary>
        /// Only stores the two references; nothing is loaded or shown until LoadTable, ImportExcel
        /// or SaveData is called.
        /// </summary>
        public ExcelC(ExcelV _excelV, MainForm.EcrInfo _selectedEcr)
        {
            View = _excelV;
            SelectedEcr = _selectedEcr;
        }

        //Data GridView에 Select Data를 보여주는 함수
        public void LoadTable(ExcelV.DataType _type)
        {
            // Any exception from the chosen loader is shown in a warning box with its message and
            // stack trace and is not passed on to the caller. This covers a printer setting
            // without a comma or a table with fewer columns than the fixed indexes expect.
            try
            {
                //테이블 타입에 따라서 Select를 요청한다.
                switch (_type)
                {
                    // A DataType outside these three cases matches no case, so the grid keeps
                    // whatever it showed before.
                    case ExcelV.DataType.PLU: LoadPluTable(); break;

                    case ExcelV.DataType.CLERK: LoadClerkTable(); break;

                    case ExcelV.DataType.GROUP: LoadGroupTable(); break;
                }
            }
            catch (Exception e)
            {
                MainForm.MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n" + e.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Builds a display copy of the register's PLU table. Data columns keep their values and
        /// flag columns become Y or N. Columns are then hidden, frozen and relabelled according to
        /// the register's price level and printer setting.
        /// </summary>
        public void LoadPluTable()
        {
            DataTable originalData = PluM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
            // Columns added with no arguments get default names and the string type, so every cell
            // of the copy holds text and the headers must be replaced later by RedefineColName.
            DataTable importData = new DataTable();

            for (int i = 0; i < originalData.Columns.Count; i++)
            {
                importData.Columns.Add();
            }

            // All empty rows are created first so that the column-by-column loop below can write
            // any cell by its row and column index.
            for (int j = 0; j < originalData.Rows.Count; j++)
            {
                importData.Rows.Add();
            }

            // The outer loop walks columns and casts each index to PluColumns, so the copy relies
            // on the table's column order being the same as the enum's order.
            for (int k = 0; k < originalData.Columns.Count; k++)
            {
                for (int m = 0; m < originalData.Rows.Count; m++)
                {
                    switch ((PluM.PluColumns)k)
                    {
                        case PluM.PluColumns.ID:
                        case PluM.PluColumns.STORE_ID:
                        case PluM.PluColumns.REG_ID:
                        case PluM.PluColumns.CODE:
                        case PluM.PluColumns.DESC:
                        case PluM.PluColumns.PRICE1:
                        case PluM.PluColumns.PRICE2:
                        case PluM.PluColumns.GROUP1:
                        case PluM.PluColumns.GROUP2:
                        case PluM.PluColumns.GROUP3:
                        case PluM.PluColumns.AUTO_TARE:
                        case PluM.PluColumns.MIX_MATCH:
                        case PluM.PluColumns.LINK_PLU:
                        case PluM.PluColumns.QUANTITY1:
                        case PluM.PluColumns.QUANTITY2:
                        case PluM.PluColumns.MIN_STOCK:
                        case PluM.PluColumns.LAST_SOLD_DATE:
                            importData.Rows[m][k] = originalData.Rows[m][k];
                            break;
                        case PluM.PluColumns.PRESET:
                        case PluM.PluColumns.PRESET_OVERRIDE:
                        case PluM.PluColumns.TAXABLE1:
                        case PluM.PluColumns.TAXABLE2:
                        case PluM.PluColumns.TAXABLE3:
                        case PluM.PluColumns.TAXABLE4:
                        // Every column not listed in the first group, including the named PRESET
                        // and TAXABLE columns, is treated as a flag. The text "0" becomes "N" and
                        // any other value becomes "Y", so 0 gives N while 1 or 2 both give Y.
                        default:
                            importData.Rows[m][k] = originalData.Rows[m][k].ToString() == "0" ? "N" : "Y";
                            break;
                    }
                }
            }

            // Binding creates one grid column per table column in the same order, so the fixed
            // indexes below are positions in the PLU table.
            View.dgvTable.DataSource = importData;

            // These columns are hidden for every register. Hidden columns still exist in the grid,
            // but ImportExcel leaves them out when it counts the columns a file must have.
            View.dgvTable.Columns[0].Visible = false;
            View.dgvTable.Columns[1].Visible = false;
            View.dgvTable.Columns[2].Visible = false;
            View.dgvTable.Columns[14].Visible = false;
            View.dgvTable.Columns[15].Visible = false;
            View.dgvTable.Columns[20].Visible = false;
            View.dgvTable.Columns[23].Visible = false;
            View.dgvTable.Columns[24].Visible = false;
            View.dgvTable.Columns[40].Visible = false;
            View.dgvTable.Columns[41].Visible = false;
            View.dgvTable.Columns[46].Visible = false;

            // The printer setting is split on commas and only its second field is tested. A value
            // with no comma throws IndexOutOfRangeException, and LoadTable reports it as a
            // warning.
            string[] splitPrinter = SelectedEcr.Printer.Split(',');

            // When the second field is "1ST", columns 38 and 39 are hidden; RedefineColName labels
            // these PRINT_ON_JOURNAL and PRINT_PRICE_ON_JOURNAL.
            if (splitPrinter[1] == "1ST")
            {
                View.dgvTable.Columns[38].Visible = false;
                View.dgvTable.Columns[39].Visible = false;
            }

            MemoryAllocation memoryAlloc = MemoryAllocationM.GetData(SelectedEcr.StoreId, SelectedEcr.RegId);

            // A stored price level of 0 is treated as 1, so 0 and 1 both mean a single price
            // level. RedefineColName and the PLU save worker apply the same rule.
            uint priceLevel = memoryAlloc.PriceLevel == 0 ? 1 : memoryAlloc.PriceLevel;

            // At a single price level, columns 6 and 44 are hidden. These are the two positions
            // that RedefineColName skips without a label; at higher levels they are PRICE2 and
            // QUANTITY2.
            if (priceLevel == 1)
            {
                View.dgvTable.Columns[6].Visible = false;
                View.dgvTable.Columns[44].Visible = false;
            }

            // Freezing columns 0 to 4 keeps the hidden key columns and the columns labelled CODE
            // and DESCRIPTION in place while the grid scrolls sideways.
            View.dgvTable.Columns[0].Frozen = true;
            View.dgvTable.Columns[1].Frozen = true;
            View.dgvTable.Columns[2].Frozen = true;
            View.dgvTable.Columns[3].Frozen = true;
            View.dgvTable.Columns[4].Frozen = true;

            // Labels start at column 3, the first column left visible.
            RedefineColName(ExcelV.DataType.PLU, 3, 80);
        }

        /// <summary>
        /// Uses the same copy scheme as LoadPluTable for the clerk table. The ids, description,
        /// code and the thirty PLU code columns keep their values, and every other column becomes Y
        /// or N.
        /// </summary>
        public void LoadClerkTable()
        {
            DataTable originalData = ClerkM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
            DataTable importData = new DataTable();

            for (int i = 0; i < originalData.Columns.Count; i++)
            {
                importData.Columns.Add();
            }

            for (int j = 0; j < originalData.Rows.Count; j++)
            {
                importData.Rows.Add();
            }

            for (int k = 0; k < originalData.Columns.Count; k++)
            {
                for (int m = 0; m < originalData.Rows.Count; m++)
                {
                    // Casting the column index to ClerkColumns ties the copy to the table's column
                    // order, in the same way as the PLU loader.
                    switch ((ClerkM.ClerkColumns)k)
                    {
                        case ClerkM.ClerkColumns.ID:
                        case ClerkM.ClerkColumns.STORE_ID:
                        case ClerkM.ClerkColumns.REG_ID:
                        case ClerkM.ClerkColumns.DESC:
                        case ClerkM.ClerkColumns.CODE:
                        case ClerkM.ClerkColumns.PLU_CODE1:
                        case ClerkM.ClerkColumns.PLU_CODE2:
                        case ClerkM.ClerkColumns.PLU_CODE3:
                        case ClerkM.ClerkColumns.PLU_CODE4:
                        case ClerkM.ClerkColumns.PLU_CODE5:
                        case ClerkM.ClerkColumns.PLU_CODE6:
                        case ClerkM.ClerkColumns.PLU_CODE7:
                        case ClerkM.ClerkColumns.PLU_CODE8:
                        case ClerkM.ClerkColumns.PLU_CODE9:
                        case ClerkM.ClerkColumns.PLU_CODE10:
                        case ClerkM.ClerkColumns.PLU_CODE11:
                        case ClerkM.ClerkColumns.PLU_CODE12:
                        case ClerkM.ClerkColumns.PLU_CODE13:
                        case ClerkM.ClerkColumns.PLU_CODE14:
                        case ClerkM.ClerkColumns.PLU_CODE15:
                        case ClerkM.ClerkColumns.PLU_CODE16:
                        case ClerkM.ClerkColumns.PLU_CODE17:
                        case ClerkM.ClerkColumns.PLU_CODE18:
                        case ClerkM.ClerkColumns.PLU_CODE19:
                        case ClerkM.ClerkColumns.PLU_CODE20:
                        case ClerkM.ClerkColumns.PLU_CODE21:
                        case ClerkM.ClerkColumns.PLU_CODE22:
                        case ClerkM.ClerkColumns.PLU_CODE23:
                        case ClerkM.ClerkColumns.PLU_CODE24:
                        case ClerkM.ClerkColumns.PLU_CODE25:
                        case ClerkM.ClerkColumns.PLU_CODE26:
                        case ClerkM.ClerkColumns.PLU_CODE27:
                        case ClerkM.ClerkColumns.PLU_CODE28:
                        case ClerkM.ClerkColumns.PLU_CODE29:
                        case ClerkM.ClerkColumns.PLU_CODE30:
                            importData.Rows[m][k] = originalData.Rows[m][k];
                            break;
                        // The remaining clerk columns are flags: "0" is shown as "N" and any other
                        // value as "Y".
                        default:
                            importData.Rows[m][k] = originalData.Rows[m][k].ToString() == "0" ? "N" : "Y";
                            break;
                    }
                }
            }

            View.dgvTable.DataSource = importData;

            // Only the three leading columns are hidden for clerks; no register option changes the
            // clerk layout.
            View.dgvTable.Columns[0].Visible = false;
            View.dgvTable.Columns[1].Visible = false;
            View.dgvTable.Columns[2].Visible = false;

            // Sorting is switched off on every column, so rows stay in the order they were loaded,
            // and the save worker later reads them in that order.
            for (int i = 0; i < View.dgvTable.ColumnCount; i++)
            {
                View.dgvTable.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvTable.Columns[i].Width = 80;
            }

            // Columns 0 to 3 are frozen, which keeps the first visible column, labelled
            // DESCRIPTION, in view while scrolling.
            View.dgvTable.Columns[0].Frozen = true;
            View.dgvTable.Columns[1].Frozen = true;
            View.dgvTable.Columns[2].Frozen = true;
            View.dgvTable.Columns[3].Frozen = true;

            // Clerk labels run from column 3 to column 40: eight setting headers, then PLU code #1
            // to #30.
            RedefineColName(ExcelV.DataType.CLERK, 3, 100);
        }

        /// <summary>
        /// Uses the same copy scheme for the group table: ids and description keep their values,
        /// and every other column becomes Y or N.
        /// </summary>
        public void LoadGroupTable()
        {
            DataTable originalData = GroupM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
            DataTable importData = new DataTable();

            for (int i = 0; i < originalData.Columns.Count; i++)
            {
                importData.Columns.Add();
            }

            for (int j = 0; j < originalData.Rows.Count; j++)
            {
                importData.Rows.Add();
            }

            for (int k = 0; k < originalData.Columns.Count; k++)
            {
                for (int m = 0; m < originalData.Rows.Count; m++)
                {
                    // The column index is cast to GroupColumns, so only the first four enum
                    // positions are copied as they are.
                    switch ((GroupM.GroupColumns)k)
                    {
                        case GroupM.GroupColumns.ID:
                        case GroupM.GroupColumns.STORE_ID:
                        case GroupM.GroupColumns.REG_ID:
                        case GroupM.GroupColumns.DESC:
                            importData.Rows[m][k] = originalData.Rows[m][k];
                            break;
                        // The remaining group columns are flags, "0" to "N" and anything else to
                        // "Y".
                        default:
                            importData.Rows[m][k] = originalData.Rows[m][k].ToString() == "0" ? "N" : "Y";
                            break;
                    }
                }
            }

            View.dgvTable.DataSource = importData;

            View.dgvTable.Columns[0].Visible = false;
            View.dgvTable.Columns[1].Visible = false;
            View.dgvTable.Columns[2].Visible = false;

            // "2 PORT" hides column 10. For any value other than "3 PORT", RedefineColName puts
            // PRINT_RED_ON_KP at column 9, so column 10 gets no header from it.
            if (SelectedEcr.SerialPortCount == "2 PORT")
            {
                View.dgvTable.Columns[10].Visible = false;
            }

            // As for clerks, sorting is off and each column is set to a width of 80.
            for (int i = 0; i < View.dgvTable.ColumnCount; i++)
            {
                View.dgvTable.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvTable.Columns[i].Width = 80;
            }

            View.dgvTable.Columns[0].Frozen = true;
            View.dgvTable.Columns[1].Frozen = true;
            View.dgvTable.Columns[2].Frozen = true;
            View.dgvTable.Columns[3].Frozen = true;

            // Group labels start at column 3, just after the three hidden key columns.
            RedefineColName(ExcelV.DataType.GROUP, 3, 100);
        }

        /// <summary>
        /// Gives the grid columns their display names by calling AppLib_UI.CreateDgvColumn once per
        /// column with a running index that starts at _columnIndex. Each label goes to the next
        /// index, so the order of the calls must match the table's column order. A skipped label
        /// has to advance the index, or every later label shifts left by one.
        /// </summary>
        public void RedefineColName(ExcelV.DataType _type, int _columnIndex, int _colWidth)
        {
            int colIndex = _columnIndex;
            int colWidth = 100;

            MemoryAllocation memoryAlloc = MemoryAllocationM.GetData(SelectedEcr.StoreId, SelectedEcr.RegId);

            // Uses the same 0-as-1 rule as LoadPluTable, so the indexes skipped here are the same
            // columns that loader hides.
            uint priceLevel = memoryAlloc.PriceLevel == 0 ? 1 : memoryAlloc.PriceLevel;

            switch (_type)
            {
                // PLU labels begin with CODE at column 3. Each later entry lands one column to the
                // right, so the list ends with MINIMUM_STOCK at column 45 whether or not the price
                // skips happen.
                case ExcelV.DataType.PLU:
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.CODE,                                          colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.DESCRIPTION,                                   colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.PRICE1,                                        colWidth, DataGridViewContentAlignment.MiddleLeft);
                    // At a single price level the index is still advanced, so column 6 stays
                    // without a label and the later labels keep their places; PRESET lands at
                    // column 7 either way.
                    if (priceLevel > 1)
                    {
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.PRICE2,                                    colWidth, DataGridViewContentAlignment.MiddleLeft);
                    }
                    else
                    {
                        colIndex++;
                    }
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.PRESET,                                        colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.PRESET_OVERRIDE,                               colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.TAXABLE_BY_RATE1,                              colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.TAXABLE_BY_RATE2,                              colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.TAXABLE_BY_RATE3,                              colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.TAXABLE_BY_RATE4,                              colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.GROUP1,                                        colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.GROUP2,                                        colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.GROUP3,                                        colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.NEGATIVE_ITEM,                                 colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.HASH,                                          colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.SINGLE_ITEM,                                   colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.NON_ADD_COMP,                                  colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.GALLONAGE_ITEM,                                colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.INVENTORY_ITEM,                                colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.DISABLE,                                       colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.SCALABLE,                                      colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.AUTO_SCALE,                                    colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.CONDIMENT,                                     colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.COMPULSORY_CONDIMENT_ENTRY,                    colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.PRINT_ON_RECEIPT,                              colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.DISPLAY_PLU,                                   colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.PRINT_ON_CHECK,                                colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.PRINT_PRICE_ON_RECEIPT,                        colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.PRINT_PRICE_ON_CHECK,                          colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.DISABLE_PROMO,                                 colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.COUNTER_NOT_RESET,                             colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.PRESET_OVERRIDE_IN_MGR_CONTROL,                colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.DISABLE_RETURN_AND_VOID,                       colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.PRICE_CHANGE_ITEM,                             colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.ALLOW_DISCOUNTS,                               colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.PRINT_ON_JOURNAL,                              colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.PRINT_PRICE_ON_JOURNAL,                        colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.AUTO_TARE,                                     colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.MIX_AND_MATCH,                                 colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.LINK_PLU_CODE,                                 colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.QUANTITY1,                                     colWidth, DataGridViewContentAlignment.MiddleLeft);
                    // The same skip applies to QUANTITY2 at column 44, which keeps MINIMUM_STOCK
                    // at column 45.
                    if (priceLevel > 1)
                    {
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.QUANTITY2,                                 colWidth, DataGridViewContentAlignment.MiddleLeft);
                    }
                    else
                    {
                        colIndex++;
                    }
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.MINIMUM_STOCK,                                 colWidth, DataGridViewContentAlignment.MiddleLeft);
                    break;

                // Clerk labels: DESCRIPTION at 3, PASSWORD at 4, then six setting headers at 5 to
                // 10 ending with TRAIN_CLERK.
                case ExcelV.DataType.CLERK:
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.DESCRIPTION,                                   colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.PASSWORD,                                      colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.ALLOW_X_REPORTS,                               colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.ALLOW_Z_MODE,                                  colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.ALLOW_P_MODE,                                  colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.ALLOW_S_MODE,                                  colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.ALLOW_VOID_MODE,                               colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.TRAIN_CLERK,                                   colWidth, DataGridViewContentAlignment.MiddleLeft);
                    // Each header is DescList.PLU_CODE followed by " #" and the number, so i from
                    // 1 to 30 fills columns 11 to 40.
                    for (int i = 1; i <= 30; i++)
                    {
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.PLU_CODE + " #" + i,                       colWidth, DataGridViewContentAlignment.MiddleLeft);
                    }
                    break;

                // Group labels run from DESCRIPTION at column 3 to KP_PORT2 at column 8.
                case ExcelV.DataType.GROUP:
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.DESCRIPTION,                                   colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.ADD_TO_GROUP_TTL,                              colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.SEND_TO_KP,                                    colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.KP_PORT_NUM_RCPT,                              colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.KP_PORT1,                                      colWidth, DataGridViewContentAlignment.MiddleLeft);
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.KP_PORT2,                                      colWidth, DataGridViewContentAlignment.MiddleLeft);
                    // Unlike the PLU price skip, the index is not advanced when the register is
                    // not "3 PORT", so PRINT_RED_ON_KP moves from column 10 to column 9.
                    if (SelectedEcr.SerialPortCount == "3 PORT")
                    {
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.KP_PORT3,                                  colWidth, DataGridViewContentAlignment.MiddleLeft);
                    }
                    AppLib_UI.CreateDgvColumn(View.dgvTable, colIndex++, DescList.PRINT_RED_ON_KP,                               colWidth, DataGridViewContentAlignment.MiddleLeft);
                    break;
            }
        }

        //Data GridView에 보여주는 Select Data를 DataBase에 저장하는 함수
        public void SaveData(ExcelV.DataType _type)
        {
            // Only exceptions raised while starting a worker reach this catch. Exceptions thrown
            // inside a worker's DoWork are caught by BackgroundWorker and passed to its
            // RunWorkerCompleted handler as e.Error.
            try
            {
                switch (_type)
                {
                    case ExcelV.DataType.PLU: SavePluTable(); break;
                    
                    case ExcelV.DataType.CLERK: SaveClerkTable(); break;
                    
                    case ExcelV.DataType.GROUP: SaveGroupTable(); break;
                }
            }
            catch (Exception e)
            {
                MainForm.MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n" + e.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Starts the PLU save on a new BackgroundWorker. The handlers are attached first, then the
        /// wait dialog is shown and the main form is disabled before RunWorkerAsync, so the user
        /// cannot edit the grid while the worker reads it.
        /// </summary>
        public void SavePluTable()
        {
            BackgroundWorker savePluWorker = new BackgroundWorker();

            savePluWorker.DoWork += new DoWorkEventHandler(savePluWorker_DoWork);

            savePluWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(savePluWorker_RunWorkerCompleted);

            MainForm.MainFormV.ShowPlzWait();

            // The completion handler enables the form again whether the save succeeds or fails.
            View.mainFormV.Enabled = false;

            savePluWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Rebuilds every PLU from the grid rows, then replaces the register's stored PLUs with
        /// them. Every row is converted before anything is deleted, so a cell that fails to convert
        /// throws before DeleteData and the stored table is left as it was.
        /// </summary>
        private void savePluWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            EcrData<Plu> ecrData = new EcrData<Plu>();

            MemoryAllocation memoryAlloc = MemoryAllocationM.GetData(SelectedEcr.StoreId, SelectedEcr.RegId);

            uint priceLevel = memoryAlloc.PriceLevel == 0 ? 1 : memoryAlloc.PriceLevel;

            // Uses the same comma split as LoadPluTable; here the second field decides whether the
            // AUTO_TARE and MIX_AND_MATCH cells are read.
            string[] splitPrinter = SelectedEcr.Printer.Split(',');

            string secondPrintType = splitPrinter[1];

            for (int i = 0; i < View.dgvTable.RowCount; i++)
            {
                // Cells are read left to right from column 0 with a running index, so each
                // optional read shifts every later cell by one. A row holds 32 cells at one price
                // level with a second printer field other than "2ST", and 36 cells when both
                // options apply.
                int colIndex = 0;
                Plu unit = new Plu();

                // Convert throws on text that is not a number or does not fit the target type,
                // such as a negative code or a price above UInt32.MaxValue; the worker then ends
                // with that error.
                unit.PluCode = Convert.ToUInt64(View.dgvTable[colIndex++, i].Value);
                unit.Description = View.dgvTable[colIndex++, i].Value.ToString();
                unit.Price1 = Convert.ToUInt32(View.dgvTable[colIndex++, i].Value);

                if (priceLevel > 1)
                {
                    unit.Price2 = Convert.ToUInt32(View.dgvTable[colIndex++, i].Value);
                }

                // A flag counts as set only when the cell text is exactly "Y"; "y" or "1" both
                // store 0.
                unit.SetStatus(Plu.Status.PRESET, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.PRESET_OVERRIDE, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.TAXABLE_RATE1, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.TAXABLE_RATE2, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.TAXABLE_RATE3, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.TAXABLE_RATE4, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                // Only one group cell is read per row; its text is parsed as an Int32 and stored
                // in group slot 1.
                unit.SetGroup(1, Convert.ToInt32(View.dgvTable[colIndex++, i].Value.ToString()));
                unit.SetStatus(Plu.Status.NEGATIVE_ITEM, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.HASH, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.SINGLE_ITEM, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.NON_ADD_COMP, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.GALLONAGE_ITEM, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.INVENTORY_ITEM, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.DISABLE, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.SCALABLE, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.AUTO_SCALE, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.CONDIMENT, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.COMPULSORY_CONDI_ENTRY, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.PRINT_ON_RECEIPT, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.DISPLAY_PLU, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.PRINT_ON_CHECK, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.PRINT_PRICE_ON_RECEIPT, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.PRINT_PRICE_ON_CHECK, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.DISABLE_PROMO, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.PRINT_ON_JOURNAL, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Plu.Status.PRINT_PRICE_ON_JOURNAL, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);

                // Both cells are read only for "2ST". With any other second field, the link code
                // comes from the cell right after PRINT_PRICE_ON_JOURNAL.
                if (secondPrintType == "2ST")
                {
                    unit.SetStatus(Plu.Status.AUTO_TARE, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                }

                if (secondPrintType == "2ST")
                {
                    unit.SetStatus(Plu.Status.MIX_AND_MATCH, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                }

                // The link code, first quantity and minimum stock are numeric conversions with the
                // same overflow and format rules as the code and prices.
                unit.PluLinkCode = Convert.ToUInt64(View.dgvTable[colIndex++, i].Value);
                unit.Quantity1 = Convert.ToUInt16(View.dgvTable[colIndex++, i].Value);

                // The second quantity is read under the same price-level rule as Price2, so at one
                // price level Quantity2 keeps whatever value a new Plu has.
                if (priceLevel > 1)
                {
                    unit.Quantity2 = Convert.ToUInt16(View.dgvTable[colIndex++, i].Value);
                }

                unit.MinimunStock = Convert.ToUInt32(View.dgvTable[colIndex++, i].Value);

                // Units are added in grid row order, and InsertData receives them in that order.
                ecrData.AddUnit(unit);
            }

            // Deleting and then inserting replaces the whole PLU set for this store and register.
            // If InsertData throws after DeleteData has run, the exception reaches the completion
            // handler through e.Error.
            PluM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);

            PluM.InsertData(ecrData, SelectedEcr.StoreId, SelectedEcr.RegId);
        }

        /// <summary>
        /// Raised after DoWork ends, whether it succeeded or failed; it closes the wait dialog with
        /// either the error text or the success text.
        /// </summary>
        private void savePluWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if(e.Error != null)
            {
                // The exception message is shown in place of the success text when the wait dialog
                // closes, with an error icon.
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainForm.MainFormV.ClosePlzWait(DescList.SUCCESS, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Starts the clerk save in the same order as SavePluTable: attach the handlers, show the
        /// wait dialog, disable the form, then run.
        /// </summary>
        public void SaveClerkTable()
        {
            BackgroundWorker saveClerkWorker = new BackgroundWorker();

            saveClerkWorker.DoWork += new DoWorkEventHandler(saveClerkWorker_DoWork);

            saveClerkWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveClerkWorker_RunWorkerCompleted);

            MainForm.MainFormV.ShowPlzWait();

            View.mainFormV.Enabled = false;

            saveClerkWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Rebuilds the clerks from column 0 with no optional cells: description, code, six status
        /// flags and thirty PLU codes, 38 cells per row. It then replaces the stored clerks for
        /// this register.
        /// </summary>
        private void saveClerkWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            EcrData<Clerk> ecrData = new EcrData<Clerk>();

            for (int i = 0; i < View.dgvTable.RowCount; i++)
            {
                int colIndex = 0;
                Clerk unit = new Clerk();

                unit.Description = View.dgvTable[colIndex++, i].Value.ToString();
                unit.Code = Convert.ToUInt64(View.dgvTable[colIndex++, i].Value);
                // The status flags use the same exact "Y" test as the PLU flags; any other text
                // stores 0.
                unit.SetStatus(Clerk.Status.ALLOW_X_MODE, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Clerk.Status.PROHIBIT_Z_MODE, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Clerk.Status.PROHIBIT_P_MODE, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Clerk.Status.PROHIBIT_S_MODE, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Clerk.Status.PROHIBIT_VOID, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Clerk.Status.NO_USE, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);

                // PLU code slots are numbered 0 to 29 when stored, while their headers show #1 to
                // #30.
                for(int j = 0; j < 30; j++)
                {
                    unit.SetPluCode(j, Convert.ToUInt64(View.dgvTable[colIndex++, i].Value));
                }

                ecrData.AddUnit(unit);
            }

            // The stored clerks are replaced only after every row has converted, using the same
            // delete-then-insert order as the PLU save.
            ClerkM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);

            ClerkM.InsertData(ecrData, SelectedEcr.StoreId, SelectedEcr.RegId);
        }

        /// <summary>
        /// Enables the form again and closes the wait dialog with the error message or the success
        /// text.
        /// </summary>
        private void saveClerkWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainForm.MainFormV.ClosePlzWait(DescList.SUCCESS, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Starts the group save in the same order as the other two saves.
        /// </summary>
        public void SaveGroupTable()
        {
            BackgroundWorker saveGroupWorker = new BackgroundWorker();

            saveGroupWorker.DoWork += new DoWorkEventHandler(saveGroupWorker_DoWork);

            saveGroupWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveGroupWorker_RunWorkerCompleted);

            MainForm.MainFormV.ShowPlzWait();

            View.mainFormV.Enabled = false;

            saveGroupWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Group rows hold seven cells, or eight when SerialPortCount is "3 PORT"; the extra
        /// KP_PORT_3 cell sits just before PRINT_RED_ON_KP.
        /// </summary>
        private void saveGroupWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            EcrData<Group> ecrData = new EcrData<Group>();

            for (int i = 0; i < View.dgvTable.RowCount; i++)
            {
                int colIndex = 0;
                Group unit = new Group();

                unit.Description = View.dgvTable[colIndex++, i].Value.ToString();
                unit.SetStatus(Group.Status.ADD_TO_GROUP_TTL, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Group.Status.SEND_TO_KP, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Group.Status.KP_PORT_NUM_RCPT, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Group.Status.KP_PORT_1, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                unit.SetStatus(Group.Status.KP_PORT_2, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);

                // This test must match the one in RedefineColName; otherwise PRINT_RED_ON_KP is
                // read from the wrong cell.
                if (SelectedEcr.SerialPortCount == "3 PORT")
                {
                    unit.SetStatus(Group.Status.KP_PORT_3, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);
                }

                unit.SetStatus(Group.Status.PRINT_RED_ON_KP, View.dgvTable[colIndex++, i].Value.ToString() == "Y" ? 1 : 0);

                ecrData.AddUnit(unit);
            }

            // Replaces the register's groups with the rows built above, after all of them have
            // converted.
            GroupM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);

            GroupM.InsertData(ecrData, SelectedEcr.StoreId, SelectedEcr.RegId);
        }

        /// <summary>
        /// Enables the form again and reports the group save result in the wait dialog.
        /// </summary>
        private void saveGroupWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainForm.MainFormV.ClosePlzWait(DescList.SUCCESS, MessageBoxIcon.Information);
            }
        }

        //Data GridView에 보여주는 Select Data를 csv파일로 만드는 함수
        public void ExportCsv(ExcelV.DataType _type)
        {
            // The export folder is the user's Documents folder, a fixed subfolder, the store
            // description, the register description and "CSV", joined with backslashes.
            // ImportExcel builds the same path, so it reads back what this method writes.
            string exportFileFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + "eSpresso" + @"\";

            // The store and register names come from the main form's selectedEcr, not from the
            // SelectedEcr field passed to the constructor.
            string exportStoreFolderPath = View.mainFormV.selectedEcr.StoreDesc;

            string exportRegFolderPath = View.mainFormV.selectedEcr.RegDesc;

            string exportTypeFolderPath = exportFileFolderPath + exportStoreFolderPath + @"\" + exportRegFolderPath + @"\" + "CSV" + @"\";

            // A failure to create the folder is shown as an error but does not stop the method;
            // the export below is still attempted.
            try
            {
                DirectoryInfo DI = new DirectoryInfo(exportTypeFolderPath);

                if (DI.Exists == false)
                {
                    DI.Create();
                }
            }
            catch (Exception e)
            {
                MainForm.MainFormV.ShowErrorMsg(e.Message);
            }

            // Each data type has one fixed file name in the folder, so ExportCsv and ImportExcel
            // always use the same file for a given type.
            string exportFileFullPath = string.Empty; 

            switch (_type)
            {
                case ExcelV.DataType.PLU:
                    exportFileFullPath = exportTypeFolderPath + "PLU.csv";
                    break;

                case ExcelV.DataType.CLERK:
                    exportFileFullPath = exportTypeFolderPath + "CLERK.csv";
                    break;

                case ExcelV.DataType.GROUP:
                    exportFileFullPath = exportTypeFolderPath + "GROUP.csv";
                    break;
            }

            // 3 is the same offset as the three hidden key columns at the start of a loaded grid;
            // an imported grid has no key columns and starts at 0. The file therefore starts with
            // the first visible data column.
            int startColumn = View.dgvTable.ColumnCount > 0 && View.dgvTable.Columns[0].Visible ? 0 : 3;
            // Exceptions from the export itself are not caught here and go to the caller.
            AppLib_UI.ExportDgvToCsv(View.dgvTable, startColumn, exportFileFullPath, "");
        }

        /// <summary>
        /// Loads the CSV for the given type into the grid in place of the database copy. The file
        /// must have as many columns as the grid currently shows, so the matching table has to be
        /// loaded first. On success the Save button is enabled, so SaveData can write the imported
        /// rows.
        /// </summary>
        public void ImportExcel(ExcelV.DataType _type)
        {
            try
            {
                string exportFileFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + "eSpresso" + @"\";

                string exportStoreFolderPath = View.mainFormV.selectedEcr.StoreDesc;

                string exportRegFolderPath = View.mainFormV.selectedEcr.RegDesc;

                string exportTypeFolderPath = exportFileFolderPath + exportStoreFolderPath + @"\" + exportRegFolderPath + @"\" + "CSV" + @"\";

                string exportFileFullPath = string.Empty;

                switch (_type)
                {
                    case ExcelV.DataType.PLU:
                        exportFileFullPath = exportTypeFolderPath + "PLU.csv";
                        break;

                    case ExcelV.DataType.CLERK:
                        exportFileFullPath = exportTypeFolderPath + "CLERK.csv";
                        break;

                    case ExcelV.DataType.GROUP:
                        exportFileFullPath = exportTypeFolderPath + "GROUP.csv";
                        break;
                }

                // A null result ends the import with no message and leaves the grid unchanged.
                DataTable dataTable = AppLibrary.AppLib_UI.ConvertCSVtoDataTable(exportFileFullPath);

                if (dataTable == null)
                {
                    return;
                }

                // Only visible columns are counted. For example, a 41-column clerk grid with its
                // three key columns hidden accepts only files with 38 columns.
                int columnCount = 0;

                for (int i = 0; i < View.dgvTable.ColumnCount; i++ )
                { 
                    if(View.dgvTable.Columns[i].Visible)
                    {
                        columnCount++;
                    }
                }

                // A mismatch shows MSG_INVALID_FILE and keeps the current grid and button states.
                if (columnCount != dataTable.Columns.Count)
                {
                    MainForm.MainFormV.ShowMsgBox(DescList.MSG_INVALID_FILE);

                    return;
                }

                // Binding the file's table drops the previous columns, including the hidden key
                // columns, so the data now starts at column 0, where the save workers begin
                // reading.
                View.dgvTable.DataSource = dataTable;

                for (int i = 0; i < View.dgvTable.ColumnCount; i++)
                {
                    // Sorting stays off so that the row order from the file is the order that gets
                    // saved.
                    View.dgvTable.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                    View.dgvTable.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }

                // Only the control named btnSave in the left panel is enabled; the other controls
                // there are not changed.
                foreach (Button BTN in View.splitContainer1.Panel1.Controls)
                {
                    if (BTN.Name == "btnSave")
                    {
                        BTN.Enabled = true;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while reading, checking or binding the file is shown with its stack
                // trace, and the grid keeps whatever state it reached.
                MainForm.MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n" + e.StackTrace + "\r\n");
            }
        }
    }
}
