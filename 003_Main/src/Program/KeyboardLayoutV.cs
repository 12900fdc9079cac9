/*
 * Provides the keyboard layout editing screen for the model in mainFormV.selectedEcr: a grid whose
 * cells stand for keys, toolbar buttons, and styling buttons that act on the selected cells. The
 * form owns the widgets and passes data work to a KeyboardLayoutC controller built in the
 * constructor. Loading waits until the form is first shown, and the isLoading flag keeps grid
 * change events from writing to the controller's temporary store until then. Font, colour and
 * alignment buttons restyle each selected cell after moving the second cell of a double-size key
 * onto the cell the printout draws. Key-code assignment writes the description into the cell and
 * the code into the base or shift buffer chosen by ShiftType, which the two radio buttons switch
 * after offering to save pending edits.
 */
using Main.AppLibrary;
using Main.BaseForm;
using Main.MainForm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Common.Command;
using Common.Define;
using Main.Properties;
using Main.Resources.Language;

namespace Main.Program
{
    using Resources = Main.Properties.Resources;

    public partial class KeyboardLayoutV : BaseSplitPanelForm
    {
        /// <summary>
        /// Code picked in KeyCodeForm. btnKeyCode_Click gives the dialog this form and reads this
        /// property once it returns OK, then shows the code's description in the cell and stores
        /// the code in the buffer.
        /// </summary>
        public ushort KeyCode { get; set; }
        
        /// <summary>
        /// 0 selects the base layout and 1 the shift layout. Only the two radio handlers set it;
        /// key-code assignment and description reset read it, and 0 keeps the style buttons and
        /// grid editable.
        /// </summary>
        public int ShiftType { get; set; }
        /// <summary>
        /// Holds the layout data and its temporary buffer. It is built from this view and the
        /// selected device record, and used by every load, save, paging and change-tracking call on
        /// this form.
        /// </summary>
        private KeyboardLayoutC Controller;
        /// <summary>
        /// Set to UP or DOWN by the arrow buttons just before Controller.UpDown runs; starts at UP.
        /// </summary>
        public ConstDefine.CommDirection CommDirection = ConstDefine.CommDirection.UP;

        /// <summary>
        /// Main window hosting this screen; it supplies the selected device record, navigation,
        /// favourites and the window geometry used to centre help.
        /// </summary>
        public MainFormV mainFormV;
        /// <summary>
        /// True from the start of the constructor until LoadForm finishes in Form_Shown. While it
        /// is true, grid change events set valueChanged but skip SaveTempFontStyle.
        /// </summary>
        public bool isLoading;

        /// <summary>
        /// Toolbar buttons created at runtime by AppLib_UI.CreateButtons; kept as fields so their
        /// hover handlers can swap their images.
        /// </summary>
        private Button Back;
        private Button Up;
        private Button Down;
        private Button Save;
        private Button Print;
        private Button Code;
        private Button DescReset;
        private Button Help;
        private Button Favorite;
        private Button Home;

        /// <summary>
        /// The steps run in a fixed order. isLoading is set first, so events raised while designer
        /// code and theming touch the grid skip SaveTempFontStyle. The controller comes next
        /// because it needs mainFormV, followed by the toolbar, images and grid settings. Data
        /// loading is left to Form_Shown.
        /// </summary>
        public KeyboardLayoutV(MainFormV _mainFormV)
        {
            isLoading = true;
            InitializeComponent();

            mainFormV = _mainFormV;
            // The controller is handed this form so it can reach the grid and the public fields.
            // It must exist before Shown fires, because Form_Shown calls it.
            Controller = new KeyboardLayoutC(this, mainFormV.selectedEcr);

            // LoadForm is hooked to Shown rather than called here, so it runs once the form is
            // displayed and isLoading stays true until then.
            Shown += Form_Shown;

            ThemeInfo.SetThemeAllControls(pnlMain);
            ThemeInfo.SetThemeDataGridView(dgvKbdLayout);
            
            // 좌측 top 버튼 생성
            int col = 0;
            // col advances after each of the first seven buttons, giving columns 0 through 6 in
            // row 0. How these indexes become screen positions is decided by CreateButtons.
            int row = 0;

            // Each CreateButtons call receives the button's click handler and its mouse-enter and
            // mouse-leave handlers along with its grid slot.
            Back = AppLib_UI.CreateButtons(splitContainer1.Panel1
                , col++
                , row
                , ConstDefine.BtnList.btnBack
                , btnBack_Click
                , btnBack_MouseEnter
                , btnBack_MouseLeave);

            Up = AppLib_UI.CreateButtons(splitContainer1.Panel1
                , col++
                , row
                , ConstDefine.BtnList.btnUp
                , btnUp_Click
                , btnUp_MouseEnter
                , btnUp_MouseLeave);

            Down = AppLib_UI.CreateButtons(splitContainer1.Panel1
                , col++
                , row
                , ConstDefine.BtnList.btnDown
                , btnDown_Click
                , btnDown_MouseEnter
                , btnDown_MouseLeave);

            Save = AppLib_UI.CreateButtons(splitContainer1.Panel1
                , col++
                , row
                , ConstDefine.BtnList.btnSave
                , btnSave_Click
                , btnSave_MouseEnter
                , btnSave_MouseLeave);

            Print = AppLib_UI.CreateButtons(splitContainer1.Panel1
                , col++
                , row
                , ConstDefine.BtnList.btnPrint
                , btnPrint_Click
                , btnPrint_MouseEnter
                , btnPrint_MouseLeave);

            Code = AppLib_UI.CreateButtons(splitContainer1.Panel1
                , col++
                , row
                , ConstDefine.BtnList.btnKey_code
                , btnKeyCode_Click
                , btnCode_MouseEnter
                , btnCode_MouseLeave);

            DescReset = AppLib_UI.CreateButtons(splitContainer1.Panel1
                , col++
                , row
                , ConstDefine.BtnList.btnReset
                , btnResetDesc_Click
                , btnResetDesc_MouseEnter
                , btnResetDesc_MouseLeave);

            // From here col stays at 7 and row takes 0, 1 and 2, so Help, Favorite and Home are
            // stacked in one column.
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1
                , col
                , row++
                , ConstDefine.BtnList.btnHelp
                , btnHelp_Click
                , btnHelp_MouseEnter
                , btnHelp_MouseLeave);

            Favorite = AppLib_UI.CreateButtons(splitContainer1.Panel1
                , col
                , row++
                , ConstDefine.BtnList.btnFavorites
                , btnFavor_Click
                , btnFavor_MouseEnter
                , btnFavor_MouseLeave);

            Home = AppLib_UI.CreateButtons(splitContainer1.Panel1
                , col
                , row++
                , ConstDefine.BtnList.btnHome
                , btnHome_Click
                , btnHome_MouseEnter
                , btnHome_MouseLeave);
            
            // The nine alignment buttons get images arranged like their grid positions, plus
            // background colour, font colour and font images. The designer code gives these
            // buttons only flat style, size and position.
            btnLeftTop.Image = Resources.leftTop;
            btnCenterTop.Image = Resources.centerTop;
            btnRightTop.Image = Resources.rightTop;
            btnLeftCenter.Image = Resources.leftMid;
            btnCenter.Image = Resources.centerMid;
            btnRightCenter.Image =Resources.rightMid;
            btnLeftBottom.Image = Resources.leftBottom;
            btnCenterBottom.Image = Resources.centerBottom;
            btnRightBottom.Image = Resources.rightBottom;
            btnKeyBackColor.Image = Resources.backcolor;
            btnKeyForeColor.Image = Resources.fontcolor;
            btnFont.Image = Resources.font;

            // This overrides the designer's ReadOnly = true so the base layout can be edited.
            // ChangeShiftLayout later toggles it with ShiftType.
            dgvKbdLayout.ReadOnly = false;
            // Wrapping lets a multi-word key description break across lines inside one cell.
            dgvKbdLayout.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            // With both headers hidden, only the key cells show, so the grid itself reads as the
            // keyboard.
            dgvKbdLayout.ColumnHeadersVisible = false;
            dgvKbdLayout.RowHeadersVisible = false;

            // Automatic sizing and user resizing are both off, so column widths and row heights
            // stay whatever code sets.
            dgvKbdLayout.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dgvKbdLayout.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgvKbdLayout.AllowUserToResizeColumns = false;
            dgvKbdLayout.AllowUserToResizeRows = false;

            // Captions come from DescList and replace the designer's placeholder texts.
            grpShiftType.Text = DescList.SHIFT_TYPE;
            this.rdoBase.Text = DescList.BASE;
            this.rdoShift.Text = DescList.SHIFT;

            // Setting Checked in code does not raise Click, so ChangeShiftLayout does not run
            // here. ShiftType is still at its default 0, which matches the base choice.
            rdoBase.Checked = true;

            // Tooltips go only on the three icon-only styling buttons. They appear after 300 ms,
            // close after 1 s, take 100 ms when moving between buttons, and show even when the
            // form is inactive.
            var t = new ToolTip();
            t.AutoPopDelay = 1000;
            t.InitialDelay = 300;
            t.ReshowDelay = 100;
            t.ShowAlways = true;
            t.SetToolTip(btnKeyBackColor, DescList.BACK_COLOR);
            t.SetToolTip(btnKeyForeColor, DescList.FONT_COLOR);
            t.SetToolTip(btnFont, DescList.FONT);
        }

        /// <summary>
        /// Runs when the form is first displayed. The controller fills the grid, and only
        /// afterwards is isLoading cleared, so the styles applied during loading are not written
        /// back through SaveTempFontStyle.
        /// </summary>
        void Form_Shown(object sender, EventArgs e)
        {
            Controller.LoadForm();
            isLoading = false;
        }

        /// <summary>
        /// Hands the unsaved-change check to the controller as the form closes.
        /// </summary>
        void Form_Closing(object sender, FormClosingEventArgs e)
        {
            Controller.CheckValueChanged();
        }

        /// <summary>
        /// Each toolbar button has a hover pair: MouseEnter sets one resource image and MouseLeave
        /// sets another. All the handlers below follow this pattern.
        /// </summary>
        private void btnBack_MouseEnter(object sender, EventArgs e)
        {
            Back.Image = Resources.back;
        }

        private void btnBack_MouseLeave(object sender, EventArgs e)
        {
            Back.Image = Resources.Col_back;
        }

        private void btnUp_MouseEnter(object sender, EventArgs e)
        {
            Up.Image = Resources.up;
        }

        private void btnUp_MouseLeave(object sender, EventArgs e)
        {
            Up.Image = Resources.Col_up;
        }

        private void btnDown_MouseEnter(object sender, EventArgs e)
        {

            Down.Image = Resources.down;
        }

        private void btnDown_MouseLeave(object sender, EventArgs e)
        {

            Down.Image = Resources.Col_down;
        }

        private void btnSave_MouseEnter(object sender, EventArgs e)
        {
            Save.Image = Resources.save;
        }

        private void btnSave_MouseLeave(object sender, EventArgs e)
        {

            Save.Image = Resources.Col_save;
        }

        private void btnCode_MouseEnter(object sender, EventArgs e)
        {
            Code.Image = Resources.code;
        }

        /// <summary>
        /// For Code the leave image is Resources.keycode, not a Col_ image like the other buttons.
        /// </summary>
        private void btnCode_MouseLeave(object sender, EventArgs e)
        {

            Code.Image = Resources.keycode;
        }

        private void btnResetDesc_MouseEnter(object sender, EventArgs e)
        {
            DescReset.Image = Resources.reset;
        }

        private void btnResetDesc_MouseLeave(object sender, EventArgs e)
        {

            DescReset.Image = Resources.Col_reset;
        }

        private void btnPrint_MouseEnter(object sender, EventArgs e)
        {

            Print.Image = Resources.print;
        }

        private void btnPrint_MouseLeave(object sender, EventArgs e)
        {

            Print.Image = Resources.Col_print;
        }

        private void btnHelp_MouseEnter(object sender, EventArgs e)
        {

            Help.Image = Resources.help;
        }

        private void btnHelp_MouseLeave(object sender, EventArgs e)
        {

            Help.Image = Resources.Col_help;
        }

        private void btnFavor_MouseEnter(object sender, EventArgs e)
        {

            Favorite.Image = Resources.favorite;
        }

        private void btnFavor_MouseLeave(object sender, EventArgs e)
        {

            Favorite.Image = Resources.Col_favorite;
        }

        private void btnHome_MouseEnter(object sender, EventArgs e)
        {

            Home.Image = Resources.home;
        }

        private void btnHome_MouseLeave(object sender, EventArgs e)
        {

            Home.Image = Resources.Col_home;
        }

        // Home
        private void btnHome_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);

        }

        // Program List
        private void btnBack_Click(object sender, EventArgs e)
        {
            // The Back button and Ctrl+Backspace in ProcessCmdKey both lead to the ProgramEdit
            // child form.
            mainFormV.ShowChildForm(MainFormV.FormList.ProgramEdit);
        }

        /// <summary>
        /// Adds the current view to favourites only once. If SearchFavorite already finds it, the
        /// method returns; otherwise the view is inserted and the favourites tree is rebuilt so the
        /// new entry appears.
        /// </summary>
        private void btnFavor_Click(object sender, EventArgs e)
        {
            if (MainFormM.SearchFavorite(mainFormV.CurrentView))
            {
                return;
            }
            MainFormM.InsertFavorite(mainFormV.CurrentView);
            mainFormV.Controller.UpdateFavorTreeview();
        }

        /// <summary>
        /// Applies the chosen font to every selected cell, and does nothing if the dialog is
        /// cancelled. On some models one key spans two grid cells, and the switch moves the column
        /// from the second cell to the first so the style lands on the cell the printout draws.
        /// Example: on the model whose wide keys are at column 9, selecting (col 9, row 3) styles
        /// (col 8, row 3).
        /// </summary>
        private void btnFont_Click(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();

            if (fd.ShowDialog() == DialogResult.OK)
            {
                Font font = fd.Font;

                // With no cells selected the loop does nothing.
                for (int i = 0; i < dgvKbdLayout.SelectedCells.Count; i++)
                {
                    int rowIndex = dgvKbdLayout.SelectedCells[i].RowIndex;
                    int colIndex = dgvKbdLayout.SelectedCells[i].ColumnIndex;

                    //Exception
                    switch (mainFormV.selectedEcr.Model)
                    {
                        case "ER-230EJ":
                            // Only rows 3 and 4 are affected; column 9 in any other row is an
                            // ordinary key and keeps its index.
                            if (colIndex == 9 && rowIndex == 3 ||
                                colIndex == 9 && rowIndex == 4)
                            {

                                colIndex--;
                            }
                            break;
                        // The index is not shifted here. Both halves of the tall key at column 6
                        // are set directly, and the selected cell is then set once more after the
                        // switch.
                        case "ER-260EJ":
                            if (colIndex == 6 && rowIndex == 5 ||
                                colIndex == 6 && rowIndex == 6)
                            {
                                dgvKbdLayout[6, 5].Style.Font = font;
                                dgvKbdLayout[6, 6].Style.Font = font;
                            }
                            break;
                        case "NR-300":
                        case "NR-400":                       
                            if (colIndex == 6 && rowIndex == 3 ||
                                colIndex == 6 && rowIndex == 4) 
                            {
                                colIndex--;
                            }
                            break;
                        case "NR-500":
                            // Besides the model, the keyboard string must be 48KEY, and only cell
                            // (11,3) moves.
                            if (mainFormV.selectedEcr.Keyboard == "48KEY" && colIndex == 11 && rowIndex == 3)
                            {
                                colIndex--;
                            }
                            break;
                    }
                    // colIndex may have been moved one column left above; rowIndex never changes.
                    dgvKbdLayout[colIndex, rowIndex].Style.Font = font;
                }
            }
        }

        // Up
        private void btnUp_Click(object sender, EventArgs e)
        {
            // CommDirection must be set before UpDown, which takes no arguments.
            CommDirection = ConstDefine.CommDirection.UP;
            Controller.UpDown();
        }

        // Down
        private void btnDown_Click(object sender, EventArgs e)
        {
            CommDirection = ConstDefine.CommDirection.DOWN;
            Controller.UpDown();
        }

        // Save
        private void btnSave_Click(object sender, EventArgs e)
        {
            Controller.Save();
        }

        // Help
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Opens the same help window that F1 opens in ProcessCmdKey.
            HelpV_Show();
        }

        // Color
        private void btnKeyColor_Click(object sender, EventArgs e)
        {
            // Sets the background colour of the selected key cells. The designer wires
            // btnKeyBackColor to this handler.
            ColorDialog colorDialog = new ColorDialog();

            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                // Rebuilding from R, G and B gives a fully opaque colour with alpha 255, whatever
                // Color the dialog returned.
                Color colors = Color.FromArgb(colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B);

                for (int i = 0; i < dgvKbdLayout.SelectedCells.Count; i++)
                {
                    int rowIndex = dgvKbdLayout.SelectedCells[i].RowIndex;
                    int colIndex = dgvKbdLayout.SelectedCells[i].ColumnIndex;

                    switch (mainFormV.selectedEcr.Model)
                    {
                        case "ER-230EJ":
                            if (colIndex == 9 && rowIndex == 3 ||
                                colIndex == 9 && rowIndex == 4)
                            {
                                colIndex--;
                            }
                            break;
                        case "ER-260EJ":
                            if (colIndex == 6 && rowIndex == 5 ||
                                colIndex == 6 && rowIndex == 6)
                            {
                                // For the tall key, both (6,5) and (6,6) get the background, so
                                // selecting either half colours the whole key.
                                dgvKbdLayout[6, 5].Style.BackColor = colors;
                                dgvKbdLayout[6, 6].Style.BackColor = colors;
                            }
                            break;
                        case "NR-300":
                        case "NR-400":
                            if (colIndex == 6 && rowIndex == 3 ||
                               colIndex == 6 && rowIndex == 4)
                            {
                                colIndex--;
                            }
                            break;
                        case "NR-500":
                            if (mainFormV.selectedEcr.Keyboard == "48KEY" && colIndex == 11 && rowIndex == 3)
                            {
                                colIndex--;
                            }
                            break;
                    }
                    // Changing a cell's style raises the grid's CellStyleContentChanged. Its
                    // handler sets Controller.valueChanged and, once loading is over, calls
                    // SaveTempFontStyle.
                    dgvKbdLayout[colIndex, rowIndex].Style.BackColor = colors;
                }
            }
        }

        // KeyCode
        private void btnKeyCode_Click(object sender, EventArgs e)
        {
            //Validation
            for (int i = 0; i < dgvKbdLayout.SelectedCells.Count; i++)
            {
                // Every selected cell must pass CheckAllowKeyAssign first. If one cell is refused,
                // a warning is shown and the method stops before the dialog opens.
                int rowIndex = dgvKbdLayout.SelectedCells[i].RowIndex;
                int colIndex = dgvKbdLayout.SelectedCells[i].ColumnIndex;

                if (!Controller.CheckAllowKeyAssign(rowIndex, colIndex))
                {
                    MainFormV.ShowWarningMsg(DescList.MSG_SELECTED_KEY_IS_NOT_ALLOW);
                    return;
                }
            }

            //KeyCode MultiSelect Not Allow
            if (dgvKbdLayout.SelectedCells.Count > 1)
            {
                // Only one key can take a code at a time, so a multi-cell selection is refused
                // after validation. With no selection both checks pass and the dialog still opens.
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_ONLY_ONE_ITEM);
                return;
            }

            // The dialog receives this form; KeyCode is read only after it returns OK.
            KeyCodeForm keyCodeForm = new KeyCodeForm(mainFormV, this);

            if (keyCodeForm.ShowDialog() == DialogResult.OK)
            {                
                // Because of the checks above, this loop runs at most once.
                for (int i = 0; i < dgvKbdLayout.SelectedCells.Count; i++)
                {
                    int rowIndex = dgvKbdLayout.SelectedCells[i].RowIndex;
                    int colIndex = dgvKbdLayout.SelectedCells[i].ColumnIndex;
                    // Converts the grid position into the key's index for this model. The buffer
                    // is addressed by that index, not by row and column.
                    int keyIndex = KeyboardLayoutC.GetIndexKeyPosition(mainFormV.selectedEcr, rowIndex, colIndex);

                    // The cell shows the function key's description, looked up with StoreId, RegId
                    // and the new code. Setting Value raises CellValueChanged, which marks the
                    // layout as changed.
                    dgvKbdLayout[colIndex, rowIndex].Value = FunctionKeyM.GetFunctionKeyDesc(mainFormV.selectedEcr.StoreId
                       , mainFormV.selectedEcr.RegId, KeyCode);

                    // ShiftType 0 writes the code into the base key table of the temporary buffer;
                    // any other value writes it into the shift table.
                    if (ShiftType == 0)
                    {
                        Controller.TempBuf.SetProgramKey(keyIndex, KeyCode);
                    }
                    else
                    {
                        Controller.TempBuf.SetShiftPgmKey(keyIndex, KeyCode);
                    }
                }

            }
        }

        // Reset
        private void btnResetDesc_Click(object sender, EventArgs e)
        {
            // Rebuilds the grid's key descriptions for the current model and ShiftType through the
            // static UpdateKeyboard, passing true as the last argument.
            KeyboardLayoutC.UpdateKeyboard(mainFormV.selectedEcr, dgvKbdLayout, ShiftType, true);
        }

        //Font Color
        private void btnKeyForeColor_Click(object sender, EventArgs e)
        {
            // Sets the text colour of the selected key cells, with the same opacity rebuild and
            // merged-cell remap as the background handler.
            ColorDialog colorDialog = new ColorDialog();

            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                Color colors = Color.FromArgb(colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B);

                for (int i = 0; i < dgvKbdLayout.SelectedCells.Count; i++)
                {
                    int rowIndex = dgvKbdLayout.SelectedCells[i].RowIndex;
                    int colIndex = dgvKbdLayout.SelectedCells[i].ColumnIndex;

                    switch (mainFormV.selectedEcr.Model)
                    {
                        case "ER-230EJ":
                            if (colIndex == 9 && rowIndex == 3 ||
                                colIndex == 9 && rowIndex == 4)
                            {

                                colIndex--;
                            }
                            break;
                        case "ER-260EJ":
                            if (colIndex == 6 && rowIndex == 5 ||
                                colIndex == 6 && rowIndex == 6)
                            {
                                // Both cells of the tall key get the text colour before the
                                // selected cell is set again after the switch.
                                dgvKbdLayout[6, 6].Style.ForeColor = colors;
                                dgvKbdLayout[6, 5].Style.ForeColor = colors;
                            }
                            break;
                        case "NR-300":
                        case "NR-400":
                            if (colIndex == 6 && rowIndex == 3 ||
                                colIndex == 6 && rowIndex == 4)
                            {
                                colIndex--;
                            }
                            break;
                        case "NR-500":
                            if (mainFormV.selectedEcr.Keyboard == "48KEY" && colIndex == 11 && rowIndex == 3)
                            {
                                colIndex--;
                            }
                            break;
                    }
                    dgvKbdLayout[colIndex, rowIndex].Style.ForeColor = colors;
                }
            }
        }

        //Left Top
        private void btnLeftTop_Click(object sender, EventArgs e)
        {
            //Exception
            for (int i = 0; i < dgvKbdLayout.SelectedCells.Count; i++)
            {
                // Sets TopLeft on each selected cell. At print time GetStringFormat turns it into
                // Near horizontally and Near vertically.
                int rowIndex = dgvKbdLayout.SelectedCells[i].RowIndex;
                int colIndex = dgvKbdLayout.SelectedCells[i].ColumnIndex;
                    switch (mainFormV.selectedEcr.Model)
                    {
                        case "ER-230EJ":
                            if (colIndex == 9 && rowIndex == 3 ||
                                colIndex == 9 && rowIndex == 4)
                            {

                                colIndex--;
                            }
                            break;
                        case "ER-260EJ":
                            if (colIndex == 6 && rowIndex == 5 ||
                                colIndex == 6 && rowIndex == 6)
                            {
                                // Both halves of the tall key take the same alignment.
                                dgvKbdLayout[6, 5].Style.Alignment = DataGridViewContentAlignment.TopLeft;
                                dgvKbdLayout[6, 6].Style.Alignment = DataGridViewContentAlignment.TopLeft;
                            }
                            break;
                        case "NR-300":
                        case "NR-400":
                            if (colIndex == 6 && rowIndex == 3 ||
                               colIndex == 6 && rowIndex == 4)
                            {
                                colIndex--;
                            }
                            break;
                        case "NR-500":
                            if (mainFormV.selectedEcr.Keyboard == "48KEY" && colIndex == 11 && rowIndex == 3)
                            {
                                colIndex--;
                            }
                            break;
                    
                }
                dgvKbdLayout[colIndex, rowIndex].Style.Alignment = DataGridViewContentAlignment.TopLeft;
            }
        }

        //Center Top
        private void btnCenterTop_Click(object sender, EventArgs e)
        {
            //Exception
            for (int i = 0; i < dgvKbdLayout.SelectedCells.Count; i++)
            {
                // Sets TopCenter, which prints as Center horizontally and Near vertically.
                int rowIndex = dgvKbdLayout.SelectedCells[i].RowIndex;
                int colIndex = dgvKbdLayout.SelectedCells[i].ColumnIndex;
                switch (mainFormV.selectedEcr.Model)
                {
                    case "ER-230EJ":
                        if (colIndex == 9 && rowIndex == 3 ||
                            colIndex == 9 && rowIndex == 4)
                        {

                            colIndex--;
                        }
                        break;
                    case "ER-260EJ":
                        if (colIndex == 6 && rowIndex == 5 ||
                            colIndex == 6 && rowIndex == 6)
                        {
                            dgvKbdLayout[6, 5].Style.Alignment = DataGridViewContentAlignment.TopCenter;
                            dgvKbdLayout[6, 6].Style.Alignment = DataGridViewContentAlignment.TopCenter;
                        }
                        break;
                    case "NR-300":
                    case "NR-400":
                        if (colIndex == 6 && rowIndex == 3 ||
                           colIndex == 6 && rowIndex == 4)
                        {
                            colIndex--;
                        }
                        break;
                    case "NR-500":
                        if (mainFormV.selectedEcr.Keyboard == "48KEY" && colIndex == 11 && rowIndex == 3)
                        {
                            colIndex--;
                        }
                        break;
                }
                dgvKbdLayout[colIndex, rowIndex].Style.Alignment = DataGridViewContentAlignment.TopCenter;
            }
        }

        //Right Top
        private void btnRightTop_Click(object sender, EventArgs e)
        {
            //Exception
            for (int i = 0; i < dgvKbdLayout.SelectedCells.Count; i++)
            {
                // Sets TopRight, which prints as Far horizontally and Near vertically.
                int rowIndex = dgvKbdLayout.SelectedCells[i].RowIndex;
                int colIndex = dgvKbdLayout.SelectedCells[i].ColumnIndex;
                switch (mainFormV.selectedEcr.Model)
                {
                    case "ER-230EJ":
                        if (colIndex == 9 && rowIndex == 3 ||
                            colIndex == 9 && rowIndex == 4)
                        {

                            colIndex--;
                        }
                        break;
                    case "ER-260EJ":
                        if (colIndex == 6 && rowIndex == 5 ||
                            colIndex == 6 && rowIndex == 6)
                        {
                            dgvKbdLayout[6, 5].Style.Alignment = DataGridViewContentAlignment.TopRight;
                            dgvKbdLayout[6, 6].Style.Alignment = DataGridViewContentAlignment.TopRight;
                        }
                        break;
                    case "NR-300":
                    case "NR-400":
                        if (colIndex == 6 && rowIndex == 3 ||
                           colIndex == 6 && rowIndex == 4)
                        {
                            colIndex--;
                        }
                        break;
                    case "NR-500":
                        if (mainFormV.selectedEcr.Keyboard == "48KEY" && colIndex == 11 && rowIndex == 3)
                        {
                            colIndex--;
                        }
                        break;
                }
                dgvKbdLayout[colIndex, rowIndex].Style.Alignment = DataGridViewContentAlignment.TopRight;
            }
        }

        //Left Center
        private void btnLeftCenter_Click(object sender, EventArgs e)
        {
            //Exception
            for (int i = 0; i < dgvKbdLayout.SelectedCells.Count; i++)
            {
                // Sets MiddleLeft, which prints as Near horizontally and Center vertically.
                int rowIndex = dgvKbdLayout.SelectedCells[i].RowIndex;
                int colIndex = dgvKbdLayout.SelectedCells[i].ColumnIndex;
                // This remap must match the one in every other styling handler; otherwise a style
                // would land on a cell that the printout skips.
                switch (mainFormV.selectedEcr.Model)
                {
                    case "ER-230EJ":
                        if (colIndex == 9 && rowIndex == 3 ||
                            colIndex == 9 && rowIndex == 4)
                        {

                            colIndex--;
                        }
                        break;
                    case "ER-260EJ":
                        if (colIndex == 6 && rowIndex == 5 ||
                            colIndex == 6 && rowIndex == 6)
                        {
                            dgvKbdLayout[6, 5].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            dgvKbdLayout[6, 6].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        }
                        break;
                    case "NR-300":
                    case "NR-400":
                        if (colIndex == 6 && rowIndex == 3 ||
                           colIndex == 6 && rowIndex == 4)
                        {
                            colIndex--;
                        }
                        break;
                    case "NR-500":
                        // Keyboards of this model other than 48KEY have no merged cell and are not
                        // remapped.
                        if (mainFormV.selectedEcr.Keyboard == "48KEY" && colIndex == 11 && rowIndex == 3)
                        {
                            colIndex--;
                        }
                        break;
                }
                dgvKbdLayout[colIndex, rowIndex].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
        }

        //Center Center
        private void btnCenter_Click(object sender, EventArgs e)
        {
            //Exception
            for (int i = 0; i < dgvKbdLayout.SelectedCells.Count; i++)
            {
                // Sets MiddleCenter, which prints centred both ways.
                int rowIndex = dgvKbdLayout.SelectedCells[i].RowIndex;
                int colIndex = dgvKbdLayout.SelectedCells[i].ColumnIndex;
                switch (mainFormV.selectedEcr.Model)
                {
                    case "ER-230EJ":
                        if (colIndex == 9 && rowIndex == 3 ||
                            colIndex == 9 && rowIndex == 4)
                        {

                            colIndex--;
                        }
                        break;
                    case "ER-260EJ":
                        if (colIndex == 6 && rowIndex == 5 ||
                            colIndex == 6 && rowIndex == 6)
                        {
                            dgvKbdLayout[6, 5].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            dgvKbdLayout[6, 6].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        }
                        break;
                    case "NR-300":
                    case "NR-400":
                        if (colIndex == 6 && rowIndex == 3 ||
                           colIndex == 6 && rowIndex == 4)
                        {
                            colIndex--;
                        }
                        break;
                    case "NR-500":
                        if (mainFormV.selectedEcr.Keyboard == "48KEY" && colIndex == 11 && rowIndex == 3)
                        {
                            colIndex--;
                        }
                        break;
                }
                dgvKbdLayout[colIndex, rowIndex].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }
        }

        //Right Center
        private void btnRightCenter_Click(object sender, EventArgs e)
        {
            //Exception
            for (int i = 0; i < dgvKbdLayout.SelectedCells.Count; i++)
            {
                // Sets MiddleRight, which prints as Far horizontally and Center vertically.
                int rowIndex = dgvKbdLayout.SelectedCells[i].RowIndex;
                int colIndex = dgvKbdLayout.SelectedCells[i].ColumnIndex;
                switch (mainFormV.selectedEcr.Model)
                {
                    case "ER-230EJ":
                        if (colIndex == 9 && rowIndex == 3 ||
                            colIndex == 9 && rowIndex == 4)
                        {

                            colIndex--;
                        }
                        break;
                    case "ER-260EJ":
                        if (colIndex == 6 && rowIndex == 5 ||
                            colIndex == 6 && rowIndex == 6)
                        {
                            dgvKbdLayout[6, 5].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                            dgvKbdLayout[6, 6].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                        }
                        break;
                    case "NR-300":
                    case "NR-400":
                        if (colIndex == 6 && rowIndex == 3 ||
                           colIndex == 6 && rowIndex == 4)
                        {
                            colIndex--;
                        }
                        break;
                    case "NR-500":
                        if (mainFormV.selectedEcr.Keyboard == "48KEY" && colIndex == 11 && rowIndex == 3)
                        {
                            colIndex--;
                        }
                        break;
                }
                dgvKbdLayout[colIndex, rowIndex].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
        }

        //Left Bottom
        private void btnLeftBottom_Click(object sender, EventArgs e)
        {
            //Exception
            for (int i = 0; i < dgvKbdLayout.SelectedCells.Count; i++)
            {
                // Sets BottomLeft, which prints as Near horizontally and Far vertically.
                int rowIndex = dgvKbdLayout.SelectedCells[i].RowIndex;
                int colIndex = dgvKbdLayout.SelectedCells[i].ColumnIndex;
                switch (mainFormV.selectedEcr.Model)
                {
                    case "ER-230EJ":
                        if (colIndex == 9 && rowIndex == 3 ||
                            colIndex == 9 && rowIndex == 4)
                        {

                            colIndex--;
                        }
                        break;
                    case "ER-260EJ":
                        if (colIndex == 6 && rowIndex == 5 ||
                            colIndex == 6 && rowIndex == 6)
                        {
                            dgvKbdLayout[6, 5].Style.Alignment = DataGridViewContentAlignment.BottomLeft;
                            dgvKbdLayout[6, 6].Style.Alignment = DataGridViewContentAlignment.BottomLeft;
                        }
                        break;
                    case "NR-300":
                    case "NR-400":
                        if (colIndex == 6 && rowIndex == 3 ||
                           colIndex == 6 && rowIndex == 4)
                        {
                            colIndex--;
                        }
                        break;
                    case "NR-500":
                        if (mainFormV.selectedEcr.Keyboard == "48KEY" && colIndex == 11 && rowIndex == 3)
                        {
                            colIndex--;
                        }
                        break;
                }
                dgvKbdLayout[colIndex, rowIndex].Style.Alignment = DataGridViewContentAlignment.BottomLeft;
            }
        }

        //Center Bottom
        private void btnCenterBottom_Click(object sender, EventArgs e)
        {
            //Exception
            for (int i = 0; i < dgvKbdLayout.SelectedCells.Count; i++)
            {
                // Sets BottomCenter, which prints as Center horizontally and Far vertically.
                int rowIndex = dgvKbdLayout.SelectedCells[i].RowIndex;
                int colIndex = dgvKbdLayout.SelectedCells[i].ColumnIndex;
                switch (mainFormV.selectedEcr.Model)
                {
                    case "ER-230EJ":
                        if (colIndex == 9 && rowIndex == 3 ||
                            colIndex == 9 && rowIndex == 4)
                        {

                            colIndex--;
                        }
                        break;
                    case "ER-260EJ":
                        if (colIndex == 6 && rowIndex == 5 ||
                            colIndex == 6 && rowIndex == 6)
                        {
                            dgvKbdLayout[6, 5].Style.Alignment = DataGridViewContentAlignment.BottomCenter;
                            dgvKbdLayout[6, 6].Style.Alignment = DataGridViewContentAlignment.BottomCenter;
                        }
                        break;
                    case "NR-300":
                    case "NR-400":
                        if (colIndex == 6 && rowIndex == 3 ||
                           colIndex == 6 && rowIndex == 4)
                        {
                            colIndex--;
                        }
                        break;
                    case "NR-500":
                        if (mainFormV.selectedEcr.Keyboard == "48KEY" && colIndex == 11 && rowIndex == 3)
                        {
                            colIndex--;
                        }
                        break;
                }
                dgvKbdLayout[colIndex, rowIndex].Style.Alignment = DataGridViewContentAlignment.BottomCenter;
            }
        }

        //Right Bottom
        private void btnRightBottom_Click(object sender, EventArgs e)
        {
            //Exception
            for (int i = 0; i < dgvKbdLayout.SelectedCells.Count; i++)
            {
                // Sets BottomRight, which prints as Far both ways.
                int rowIndex = dgvKbdLayout.SelectedCells[i].RowIndex;
                int colIndex = dgvKbdLayout.SelectedCells[i].ColumnIndex;
                switch (mainFormV.selectedEcr.Model)
                {
                    case "ER-230EJ":
                        if (colIndex == 9 && rowIndex == 3 ||
                            colIndex == 9 && rowIndex == 4)
                        {

                            colIndex--;
                        }
                        break;
                    case "ER-260EJ":
                        if (colIndex == 6 && rowIndex == 5 ||
                            colIndex == 6 && rowIndex == 6)
                        {
                            dgvKbdLayout[6, 5].Style.Alignment = DataGridViewContentAlignment.BottomRight;
                            dgvKbdLayout[6, 6].Style.Alignment = DataGridViewContentAlignment.BottomRight;
                        }
                        break;
                    case "NR-300":
                    case "NR-400":
                        if (colIndex == 6 && rowIndex == 3 ||
                           colIndex == 6 && rowIndex == 4)
                        {
                            colIndex--;
                        }
                        break;
                    case "NR-500":
                        if (mainFormV.selectedEcr.Keyboard == "48KEY" && colIndex == 11 && rowIndex == 3)
                        {
                            colIndex--;
                        }
                        break;
                }
                dgvKbdLayout[colIndex, rowIndex].Style.Alignment = DataGridViewContentAlignment.BottomRight;
            }
        }

        // Print
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Opens a maximized print preview; the page it shows is drawn by
            // printDocument1_PrintPage.
            var dlg = new PrintPreviewDialog();
            // Margins are in hundredths of an inch, so 100 gives one inch on each side, and the
            // page is set to landscape.
            printDocument1.DefaultPageSettings.Margins.Top = 100;
            printDocument1.DefaultPageSettings.Margins.Bottom = 100;
            printDocument1.DefaultPageSettings.Margins.Left = 100;
            printDocument1.DefaultPageSettings.Margins.Right = 100;
            printDocument1.DefaultPageSettings.Landscape = true;
            printDocument1.PrintPage += printDocument1_PrintPage;
            dlg.Document = printDocument1;
            dlg.WindowState = FormWindowState.Maximized;
            dlg.ShowDialog();
        }

        /// <summary>
        /// Opens help for the current view at the centre of the main window. Example: a left edge
        /// of 100 and a width of 800 give x = 100 + 400 = 500.
        /// </summary>
        private void HelpV_Show() 
        {
            int locationX = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int locationY = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;
            // The current view's ToString text is passed as the form name.
            string formName = mainFormV.CurrentView.ToString();
            Main.MainForm.HelpV help = new Main.MainForm.HelpV(formName, locationX, locationY);
            help.Show();
        }

        /// <summary>
        /// Draws the grid as boxes on one page, row by row from the top-left of the page graphics.
        /// Each cell is a rectangle posItemX wide and posItemY tall. After each drawn cell, x moves
        /// right by its width plus spaceItem; at the end of a row, x returns to 0 and y moves down
        /// by the last drawn height plus spaceItem. Each model has its own sizes, enlarges its
        /// merged key and skips the partner cell.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            int startX = 0;
            int startY = 0;
            int posItemX = 0;
            int posItemY = 0;
            // The default gap of 10 is kept only by the branch that does not reassign it.
            int spaceItem = 10;

            switch (mainFormV.selectedEcr.Model)
            {
                case "ER-230EJ":
                    // With 48-wide cells and a gap of 17, each column starts 65 further right and
                    // each row 62 further down.
                    spaceItem = 17;                    
                    for (int row = 0; row < dgvKbdLayout.RowCount; row++)
                    {
                        for (int col = 0; col < dgvKbdLayout.ColumnCount; col++)
                        {
                            // Cells (8,3) and (8,4) are 113 wide. Column 8 starts at 8 × 65 = 520
                            // and the box ends at 633, exactly where column 9 would end (585 +
                            // 48), so it covers both columns.
                            if (row == 3 && col == 8 ||
                                row == 4 && col == 8)
                            {
                                posItemX = 113;
                                posItemY = 45;
                            }
                            else if (row == 3 && col == 9 ||
                                     row == 4 && col == 9)
                            {
                                // Column 9 of rows 3 and 4 lies under the wide box, so it is
                                // skipped and x does not advance.
                                continue;
                            }
                            else
                            {
                                posItemX = 48;
                                posItemY = 45;
                            }

                            // An empty cell prints as a single space, so its rectangle is still
                            // filled and outlined.
                            string cStr = (dgvKbdLayout[col, row].Value == null) ? " " : dgvKbdLayout[col, row].Value.ToString(); ;
                            // The cell's grid alignment decides where the text sits inside its
                            // box.
                            StringFormat StrFormat = GetStringFormat(dgvKbdLayout[col, row].Style.Alignment);

                            // The printed font is rebuilt in points from the cell's own style, so
                            // fonts set with btnFont show on paper.
                            string fontName = dgvKbdLayout[col, row].Style.Font.Name;
                            float size = dgvKbdLayout[col, row].Style.Font.Size;
                            FontStyle fontstyle = dgvKbdLayout[col, row].Style.Font.Style;

                            System.Drawing.Brush backColor = new System.Drawing.SolidBrush(dgvKbdLayout[col, row].Style.BackColor);
                            System.Drawing.Brush foreColor = new System.Drawing.SolidBrush(dgvKbdLayout[col, row].Style.ForeColor);
                            // The font is disposed after each cell and a new one is made for the
                            // next.
                            using (System.Drawing.Font Font = new System.Drawing.Font(fontName, size, fontstyle, GraphicsUnit.Point))
                            {
                                Rectangle rectStartPoint = new Rectangle(startX, startY, posItemX, posItemY);
                                // The order matters: background first, then text, then the black
                                // outline on top.
                                e.Graphics.FillRectangle(backColor, rectStartPoint);
                                e.Graphics.DrawString(cStr, Font, foreColor, rectStartPoint, StrFormat);
                                e.Graphics.DrawRectangle(Pens.Black, Rectangle.Round(rectStartPoint));
                                // A widened box pushes every later cell in the row right by its
                                // extra width.
                                startX = startX + posItemX + spaceItem;
                            }
                        }
                        // At row end, y moves down by the height of the last drawn cell plus the
                        // gap.
                        startX = 0;
                        startY = startY + posItemY + spaceItem;
                    }
                    break;
                case "ER-260EJ":
                    // A gap of 25 with 50 × 50 cells gives a stride of 75 in both directions.
                    spaceItem = 25;                    
                    for (int row = 0; row < dgvKbdLayout.RowCount; row++)
                    {
                        for (int col = 0; col < dgvKbdLayout.ColumnCount; col++)
                        {
                            // (6,6) is drawn 125 tall, starting one row higher. posItemY still
                            // holds 50 from the previous cell, so startY goes back 75, from 450 to
                            // 375 (the top of row 5), and 375 + 125 = 500 is row 6's bottom (450 +
                            // 50).
                            if (row == 6 && col == 6)
                            {
                                startY = startY - posItemY - spaceItem;
                                posItemX = 50;
                                posItemY = 125;
                            }
                            else if (row == 5 && col == 6)
                            {
                                // (6,5) is the upper half of that tall key, so it is skipped when
                                // row 5 is drawn.
                                continue;
                            }
                            else
                            {
                                posItemX = 50;
                                posItemY = 50;
                            }

                            string cStr = (dgvKbdLayout[col, row].Value == null) ? " " : dgvKbdLayout[col, row].Value.ToString(); ;
                            StringFormat StrFormat = GetStringFormat(dgvKbdLayout[col, row].Style.Alignment);

                            string fontName = dgvKbdLayout[col, row].Style.Font.Name;
                            float size = dgvKbdLayout[col, row].Style.Font.Size;
                            FontStyle fontstyle = dgvKbdLayout[col, row].Style.Font.Style;

                            System.Drawing.Brush backColor = new System.Drawing.SolidBrush(dgvKbdLayout[col, row].Style.BackColor);
                            System.Drawing.Brush foreColor = new System.Drawing.SolidBrush(dgvKbdLayout[col, row].Style.ForeColor);
                            using (System.Drawing.Font Font = new System.Drawing.Font(fontName, size, fontstyle, GraphicsUnit.Point))
                            {
                                // The box drawing is the same as in the first branch; only the
                                // sizes and the merged cell differ.
                                Rectangle rectStartPoint = new Rectangle(startX, startY, posItemX, posItemY);
                                e.Graphics.FillRectangle(backColor, rectStartPoint);
                                e.Graphics.DrawString(cStr, Font, foreColor, rectStartPoint, StrFormat);
                                e.Graphics.DrawRectangle(Pens.Black, Rectangle.Round(rectStartPoint));
                                startX = startX + posItemX + spaceItem;
                            }
                        }
                        startX = 0;
                        startY = startY + posItemY + spaceItem;
                    }
                    break;
                case "NR-300":
                case "NR-400":
                    // This branch keeps the default gap of 10, so the stride is 60.
                    for (int row = 0; row < dgvKbdLayout.RowCount; row++)
                    {
                        for (int col = 0; col < dgvKbdLayout.ColumnCount; col++)
                        {
                            // (5,3) and (5,4) are 110 wide. Starting at 300, they end at 410, the
                            // right edge column 6 would have (360 + 50).
                            if (row == 3 && col == 5 ||
                                row == 4 && col == 5)
                            {
                                posItemX = 110;
                                posItemY = 50;
                            }
                            else if (row == 3 && col == 6 ||
                                     row == 4 && col == 6)
                            {
                                continue;
                            }
                            else
                            {
                                posItemX = 50;
                                posItemY = 50;
                            }

                            string cStr = (dgvKbdLayout[col, row].Value == null) ? " " : dgvKbdLayout[col, row].Value.ToString(); ;
                            StringFormat StrFormat = GetStringFormat(dgvKbdLayout[col, row].Style.Alignment);

                            string fontName = dgvKbdLayout[col, row].Style.Font.Name;
                            float size = dgvKbdLayout[col, row].Style.Font.Size;
                            FontStyle fontstyle = dgvKbdLayout[col, row].Style.Font.Style;

                            System.Drawing.Brush backColor = new System.Drawing.SolidBrush(dgvKbdLayout[col, row].Style.BackColor);
                            System.Drawing.Brush foreColor = new System.Drawing.SolidBrush(dgvKbdLayout[col, row].Style.ForeColor);
                            using (System.Drawing.Font Font = new System.Drawing.Font(fontName, size, fontstyle, GraphicsUnit.Point))
                            {
                                Rectangle rectStartPoint = new Rectangle(startX, startY, posItemX, posItemY);
                                e.Graphics.FillRectangle(backColor, rectStartPoint);
                                e.Graphics.DrawString(cStr, Font, foreColor, rectStartPoint, StrFormat);
                                e.Graphics.DrawRectangle(Pens.Black, Rectangle.Round(rectStartPoint));
                                startX = startX + posItemX + spaceItem;
                            }
                        }
                        startX = 0;
                        startY = startY + posItemY + spaceItem;
                    }
                    break;
                case "NR-500":
                    // Only the 48KEY keyboard has a merged key here; every other keyboard uses the
                    // plain grid below.
                    if (mainFormV.selectedEcr.Keyboard == "48KEY")
                    {
                        spaceItem = 25;
                        for (int row = 0; row < dgvKbdLayout.RowCount; row++)
                        {
                            for (int col = 0; col < dgvKbdLayout.ColumnCount; col++)
                            {
                                // (10,3) is 125 wide. With a stride of 75 it starts at 750 and
                                // ends at 875, matching column 11's end (825 + 50).
                                if (row == 3 && col == 10)
                                {
                                    posItemX = 125;
                                    posItemY = 50;
                                }
                                else if (row == 3 && col == 11)
                                {
                                    continue;
                                }
                                else
                                {
                                    posItemX = 50;
                                    posItemY = 50;
                                }

                                string cStr = (dgvKbdLayout[col, row].Value == null) ? " " : dgvKbdLayout[col, row].Value.ToString(); ;
                                StringFormat StrFormat = GetStringFormat(dgvKbdLayout[col, row].Style.Alignment);

                                string fontName = dgvKbdLayout[col, row].Style.Font.Name;
                                float size = dgvKbdLayout[col, row].Style.Font.Size;
                                FontStyle fontstyle = dgvKbdLayout[col, row].Style.Font.Style;

                                System.Drawing.Brush backColor = new System.Drawing.SolidBrush(dgvKbdLayout[col, row].Style.BackColor);
                                System.Drawing.Brush foreColor = new System.Drawing.SolidBrush(dgvKbdLayout[col, row].Style.ForeColor);
                                using (System.Drawing.Font Font = new System.Drawing.Font(fontName, size, fontstyle, GraphicsUnit.Point))
                                {
                                    Rectangle rectStartPoint = new Rectangle(startX, startY, posItemX, posItemY);
                                    e.Graphics.FillRectangle(backColor, rectStartPoint);
                                    e.Graphics.DrawString(cStr, Font, foreColor, rectStartPoint, StrFormat);
                                    e.Graphics.DrawRectangle(Pens.Black, Rectangle.Round(rectStartPoint));
                                    startX = startX + posItemX + spaceItem;
                                }
                            }
                            startX = 0;
                            startY = startY + posItemY + spaceItem;
                        }
                        // This break leaves the switch, so the plain grid below is not drawn as
                        // well.
                        break;
                    }
                    // On plain keyboards every cell is 56 × 56 with a gap of 5, a stride of 61,
                    // and nothing merged or skipped.
                    spaceItem = 5;
                    for (int row = 0; row < dgvKbdLayout.RowCount; row++)
                    {
                        for (int col = 0; col < dgvKbdLayout.ColumnCount; col++)
                        {                           
                            posItemX = 56;
                            posItemY = 56;

                            string cStr = (dgvKbdLayout[col, row].Value == null) ? " " : dgvKbdLayout[col, row].Value.ToString(); ;
                            StringFormat StrFormat = GetStringFormat(dgvKbdLayout[col, row].Style.Alignment);

                            string fontName = dgvKbdLayout[col, row].Style.Font.Name;
                            float size = dgvKbdLayout[col, row].Style.Font.Size;
                            FontStyle fontstyle = dgvKbdLayout[col, row].Style.Font.Style;

                            System.Drawing.Brush backColor = new System.Drawing.SolidBrush(dgvKbdLayout[col, row].Style.BackColor);
                            System.Drawing.Brush foreColor = new System.Drawing.SolidBrush(dgvKbdLayout[col, row].Style.ForeColor);
                            using (System.Drawing.Font Font = new System.Drawing.Font(fontName, size, fontstyle, GraphicsUnit.Point))
                            {
                                Rectangle rectStartPoint = new Rectangle(startX, startY, posItemX, posItemY);
                                e.Graphics.FillRectangle(backColor, rectStartPoint);
                                e.Graphics.DrawString(cStr, Font, foreColor, rectStartPoint, StrFormat);
                                e.Graphics.DrawRectangle(Pens.Black, Rectangle.Round(rectStartPoint));
                                startX = startX + posItemX + spaceItem;
                            }
                        }
                        startX = 0;
                        startY = startY + posItemY + spaceItem;
                    }
                    break;
            }
        }

        /// <summary>
        /// Turns a grid alignment into a StringFormat's horizontal Alignment and vertical
        /// LineAlignment. Left and Top map to Near, Center and Middle to Center, Right and Bottom
        /// to Far. Any other value, such as NotSet, matches no case and returns a new StringFormat
        /// with its defaults, which are Near both ways.
        /// </summary>
        public StringFormat GetStringFormat(DataGridViewContentAlignment _align)
        {
            StringFormat strFormat = new StringFormat();
            switch (_align)
            {
                case DataGridViewContentAlignment.TopLeft:
                    strFormat.Alignment = StringAlignment.Near;
                    strFormat.LineAlignment = StringAlignment.Near;
                    break;
                case DataGridViewContentAlignment.TopCenter:
                    strFormat.Alignment = StringAlignment.Center;
                    strFormat.LineAlignment = StringAlignment.Near;
                    break;
                case DataGridViewContentAlignment.TopRight:
                    strFormat.Alignment = StringAlignment.Far;
                    strFormat.LineAlignment = StringAlignment.Near;
                    break;
                case DataGridViewContentAlignment.MiddleLeft:
                    strFormat.Alignment = StringAlignment.Near;
                    strFormat.LineAlignment = StringAlignment.Center;
                    break;
                case DataGridViewContentAlignment.MiddleCenter:
                    strFormat.Alignment = StringAlignment.Center;
                    strFormat.LineAlignment = StringAlignment.Center;
                    break;
                case DataGridViewContentAlignment.MiddleRight:
                    strFormat.Alignment = StringAlignment.Far;
                    strFormat.LineAlignment = StringAlignment.Center;
                    break;
                case DataGridViewContentAlignment.BottomLeft:
                    strFormat.Alignment = StringAlignment.Near;
                    strFormat.LineAlignment = StringAlignment.Far;
                    break;
                case DataGridViewContentAlignment.BottomCenter:
                    strFormat.Alignment = StringAlignment.Center;
                    strFormat.LineAlignment = StringAlignment.Far;
                    break;
                case DataGridViewContentAlignment.BottomRight:
                    strFormat.Alignment = StringAlignment.Far;
                    strFormat.LineAlignment = StringAlignment.Far;
                    break;
            }
            return strFormat;
        }

        private void cmbShift_SelectedIndexChanged(object sender, EventArgs e)
        {

            bool valueChanged = Controller.valueChanged;
            Controller.UpdateControls();

            if (ShiftType == 0)
            {
                btnLeftTop.Enabled = true;
                btnCenterTop.Enabled = true;
                btnRightTop.Enabled = true;
                btnLeftCenter.Enabled = true;
                btnCenter.Enabled = true;
                btnRightCenter.Enabled = true;
                btnLeftBottom.Enabled = true;
                btnCenterBottom.Enabled = true;
                btnRightBottom.Enabled = true;
                btnKeyBackColor.Enabled = true;
                btnKeyForeColor.Enabled = true;
                btnFont.Enabled = true;

                dgvKbdLayout.ReadOnly = false;
            }
            else
            {
                btnLeftTop.Enabled = false;
                btnCenterTop.Enabled = false;
                btnRightTop.Enabled = false;
                btnLeftCenter.Enabled = false;
                btnCenter.Enabled = false;
                btnRightCenter.Enabled = false;
                btnLeftBottom.Enabled = false;
                btnCenterBottom.Enabled = false;
                btnRightBottom.Enabled = false;
                btnKeyBackColor.Enabled = false;
                btnKeyForeColor.Enabled = false;
                btnFont.Enabled = false;

                dgvKbdLayout.ReadOnly = true;
            }
            if (!valueChanged)
            {
                Controller.valueChanged = false;
            }
        }

        /// <summary>
        /// Sees shortcuts before the focused control does. F1 opens help but is not marked as
        /// handled, so it still goes on to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
        {
            if (keyData == System.Windows.Forms.Keys.F1)
            {
                HelpV_Show();
            }

            // Removing the Control bit lets Back match whether or not Ctrl is held. Example:
            // Ctrl+Back is Back | Control, which becomes Back. Shift and Alt are not removed, so
            // Ctrl+Shift+Backspace matches no case.
            System.Windows.Forms.Keys key = (keyData & (~System.Windows.Forms.Keys.Control));
            switch (key)
            {
                case System.Windows.Forms.Keys.Back: //Ctrl + BackSpace
                    //Prev Program
                    if (((int)keyData & (int)System.Windows.Forms.Keys.Control) != 0)
                    {
                        // Ctrl+Backspace returns to the program list and reports the key as
                        // handled. Plain Backspace breaks out and reaches the grid through the
                        // base call.
                        mainFormV.ShowChildForm(MainFormV.FormList.ProgramEdit);
                        return true;
                    }
                    break;
                case System.Windows.Forms.Keys.S: // Save
                    if (((int)keyData & (int)System.Windows.Forms.Keys.Control) != 0)
                    {
                        return true;
                    }
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Fires on every cell style change, including those made while LoadForm styles the grid.
        /// The temporary style copy is written only after loading, but valueChanged is set in both
        /// cases.
        /// </summary>
        private void dgvKbdLayout_CellStyleContentChanged(object sender, DataGridViewCellStyleContentChangedEventArgs e)
        {
            if (!isLoading)
            {
                Controller.SaveTempFontStyle();                
            }
            Controller.valueChanged = true;
            
        }

        /// <summary>
        /// Follows the same rule for cell values, which change when btnKeyCode_Click writes a
        /// description or the user edits a cell.
        /// </summary>
        private void dgvKbdLayout_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!isLoading)
            {
                Controller.SaveTempFontStyle();
            }
            Controller.valueChanged = true;
           
        }

        /// <summary>
        /// Switches the screen to the ShiftType the radio handler has just set. Pending edits are
        /// offered for saving before UpdateControls runs. The styling tools then follow the type:
        /// base (0) enables all twelve style buttons and grid editing, and shift disables them and
        /// makes the grid read-only.
        /// </summary>
        private void ChangeShiftLayout()
        {
            if (Controller.valueChanged)
            {
                if (MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                {
                    Controller.Save();
                }
            }
            // The flag is read after the save question and restored at the end. If nothing was
            // pending, change events raised while UpdateControls refills the grid do not leave the
            // layout marked as changed.
            bool valueChanged = Controller.valueChanged;
            Controller.UpdateControls();

            if (this.ShiftType == 0)
            {
                btnLeftTop.Enabled = true;
                btnCenterTop.Enabled = true;
                btnRightTop.Enabled = true;
                btnLeftCenter.Enabled = true;
                btnCenter.Enabled = true;
                btnRightCenter.Enabled = true;
                btnLeftBottom.Enabled = true;
                btnCenterBottom.Enabled = true;
                btnRightBottom.Enabled = true;
                btnKeyBackColor.Enabled = true;
                btnKeyForeColor.Enabled = true;
                btnFont.Enabled = true;

                dgvKbdLayout.ReadOnly = false;
            }
            else
            {
                btnLeftTop.Enabled = false;
                btnCenterTop.Enabled = false;
                btnRightTop.Enabled = false;
                btnLeftCenter.Enabled = false;
                btnCenter.Enabled = false;
                btnRightCenter.Enabled = false;
                btnLeftBottom.Enabled = false;
                btnCenterBottom.Enabled = false;
                btnRightBottom.Enabled = false;
                btnKeyBackColor.Enabled = false;
                btnKeyForeColor.Enabled = false;
                btnFont.Enabled = false;

                dgvKbdLayout.ReadOnly = true;
            }
            if (!valueChanged)
            {
                Controller.valueChanged = false;
            }
        }

        /// <summary>
        /// Selects the base layout. Both radio states are set by hand, and ShiftType = 0 must be
        /// set before ChangeShiftLayout reads it. This runs only while rdoShift is enabled, and
        /// clicking the option that is already selected still runs the save question and the
        /// reload.
        /// </summary>
        private void rdoBase_Click(object sender, EventArgs e)
        {
            // 반복적인 진입 방지 
            if (rdoShift.Enabled)
            {
                this.rdoBase.Checked = true;
                this.rdoShift.Checked = false;
                ShiftType = 0;
                ChangeShiftLayout();
            }
            
        }

        /// <summary>
        /// Mirrors rdoBase_Click with ShiftType 1; its guard also tests rdoShift.Enabled.
        /// </summary>
        private void rdoShift_Click(object sender, EventArgs e)
        {
            // 반복적인 진입 방지 
            if (rdoShift.Enabled)
            {
                this.rdoBase.Checked = false;
                this.rdoShift.Checked = true;
                ShiftType = 1;
                ChangeShiftLayout();
            }
            
        }
    }
}
