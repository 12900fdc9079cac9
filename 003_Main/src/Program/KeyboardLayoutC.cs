/*
 * Drives a register's keyboard layout screen: it builds a DataGridView that mirrors the selected
 * model's key grid, fills it with key descriptions and styles read through KeyboardLayoutM, and
 * writes edited styles back. LoadForm is the entry point; when no layout is stored for the store
 * and register, it builds defaults on a BackgroundWorker and then runs again. Keys live in flat
 * lists indexed by column times row count plus row, so every method that maps cells to entries
 * must use the same per-model column and row counts. Saving and transfers run on BackgroundWorkers
 * that disable the main form and show a wait dialog until their completion handlers run, and
 * transfer outcomes are gathered as text in commResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Main.AppLibrary;
using Main.Communication;
using Common.EcrData;
using Common.EcrData.Program;
using Common.Define;

namespace Main.Program
{
    class KeyboardLayoutC
    {
        /// <summary>
        /// Register being edited; its Model and Keyboard strings select the grid size, and StoreId
        /// and RegId key every database read and write here.
        /// </summary>
        Main.MainForm.EcrInfo SelectedEcr;
        /// <summary>
        /// Screen whose grid, shift selector, transfer direction and main form this class drives.
        /// </summary>
        KeyboardLayoutV View;
        public string[] KbdStyle;
        /// <summary>
        /// Set to false after LoadForm and when Save starts; when true, CheckValueChanged and a
        /// download in UpDown offer to save first.
        /// </summary>
        public bool valueChanged;
        /// <summary>
        /// Grid created in the constructor and kept separate from the grid shown on View.
        /// </summary>
        public System.Windows.Forms.DataGridView TempDgv;
        /// <summary>
        /// Program key codes for the unshifted and shifted layers; SaveFontStyle writes it back
        /// with the Temp lists.
        /// </summary>
        public ProgramKeyBoard TempBuf;
        /// Key Description
        public List<string> TempDesc;
        /// Font Type
        public List<string> TempFont;
        /// Font Color
        public List<string> TempFontColor;
        /// Key Back Color
        public List<string> TempBackColor;
        /// Text Align
        public List<string> TempTextAlign; 
        /// <summary>
        /// Built up by GetCommResult, one line per report, and reset to empty at the start of each
        /// transfer.
        /// </summary>
        public string commResult { get; set; }

        /// <summary>
        /// Communication Result return parameter
        /// </summary>
        public event GetCommResult CommResult;
        /// <summary>
        /// Guards the appends to commResult, which are made from worker threads.
        /// </summary>
        private object lockThis = new object();   

        /// <summary>
        /// The handler is subscribed here so that CommResult always has at least one subscriber
        /// when UpDownData invokes it.
        /// </summary>
        public KeyboardLayoutC(KeyboardLayoutV _view, Main.MainForm.EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;
            CommResult += new GetCommResult(GetCommResult);
            TempDgv = new System.Windows.Forms.DataGridView();

        }

        /// <summary>
        /// Check for data
        /// </summary>
        /// <param name="_storeid"></param>
        /// <param name="_regid"></param>
        public static bool IsThereData(int _storeid, int _regid )
        {
            System.Data.DataTable dt;

            dt = KeyboardLayoutM.SelectTable(_storeid, _regid, 0);
            
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// LoadForm
        /// </summary>
        public void LoadForm()
        {
            // These three models get no shift layer in the editor; CheckAllowKeyAssign builds its
            // shifted-key list only for the models that fall into the else branch among those it
            // handles.
            if (SelectedEcr.Model == "NR-500" || SelectedEcr.Model == "ER-230EJ" || SelectedEcr.Model == "ER-260EJ")
            {
                View.rdoShift.Enabled = false;
            }
            else
            {
                View.rdoShift.Enabled = true;
            }

            // Existing layout: the panel stays hidden while the Temp lists are loaded and the grid
            // is built and styled, so the grid is not seen half-filled.
            if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId)) //local db
            {
                Main.MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
                
                TempBuf = KeyboardLayoutM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
                TempDesc = KeyboardLayoutM.GetDesc(SelectedEcr.StoreId, SelectedEcr.RegId, 0);
                TempFont = KeyboardLayoutM.GetFont(SelectedEcr.StoreId, SelectedEcr.RegId);
                TempFontColor = KeyboardLayoutM.GetFontColor(SelectedEcr.StoreId, SelectedEcr.RegId);
                TempBackColor = KeyboardLayoutM.GetBackColor(SelectedEcr.StoreId, SelectedEcr.RegId);
                TempTextAlign = KeyboardLayoutM.GetTextAlign(SelectedEcr.StoreId, SelectedEcr.RegId);
                
                // The grid must be sized and given span-capable cells before UpdateControls writes
                // values and styles into its cells.
                UpdateKbdLayout();
                UpdateControls();
                
                Main.MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
            }
            else
            {
                // No stored layout: the panel stays hidden until createWorker_RunWorkerCompleted
                // shows it and calls LoadForm again to read back what SetDefaultData stored.
                Main.MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
                CreateDefaultData();
            }
            // Loading fills the grid from the database, so any change events raised on the way are
            // not counted as user edits.
            valueChanged = false;
        }

        /// <summary>
        /// Rebuilds the shown grid's shape for the selected model; any previous cell content is
        /// replaced.
        /// </summary>
        public void UpdateKbdLayout()
        {
            CreateKeyboard(SelectedEcr, View.dgvKbdLayout);
        }

        /// <summary>
        /// Refills the shown grid for whichever layer View.ShiftType selects, keeping stored
        /// descriptions where they are not empty.
        /// </summary>
        public void UpdateControls()
        {
            UpdateKeyboard(SelectedEcr, View.dgvKbdLayout, View.ShiftType, false);
        }

        /// <summary>
        /// Create cell style of key board
        /// </summary>
        /// <param name="_ecr"></param>
        /// <param name="_dgv"></param>
        public static void CreateKeyboard(Main.MainForm.EcrInfo _ecr, System.Windows.Forms.DataGridView _dgv)
        {
            switch (_ecr.Model)
            {
                case "ER-230EJ":
                    _dgv.ColumnCount = 10;
                    _dgv.RowCount = 5;
                    for (int i = 0; i < _dgv.ColumnCount; i++)
                    {
                        _dgv.Columns[i].Width = 70;
                        System.Windows.Forms.DataGridViewColumn column = _dgv.Columns[i];
                        column.DefaultCellStyle.BackColor = System.Drawing.Color.DimGray;
                        column.DividerWidth = 10;
                        for (int j = 0; j < _dgv.RowCount; j++)
                        {
                            // Row heights are set again on each column pass; the values do not
                            // change, so this has no effect beyond the first pass.
                            _dgv.Rows[j].Height = 60;
                            System.Windows.Forms.DataGridViewRow drow = _dgv.Rows[j];
                            drow.DividerHeight = 10;

                            _dgv[i, j] = new SpannedDataGridView.DataGridViewTextBoxCellEx();
                        }
                    }
                    SpannedDataGridView.DataGridViewTextBoxCellEx cellEx;
                    // The two bottom-right pairs of cells become double-width keys; the cell at
                    // [9, 3] and the one at [9, 4] still exist under the span.
                    cellEx = (SpannedDataGridView.DataGridViewTextBoxCellEx)_dgv[8, 3];
                    cellEx.ColumnSpan = 2;
                    SpannedDataGridView.DataGridViewTextBoxCellEx cellEx2;
                    cellEx2 = (SpannedDataGridView.DataGridViewTextBoxCellEx)_dgv[8, 4];
                    cellEx2.ColumnSpan = 2;

                    break;
                case "ER-260EJ":
                    _dgv.ColumnCount = 7;
                    _dgv.RowCount = 7;
                    for (int i = 0; i < _dgv.ColumnCount; i++)
                    {
                        _dgv.Columns[i].Width = 70;
                        System.Windows.Forms.DataGridViewColumn column = _dgv.Columns[i];
                        column.DefaultCellStyle.BackColor = System.Drawing.Color.DimGray;
                        column.DividerWidth = 10;
                        for (int j = 0; j < _dgv.RowCount; j++)
                        {
                            _dgv.Rows[j].Height = 60;
                            System.Windows.Forms.DataGridViewRow drow = _dgv.Rows[j];
                            drow.DividerHeight = 10;

                            _dgv[i, j] = new SpannedDataGridView.DataGridViewTextBoxCellEx();
                        }
                    }
                    SpannedDataGridView.DataGridViewTextBoxCellEx rowSpanCellEx;
                    // Column 6, row 5 spans down into row 6, making one tall key in the last
                    // column.
                    rowSpanCellEx = (SpannedDataGridView.DataGridViewTextBoxCellEx)_dgv[6, 5];
                    rowSpanCellEx.RowSpan = 2;
                    break;

                case "NR-300":
                case "NR-400":
                    _dgv.ColumnCount = 7;
                    _dgv.RowCount = 5;
                    for (int i = 0; i < _dgv.ColumnCount; i++)
                    {
                        _dgv.Columns[i].Width = 65;
                        System.Windows.Forms.DataGridViewColumn column = _dgv.Columns[i];
                        column.DefaultCellStyle.BackColor = System.Drawing.Color.DimGray;
                        column.DividerWidth = 10;
                        for (int j = 0; j < _dgv.RowCount; j++)
                        {
                            _dgv.Rows[j].Height = 65;
                            System.Windows.Forms.DataGridViewRow drow = _dgv.Rows[j];
                            drow.DividerHeight = 10;

                            _dgv[i, j] = new SpannedDataGridView.DataGridViewTextBoxCellEx();
                        }
                    }
                    SpannedDataGridView.DataGridViewTextBoxCellEx cellEx3;
                    cellEx3 = (SpannedDataGridView.DataGridViewTextBoxCellEx)_dgv[5, 3];
                    cellEx3.ColumnSpan = 2;
                    SpannedDataGridView.DataGridViewTextBoxCellEx cellEx4;
                    cellEx4 = (SpannedDataGridView.DataGridViewTextBoxCellEx)_dgv[5, 4];
                    cellEx4.ColumnSpan = 2;
                    break;

                case "NR-500":

                    // The 48KEY keyboard gives 12 columns by 4 rows, with the last two columns of
                    // row 3 joined; any other keyboard value gives 15 by 6 with no spans.
                    if (_ecr.Keyboard == "48KEY")
                    {
                        _dgv.ColumnCount = 12;
                        _dgv.RowCount = 4;
                        for (int i = 0; i < _dgv.ColumnCount; i++)
                        {
                            _dgv.Columns[i].Width = 65;
                            System.Windows.Forms.DataGridViewColumn column = _dgv.Columns[i];
                            column.DefaultCellStyle.BackColor = System.Drawing.Color.DimGray;
                            column.DividerWidth = 10;
                            for (int j = 0; j < _dgv.RowCount; j++)
                            {
                                _dgv.Rows[j].Height = 65;
                                System.Windows.Forms.DataGridViewRow drow = _dgv.Rows[j];
                                drow.DividerHeight = 10;

                                _dgv[i, j] = new SpannedDataGridView.DataGridViewTextBoxCellEx();
                            }
                        }
                        SpannedDataGridView.DataGridViewTextBoxCellEx cellEx5;
                        cellEx5 = (SpannedDataGridView.DataGridViewTextBoxCellEx)_dgv[10, 3];
                        cellEx5.ColumnSpan = 2;
                    }
                    else
                    {
                        _dgv.ColumnCount = 15;
                        _dgv.RowCount = 6;
                        for (int i = 0; i < _dgv.ColumnCount; i++)
                        {
                            _dgv.Columns[i].Width = 70;
                            System.Windows.Forms.DataGridViewColumn column = _dgv.Columns[i];
                            column.DefaultCellStyle.BackColor = System.Drawing.Color.DimGray;
                            column.DividerWidth = 10;
                            for (int j = 0; j < _dgv.RowCount; j++)
                            {
                                _dgv.Rows[j].Height = 70;
                                System.Windows.Forms.DataGridViewRow drow = _dgv.Rows[j];
                                drow.DividerHeight = 10;

                                _dgv[i, j] = new SpannedDataGridView.DataGridViewTextBoxCellEx();
                            }
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// CheckValueChanged
        /// </summary>
        public void CheckValueChanged()
        {
            // Only asks when there are unsaved edits; choosing No leaves valueChanged set.
            if (valueChanged == true)
            {
                if (Main.MainForm.MainFormV.ShowQuestionMsg(Resources.Language.DescList.MSG_Q_SAVED) == System.Windows.Forms.DialogResult.Yes)
                {
                    Save();
                }
            }
        }

        /// <summary>
        /// Apply key descriptions and styles to the keyboard grid
        /// </summary>
        /// <param name="_ecr"></param>
        /// <param name="_dgv"></param>
        /// <param name="_shiftType"></param>
        /// <param name="resetDesc"></param>
        public static void UpdateKeyboard(Main.MainForm.EcrInfo _ecr, System.Windows.Forms.DataGridView _dgv, int _shiftType, bool resetDesc)
        {
            try
            {
                List<string> desc = KeyboardLayoutM.GetDesc(_ecr.StoreId, _ecr.RegId, _shiftType);
                List<string> font = KeyboardLayoutM.GetFont(_ecr.StoreId, _ecr.RegId);
                List<string> fontColor = KeyboardLayoutM.GetFontColor(_ecr.StoreId, _ecr.RegId);
                List<string> keyColor = KeyboardLayoutM.GetBackColor(_ecr.StoreId, _ecr.RegId);
                List<string> textAlign = KeyboardLayoutM.GetTextAlign(_ecr.StoreId, _ecr.RegId);
                // keyNum is the column count and x the row count, the same numbers CreateKeyboard
                // uses; for an unknown model both stay 0, so no cell is touched and only the grid
                // options at the end are applied.
                int keyNum = 0;
                int x = 0;
                switch (_ecr.Model)
                {
                    case "ER-230EJ":
                        keyNum = 10;
                        x = 5;
                        break;
                    case "ER-260EJ":
                        keyNum = 7;
                        x = 7;
                        break;
                    case "NR-300":
                    case "NR-400":
                        keyNum = 7;
                        x = 5;
                        break;
                    case "NR-500":
                        if (_ecr.Keyboard == "48KEY")
                        {
                            keyNum = 12;
                            x = 4;
                        }
                        else
                        {
                            keyNum = 15; 
                            x = 6;
                        }
                        break;
                }

                int keyPos = 0;
                ushort KeyCode = 0;
                // Key codes come from the database each call, not from TempBuf, so unsaved key
                // assignments held only in TempBuf are not reflected here.
                ProgramKeyBoard BufA = KeyboardLayoutM.GetAllData(_ecr.StoreId, _ecr.RegId);

                for (int i = 0; i < keyNum; i++)
                {
                    for (int j = 0; j < x; j++)
                    {
                        // The converter parses strings such as "Calibri, 9pt, style=Bold" into a
                        // Font and is the same converter SaveTempFontStyle uses to write them.
                        System.ComponentModel.TypeConverter cv = System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Drawing.Font));

                        keyPos = i * x + j;
                        KeyCode = _shiftType == 0 ? BufA.ProgramKey[keyPos] : BufA.ShiftPgmKey[keyPos];

                        // With resetDesc, stored text is ignored and every key shows the function
                        // key description for its code; otherwise only empty stored descriptions
                        // fall back to it.
                        if (resetDesc)
                        {
                            _dgv[i, j].Value = FunctionKeyM.GetFunctionKeyDesc(_ecr.StoreId, _ecr.RegId, KeyCode);
                        }
                        else
                        {
                            _dgv[i, j].Value = desc[keyPos] == "" ? FunctionKeyM.GetFunctionKeyDesc(_ecr.StoreId, _ecr.RegId, KeyCode) : desc[keyPos];
                        }

                        // Only layer 0 uses stored styles; the shifted layer is always drawn with
                        // fixed values, since SaveTempFontStyle stores nothing for it.
                        if (_shiftType == 0)
                        {
                            System.Drawing.Font font2 = (System.Drawing.Font)cv.ConvertFromString(font[keyPos] == "" ? "Calibri, 9pt, style=Bold" : font[keyPos]);                            
                            _dgv[i, j].Style.Font = font2;
                            // An empty colour falls back to -16777216, which FromArgb reads as
                            // 0xFF000000, opaque black; the -1 below is 0xFFFFFFFF, opaque white,
                            // the same colours SetDefaultData stores.
                            int colInt1 = Convert.ToInt32(fontColor[keyPos] == "" ? "-16777216" : fontColor[keyPos]);
                            System.Drawing.Color fontColor2 = System.Drawing.Color.FromArgb(colInt1);
                            _dgv[i, j].Style.ForeColor = fontColor2;
                            int colInt2 = Convert.ToInt32(keyColor[keyPos] == "" ? "-1" : keyColor[keyPos]);
                            System.Drawing.Color keyColor2 = System.Drawing.Color.FromArgb(colInt2);
                            _dgv[i, j].Style.BackColor = keyColor2;
                            _dgv[i, j].Style.Alignment = AppLibrary.AppLib_UI.ConvString2DgvCellAlign(textAlign[keyPos] == "" ? "MiddleCenter" : textAlign[keyPos]);
                        }
                        else
                        {
                            System.Drawing.Font font2 = (System.Drawing.Font)cv.ConvertFromString("Calibri, 9pt, style=Bold");                            
                            _dgv[i, j].Style.Font = font2;
                            int colInt1 = Convert.ToInt32("-16777216");
                            System.Drawing.Color fontColor2 = System.Drawing.Color.FromArgb(colInt1);
                            _dgv[i, j].Style.ForeColor = fontColor2;
                            int colInt2 = Convert.ToInt32("-1");
                            System.Drawing.Color keyColor2 = System.Drawing.Color.FromArgb(colInt2);
                            _dgv[i, j].Style.BackColor = keyColor2;
                            _dgv[i, j].Style.Alignment = AppLibrary.AppLib_UI.ConvString2DgvCellAlign("MiddleCenter");
                        }                       

                    }
                }

                // Headers and resizing are switched off so the grid shows only the key cells at
                // the sizes CreateKeyboard set.
                _dgv.ColumnHeadersVisible = false;
                _dgv.RowHeadersVisible = false;
                _dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.None; 
                _dgv.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.None;
                _dgv.AllowUserToResizeColumns = false;
                _dgv.AllowUserToResizeRows = false;
            }
            catch (Exception ex)
            {
                Main.MainForm.MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Gives every existing cell the theme font at 9 point bold, black on white, centred, and
        /// applies the same grid options as UpdateKeyboard; the cells must already exist.
        /// </summary>
        public static void SetDgvDefaultOption(System.Windows.Forms.DataGridView _dgv)
        {
            for (int i = 0; i < _dgv.RowCount; i++)
            {
                for (int j = 0; j < _dgv.ColumnCount; j++)
                {
                    System.Drawing.Font fo = new System.Drawing.Font(Main.MainForm.ThemeInfo.FontName, 9, System.Drawing.FontStyle.Bold);
                    _dgv[j, i].Style.Font = fo;
                    _dgv[j, i].Style.BackColor = System.Drawing.Color.White;
                    _dgv[j, i].Style.ForeColor = System.Drawing.Color.Black;
                    _dgv[j, i].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                }
            }
            _dgv.ColumnHeadersVisible = false;
            _dgv.RowHeadersVisible = false;
            _dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.None;
            _dgv.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.None;
            _dgv.AllowUserToResizeColumns = false;
            _dgv.AllowUserToResizeRows = false;
        }


        /// <summary>
        /// Turns a grid cell into the flat key position used by the lists: column times the model's
        /// row count plus row. For the 48KEY keyboard, row 2 in column 10 gives 10 * 4 + 2 = 42. An
        /// unknown model returns 0.
        /// </summary>
        public static int GetIndexKeyPosition(Main.MainForm.EcrInfo _ecr, int _row, int _col)
        {
            int indexPos = 0;
            switch (_ecr.Model) 
            {                  
                case "ER-230EJ":
                    indexPos = _col * 5 + _row;
                    break;
                case "ER-260EJ":
                    indexPos = _col * 7 + _row;
                    break;

                case "NR-300":
                case "NR-400":
                    indexPos = _col * 5 + _row;
                    break;
                case "NR-500":
                    if (_ecr.Keyboard == "48KEY")
                    {
                        indexPos = _col * 4 + _row;
                    }
                    else
                    {
                        indexPos = _col * 6 + _row;
                    }
                    break;
            }
            return indexPos;                        
        }

        /// <summary>
        /// Check removed key
        /// </summary>
        /// <param name="_row"></param>
        /// <param name="_col"></param>
        /// <returns>
        /// true : modifiable
        /// false :not modifiable
        /// </returns>
        public bool CheckAllowKeyAssign(int _row, int _col)
        {
            bool checkAllow = true;
            List<int[]> keyPos = null;
            List<int[]> shiftKeyPos = null;

            switch (SelectedEcr.Model)
            {
                
                case "ER-230EJ":
                    keyPos = new List<int[]>();
                    keyPos.Add(new int[] {0,0});
                    keyPos.Add(new int[] {1,2});
                    keyPos.Add(new int[] {2,2});
                    keyPos.Add(new int[] {3,2});
                    keyPos.Add(new int[] {4,2});
                    keyPos.Add(new int[] {1,3});
                    keyPos.Add(new int[] {2,3});
                    keyPos.Add(new int[] {3,3});
                    keyPos.Add(new int[] {4,3});
                    keyPos.Add(new int[] {1,4});
                    keyPos.Add(new int[] {2,4});
                    keyPos.Add(new int[] {3,4});
                    keyPos.Add(new int[] {4,4});
                    keyPos.Add(new int[] {0,9});
                    keyPos.Add(new int[] {3,8});
                    keyPos.Add(new int[] {3,9});
                    keyPos.Add(new int[] {4,8});
                    keyPos.Add(new int[] {4,9});
                    break;
                case "ER-260EJ":
                    keyPos = new List<int[]>();
                    keyPos.Add(new int[] {0,0});
                    keyPos.Add(new int[] {3,3});
                    keyPos.Add(new int[] {4,3});
                    keyPos.Add(new int[] {5,3});
                    keyPos.Add(new int[] {6,3});
                    keyPos.Add(new int[] {3,4});
                    keyPos.Add(new int[] {4,4});
                    keyPos.Add(new int[] {5,4});
                    keyPos.Add(new int[] {6,4});
                    keyPos.Add(new int[] {3,5});
                    keyPos.Add(new int[] {4,5});
                    keyPos.Add(new int[] {5,5});
                    keyPos.Add(new int[] {6,5});
                    keyPos.Add(new int[] {5,6});
                    keyPos.Add(new int[] {6,6});
                    break;

                case "NR-300":
                case "NR-400":
                    keyPos = new List<int[]>();
                    keyPos.Add(new int[] {0,0});
                    keyPos.Add(new int[] {1,0});
                    keyPos.Add(new int[] {2,0});
                    keyPos.Add(new int[] {3,0});
                    keyPos.Add(new int[] {4,0});
                    keyPos.Add(new int[] {1,1});
                    keyPos.Add(new int[] {2,1});
                    keyPos.Add(new int[] {3,1});
                    keyPos.Add(new int[] {4,1});
                    keyPos.Add(new int[] {1,2});
                    keyPos.Add(new int[] {2,2});
                    keyPos.Add(new int[] {3,2});
                    keyPos.Add(new int[] {4,2});

                    shiftKeyPos = new List<int[]>();
                    shiftKeyPos.Add(new int[] {0,0});
                    shiftKeyPos.Add(new int[] {1,0});
                    shiftKeyPos.Add(new int[] {2,0});
                    shiftKeyPos.Add(new int[] {3,0});
                    shiftKeyPos.Add(new int[] {4,0});
                    shiftKeyPos.Add(new int[] {0,1});
                    shiftKeyPos.Add(new int[] {1,1});
                    shiftKeyPos.Add(new int[] {2,1});
                    shiftKeyPos.Add(new int[] {3,1});
                    shiftKeyPos.Add(new int[] {4,1});
                    shiftKeyPos.Add(new int[] {0,2});
                    shiftKeyPos.Add(new int[] {1,2});
                    shiftKeyPos.Add(new int[] {2,2});
                    shiftKeyPos.Add(new int[] {3,2});
                    shiftKeyPos.Add(new int[] {4,2});
                    shiftKeyPos.Add(new int[] {0,3});
                    shiftKeyPos.Add(new int[] {0,4});
                    shiftKeyPos.Add(new int[] {0,5});
                    shiftKeyPos.Add(new int[] {1,5});
                    shiftKeyPos.Add(new int[] {3,5});
                    shiftKeyPos.Add(new int[] {4,5});
                    shiftKeyPos.Add(new int[] {0,6});
                    shiftKeyPos.Add(new int[] {1,6});
                    shiftKeyPos.Add(new int[] {2,6});
                    shiftKeyPos.Add(new int[] {3,6});
                    shiftKeyPos.Add(new int[] {4,6});
                    shiftKeyPos.Add(new int[] {5,6});
                    break;

                case "NR-500":
                    if (SelectedEcr.Keyboard == "48KEY")
                    {
                        // The printer setting changes the list: with "2INCH,2ST" one more key,
                        // {0,1}, is blocked in addition to the others.
                        if (SelectedEcr.Printer == "2INCH,2ST")
                        {
                            keyPos = new List<int[]>();
                            keyPos.Add(new int[] {0,0});
                            keyPos.Add(new int[] {0,1});
                            keyPos.Add(new int[] {0,4});
                            keyPos.Add(new int[] {1,4});
                            keyPos.Add(new int[] {2,4});
                            keyPos.Add(new int[] {3,4});
                            keyPos.Add(new int[] {0,5});
                            keyPos.Add(new int[] {1,5});
                            keyPos.Add(new int[] {2,5});
                            keyPos.Add(new int[] {3,5});
                            keyPos.Add(new int[] {0,6});
                            keyPos.Add(new int[] {1,6});
                            keyPos.Add(new int[] {2,6});
                            keyPos.Add(new int[] {3,6});
                            keyPos.Add(new int[] {3,10});
                            keyPos.Add(new int[] {3,11});
                            break;
                        }
                        else
                        {
                            keyPos = new List<int[]>();
                            keyPos.Add(new int[] {0,0});
                            keyPos.Add(new int[] {0,4});
                            keyPos.Add(new int[] {1,4});
                            keyPos.Add(new int[] {2,4});
                            keyPos.Add(new int[] {3,4});
                            keyPos.Add(new int[] {0,5});
                            keyPos.Add(new int[] {1,5});
                            keyPos.Add(new int[] {2,5});
                            keyPos.Add(new int[] {3,5});
                            keyPos.Add(new int[] {0,6});
                            keyPos.Add(new int[] {1,6});
                            keyPos.Add(new int[] {2,6});
                            keyPos.Add(new int[] {3,6});
                            keyPos.Add(new int[] {3,10});
                            keyPos.Add(new int[] {3,11});
                            break;
                        }
                    }
                    else
                    {
                        if (SelectedEcr.Printer == "2INCH,2ST")
                        {
                            keyPos = new List<int[]>();
                            keyPos.Add(new int[] {0,0});
                            keyPos.Add(new int[] {0,1});
                            keyPos.Add(new int[] {2,1});
                            keyPos.Add(new int[] {3,1});
                            keyPos.Add(new int[] {4,1});
                            keyPos.Add(new int[] {5,1});
                            keyPos.Add(new int[] {2,2});
                            keyPos.Add(new int[] {3,2});
                            keyPos.Add(new int[] {4,2});
                            keyPos.Add(new int[] {5,2});
                            keyPos.Add(new int[] {2,3});
                            keyPos.Add(new int[] {3,3});
                            keyPos.Add(new int[] {4,3});
                            keyPos.Add(new int[] {5,3});
                            keyPos.Add(new int[] {5,14});
                            break;
                        }
                        else
                        {
                            keyPos = new List<int[]>();
                            keyPos.Add(new int[] {0,0});
                            keyPos.Add(new int[] {2,1});
                            keyPos.Add(new int[] {3,1});
                            keyPos.Add(new int[] {4,1});
                            keyPos.Add(new int[] {5,1});
                            keyPos.Add(new int[] {2,2});
                            keyPos.Add(new int[] {3,2});
                            keyPos.Add(new int[] {4,2});
                            keyPos.Add(new int[] {5,2});
                            keyPos.Add(new int[] {2,3});
                            keyPos.Add(new int[] {3,3});
                            keyPos.Add(new int[] {4,3});
                            keyPos.Add(new int[] {5,3});
                            keyPos.Add(new int[] {5,14});
                            break;
                        }
                    }
            }

            // Only one list is searched, chosen by the current layer.
            if (View.ShiftType  == 0)
            {
                for (int i = 0; i < keyPos.Count; i++)
                {
                    int[] n = keyPos[i];

                    if (_row == n[0] && _col == n[1])
                    {
                        checkAllow = false;
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < shiftKeyPos.Count; i++)
                {
                    int[] n = shiftKeyPos[i];

                    if (_row == n[0] && _col == n[1])
                    {
                        checkAllow = false;
                        break;
                    }
                }
            }

            return checkAllow;

        }
       
        /// <summary>
        /// Create default data from "misc.pgm"
        /// </summary>
        public void CreateDefaultData()
        {
            System.ComponentModel.BackgroundWorker bgw = new System.ComponentModel.BackgroundWorker();
            bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(createWorker_DoWork);
            bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);
            Main.MainForm.MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            bgw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread. Function key data is loaded first when it is missing, since
        /// SetDefaultData looks up key descriptions through FunctionKeyM; then the keyboard part of
        /// the model's misc file is loaded with MiscM.ONLY_KBD, and finally defaults are built from
        /// it.
        /// </summary>
        void createWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            string resPath = AppLib_UI.GetResourcePath(SelectedEcr.Model);
            string fileName = string.Empty;

            //if you don't have function key layout, you have to make function key layout.
            if (FunctionKeyC.IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId) != true)
            {
                CommC fcomm = new CommC(resPath + "/function.pgm", 1);
                FunctionKeyM.PgmUpDown(fcomm, SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
            }

            // The keyboard value picks the misc file for this model, because its two keyboards
            // have different key counts.
            if (SelectedEcr.Model == "NR-500")   //nr-500-48key or 90key
            {
                if (SelectedEcr.Keyboard == "48KEY")
                {
                    fileName = "misc_48key.pgm";
                }
                else
                {
                    fileName = "misc_90key.pgm";
                }
            }
            else
            {
                fileName = "misc.pgm";
            }

            // The CommC here is built on a resource file path rather than a port or address, with
            // the same second argument, 1, as for the function key file.
            CommC comm = new CommC(resPath + "/" + fileName, 1);
            MiscM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD, MiscM.ONLY_KBD);

            SetDefaultData();
        }

        /// <summary>
        /// Runs back on the UI thread; on success the panel is shown and LoadForm reads the new
        /// data, and on error only the message is shown and the panel stays hidden.
        /// </summary>
        void createWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                Main.MainForm.MainFormV.ClosePlzWait(e.Error.Message, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {                                                     
                Main.MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                LoadForm();
                Main.MainForm.MainFormV.ClosePlzWait();
            }
        }

        /// <summary>
        /// Build default key layout data and store it in DB
        /// </summary>
        public void SetDefaultData()
        {
            List<string> desc = new List<string>();
            List<string> font = new List<string>();
            List<string> fontColor = new List<string>();
            List<string> keyColor = new List<string>();
            List<string> textAlign = new List<string>();
            // keyNum is the column count and x the row count, as in UpdateKeyboard; an unknown
            // model leaves both 0, so empty lists and an empty TempBuf are stored.
            int keyNum = 0; int x = 0; int keyPos = 0;
            ushort KeyCode = 0;
            ProgramKeyBoard BufA = KeyboardLayoutM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
            TempBuf = new ProgramKeyBoard();

            switch (SelectedEcr.Model)
            {
                case "ER-230EJ":
                    keyNum = 10;
                    x = 5;
                    break;
                case "ER-260EJ":
                    keyNum = 7;
                    x = 7;
                    break;
                case "NR-300":
                case "NR-400":
                    keyNum = 7;
                    x = 5;
                    break;
                case "NR-500":
                    if (SelectedEcr.Keyboard == "48KEY")
                    {
                        keyNum = 12;
                        x = 4;
                    }
                    else
                    {
                        keyNum = 15;
                        x = 6;
                    }
                    break;
            }

            for (int i = 0; i < keyNum; i++)
            {
                for (int j = 0; j < x; j++)
                {
                    System.ComponentModel.TypeConverter cv = System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Drawing.Font));

                    keyPos = i * x + j;
                    TempBuf.SetProgramKey(keyPos, BufA.ProgramKey[keyPos]);
                    KeyCode = BufA.ProgramKey[keyPos];
                    desc.Add(FunctionKeyM.GetFunctionKeyDesc(SelectedEcr.StoreId, SelectedEcr.RegId, KeyCode));

                    // The font is stored as a TypeConverter string so that UpdateKeyboard can turn
                    // it back into a Font with ConvertFromString.
                    System.Drawing.Font font2 = new System.Drawing.Font(Main.MainForm.ThemeInfo.FontName, 9, System.Drawing.FontStyle.Bold);
                    String font2Str = cv.ConvertToString(font2);
                    font.Add(font2Str);

                    Color color1 = Color.Black;
                    // Colours are stored as the signed decimal ARGB value; Black.ToArgb() gives
                    // -16777216 and White gives -1.
                    string colorStr1 = color1.ToArgb().ToString();
                    fontColor.Add(colorStr1);

                    Color color2 = Color.White;
                    string colorStr2 = color2.ToArgb().ToString();
                    keyColor.Add(colorStr2);

                    string textAlign2 = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter.ToString();
                    textAlign.Add(textAlign2);
                }
            }

            // The shifted layer keeps its key codes but gets no description or style lists of its
            // own here.
            for (int i = 0; i < keyNum; i++)
            {
                for (int j = 0; j < x; j++)
                {
                    keyPos = i * x + j;

                    TempBuf.SetShiftPgmKey(keyPos, BufA.ShiftPgmKey[keyPos]);
                    KeyCode = BufA.ShiftPgmKey[keyPos];
                }
            }
            KeyboardLayoutM.UpdateKbdLayout(desc, font, fontColor, keyColor, textAlign, SelectedEcr.StoreId, SelectedEcr.RegId, TempBuf);
        }

        /// <summary>
        /// Clone data grid view
        /// </summary>
        /// <param name="target">target</param>
        /// <param name="dataGridView">Source</param>
        public void  CloneDataGridView(ref System.Windows.Forms.DataGridView target, System.Windows.Forms.DataGridView dataGridView)
        {
            target.ReadOnly = true;
            target.AllowUserToAddRows = false;

            foreach (System.Windows.Forms.DataGridViewColumn col in dataGridView.Columns)
            {
                System.Windows.Forms.DataGridViewColumn dgc = (System.Windows.Forms.DataGridViewColumn)col.Clone();
                if (dgc != null)
                {
                    target.Columns.Add(dgc);
                }
            }

            for (int dataGridViewRow = 0; dataGridViewRow < dataGridView.RowCount; dataGridViewRow++)
            {
                System.Windows.Forms.DataGridViewRow dgRow = (System.Windows.Forms.DataGridViewRow)dataGridView.Rows[dataGridViewRow].Clone();
                if (dgRow != null)
                {
                    target.Rows.Add(dgRow);
                }
            }

            for (int i = 0; i < target.RowCount; i++)
            {
                for (int j = 0; j < target.ColumnCount; j++)
                {
                    if (dataGridView.Rows[i].Cells[j].Value != null)
                    {
                        target.Rows[i].Cells[j].Value = dataGridView.Rows[i].Cells[j].Value;
                    }
                }
            }

        }                              

        /// <summary>
        /// Save the layout to the local DB
        /// </summary>
        public void Save()
        {
            System.ComponentModel.BackgroundWorker bgw = new System.ComponentModel.BackgroundWorker();
            bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(saveWorker_DoWork);
            bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);
            Main.MainForm.MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            bgw.RunWorkerAsync();
            // Cleared as soon as the worker starts, before its result is known.
            valueChanged = false;                 
        }

        void saveWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            SaveFontStyle();
        }

        /// <summary>
        /// Runs on the UI thread; re-enables the main form and replaces the wait dialog with either
        /// the error text or the saved message.
        /// </summary>
        void saveWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            
            if (e.Error != null)
            {
                Main.MainForm.MainFormV.ClosePlzWait(e.Error.Message, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                Main.MainForm.MainFormV.ClosePlzWait(Resources.Language.DescList.MSG_SAVED, System.Windows.Forms.MessageBoxIcon.Information);         
            }          
        }
               
        /// <summary>
        /// Copies the shown grid's descriptions and styles into the Temp lists at index = column *
        /// row count + row, in the same string formats UpdateKeyboard parses. RemoveAt followed by
        /// Insert replaces one entry and keeps each list's length. Nothing is copied while the
        /// shifted layer is shown. The Temp lists must already hold every index, as after LoadForm
        /// found stored data; a shorter or unloaded list throws.
        /// </summary>
        public void SaveTempFontStyle()
        {
            int dgvColumn = 0;
            int dgvRow = 0;          

            switch (SelectedEcr.Model)
            {

                case "ER-230EJ":
                    dgvColumn = 10;
                    dgvRow = 5;
                    break;
                case "ER-260EJ":
                    dgvColumn = 7;
                    dgvRow = 7;
                    break;

                case "NR-300":
                case "NR-400":
                    dgvColumn = 7;
                    dgvRow = 5;
                    break;

                case "NR-500":
                    if (SelectedEcr.Keyboard == "48KEY")
                    {
                        dgvColumn = 12;
                        dgvRow = 4;
                    }
                    else
                    {
                        dgvColumn = 15;
                        dgvRow = 6;
                    }
                    break;
            }

            for (int i = 0; i < dgvColumn; i++)
            {
                for (int j = 0; j < dgvRow; j++)
                {

                    System.ComponentModel.TypeConverter cv = System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Drawing.Font));
                    int index = i * dgvRow + j;

                    if (View.ShiftType == 0)
                    {
                        // An empty cell is stored as a single space rather than an empty string,
                        // so UpdateKeyboard shows the space instead of falling back to the
                        // function key description.
                        if (View.dgvKbdLayout[i, j].Value == null)
                        {
                            TempDesc.RemoveAt(index);
                            TempDesc.Insert(index, " ");
                        }
                        else
                        {
                            TempDesc.RemoveAt(index);
                            TempDesc.Insert(index, View.dgvKbdLayout[i, j].Value.ToString());
                        }

                        string font2Str1 = cv.ConvertToString(View.dgvKbdLayout[i, j].Style.Font);
                        TempFont.RemoveAt(index);
                        TempFont.Insert(index, font2Str1);
                        Color color1 = View.dgvKbdLayout[i, j].Style.ForeColor;
                        string colorStr1 = color1.ToArgb().ToString();
                        TempFontColor.RemoveAt(index);
                        TempFontColor.Insert(index, colorStr1);
                        Color color2 = View.dgvKbdLayout[i, j].Style.BackColor;
                        string colorStr2 = color2.ToArgb().ToString();
                        TempBackColor.RemoveAt(index);
                        TempBackColor.Insert(index, colorStr2);
                        string textAlign1 = View.dgvKbdLayout[i, j].Style.Alignment.ToString();
                        TempTextAlign.RemoveAt(index);
                        TempTextAlign.Insert(index, textAlign1);
                    }
                }
            }
        }

        /// <summary>
        /// Writes all five Temp lists and TempBuf to the database in one call; called on worker
        /// threads by Save and by the save-then-download path.
        /// </summary>
        public void SaveFontStyle()
        {
            KeyboardLayoutM.UpdateKbdLayout(TempDesc, TempFont, TempFontColor, TempBackColor, TempTextAlign, SelectedEcr.StoreId, SelectedEcr.RegId, TempBuf);

        }

        /// <summary>
        /// Handler for the CommResult event, called from the transfer worker thread; each message
        /// is appended with a trailing CRLF, which upDownWorker_RunWorkerCompleted relies on when
        /// it compares the result text.
        /// </summary>
        private void GetCommResult(string s)
        {
            lock (lockThis)
            {
                commResult += s + "\r\n";
            }
        }


        /// UpDown
        public void UpDown()
        {
            if (SelectedEcr.CommType == "ETHERNET")
            {
                if (Main.MainForm.EcrInfo.CheckConnectedEthernetEcr(SelectedEcr.MacAddr) != true)
                {                  
                    Main.MainForm.MainFormV.ShowWarningMsg(Resources.Language.DescList.MSG_YOU_HAVE_TO_CONNECT_ECR_TO_SERVER);
                    return;  
                }
            }

            if (View.CommDirection == ConstDefine.CommDirection.DOWNLOAD && valueChanged == true)
            {
                if (Main.MainForm.MainFormV.ShowQuestionMsg(Resources.Language.DescList.MSG_Q_SAVED) == System.Windows.Forms.DialogResult.Yes)
                {
                    
                    System.ComponentModel.BackgroundWorker saveDownBgw = new System.ComponentModel.BackgroundWorker();
                    saveDownBgw.DoWork += new System.ComponentModel.DoWorkEventHandler(saveDownWorker_DoWork);
                    saveDownBgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
                    Main.MainForm.MainFormV.ShowPlzWait();
                    View.mainFormV.Enabled = false;
                    saveDownBgw.RunWorkerAsync();
                    return;
                }                                  
            }

            System.ComponentModel.BackgroundWorker bgw = new System.ComponentModel.BackgroundWorker();
            bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(upDownWorker_DoWork);
            bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
            Main.MainForm.MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            bgw.RunWorkerAsync();  
        }

        /// <summary>
        /// Saving comes first so that the stored layout includes the edits before the transfer
        /// runs; an exception from SaveFontStyle is not caught here and reaches the completion
        /// handler as e.Error.
        /// </summary>
        void saveDownWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            SaveFontStyle();
            UpDownData();
        }

        /// <summary>
        /// Runs on a worker thread. All outcomes, including exceptions, are reported only through
        /// CommResult, so the completed handler relies on commResult for them.
        /// </summary>
        private void UpDownData()
        {
            CommC comm = null;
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

                //When uploading, the function key layout is uploaded as well if it is missing
                if (View.CommDirection == ConstDefine.CommDirection.UPLOAD)
                {
                    if (FunctionKeyC.IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId) != true)
                    {
                        FunctionKeyM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);
                    }
                }

                MiscM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection, MiscM.ONLY_KBD);
                if (View.CommDirection == ConstDefine.CommDirection.UPLOAD)
                {
                    CommResult(Resources.Language.DescList.MSG_UPLOADED);
                }
                else
                {
                    CommResult(Resources.Language.DescList.MSG_DOWNLOADED);
                }
            }
            catch (Exception ex)
            {
                CommResult(ex.Message);
            }
            finally
            {
                // Only the serial link is disposed, and any exception from that disposal is
                // swallowed so it cannot replace the message already reported.
                try
                {
                    if (SelectedEcr.CommType == "SERIAL")
                    {
                        comm.Dispose();
                    }
                }
                catch { }
            }
        }
       

        void upDownWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            UpDownData();
        }

        /// <summary>
        /// Runs on the UI thread. Success is recognised only when commResult is exactly one success
        /// message followed by CRLF, for example the uploaded message plus "\r\n"; any other text,
        /// such as an exception message, is shown as an error. After success LoadForm rebuilds the
        /// grid from the database, which also clears valueChanged.
        /// </summary>
        void upDownWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                Main.MainForm.MainFormV.ClosePlzWait(e.Error.Message, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else if (commResult == Resources.Language.DescList.MSG_UPLOADED + "\r\n" || commResult == Resources.Language.DescList.MSG_DOWNLOADED + "\r\n")
            {
                Main.MainForm.MainFormV.ClosePlzWait(commResult, System.Windows.Forms.MessageBoxIcon.Information);
                LoadForm();
            }
            else
            {
                Main.MainForm.MainFormV.ClosePlzWait(commResult, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
       
    }
}
