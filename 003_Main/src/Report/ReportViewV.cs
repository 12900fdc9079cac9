/*
 * Shows one report in a read-only grid, with a side panel for the print title, a currency symbol,
 * a zero-value skip toggle and a clerk picker. One constructor sets type 0 and leaves loading to
 * ReportViewC, which fills the grid when the form is first shown. The other sets type 1 and binds
 * a given DataTable directly. For type 0, every refresh, print rewrite and cell format reads the
 * report kind again from the search view's report combo index, cast to RptCmdList, so that view
 * must stay open and keep its selection while this view is in use.
 */
namespace Main.Report
{
    using System;
    using System.Windows.Forms;
    using PrintDataGrid;
    using Common.Define;
    using Main.MainForm;
    using Main.Properties;
    using Main.BaseForm;
    using Main.AppLibrary;
    using BtnList = Common.Define.ConstDefine.BtnList;
    using RptCmdList = Common.Define.ConstDefine.RptCmdList;

    public class ReportViewV : BaseSplitPanelForm
    {
        private System.ComponentModel.IContainer components = null;
        public TextBox txtSymbol;
        public Label lblSymbol;
        public CheckBox chkZeroSkip;
        public DataGridView dgvList;
        public GroupBox grpClerk;
        public ComboBox cmbClerk;
        public Label lblTitleOfPrint;
        public TextBox txtPrintTitle;

        public MainFormV mainFormV;

        /// <summary>
        /// Built in both constructors with the main form's selectedEcr, so a register must already
        /// be selected when this view is created.
        /// </summary>
        private ReportViewC Controller;
        /// <summary>
        /// Provides the report kind through cmbRptList and is shown again when this view is closed
        /// with Back or Ctrl+Backspace.
        /// </summary>
        private ReportSearchV reportSearchV;

        /// <summary>
        /// Shown and CellFormatting act only when this is 0, so a data-table view gets no
        /// controller loading, zero skipping or symbol formatting.
        /// </summary>
        public int type; // 0 : reports , 1: data table reports

        /// <summary>
        /// Only the first constructor assigns these fields; the second creates its buttons without
        /// keeping them and without hover handlers.
        /// </summary>
        private Button Back;
        private Button Excel;
        private Button Print;
        private Button Help;
        private Button Home;

        /// <summary>
        /// Releases the designer container only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Places the grid in the fixed 520-wide Panel1 of the inherited splitContainer2 and the
        /// options in Panel2. It also wires the TextChanged, CheckedChanged, SelectedIndexChanged,
        /// CellFormatting and Shown handlers that drive the refresh logic below.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtSymbol = new System.Windows.Forms.TextBox();
            this.lblSymbol = new System.Windows.Forms.Label();
            this.chkZeroSkip = new System.Windows.Forms.CheckBox();
            this.dgvList = new System.Windows.Forms.DataGridView();
            this.grpClerk = new System.Windows.Forms.GroupBox();
            this.cmbClerk = new System.Windows.Forms.ComboBox();
            this.lblTitleOfPrint = new System.Windows.Forms.Label();
            this.txtPrintTitle = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.grpClerk.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.IsSplitterFixed = false;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.dgvList);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.txtPrintTitle);
            this.splitContainer2.Panel2.Controls.Add(this.lblTitleOfPrint);
            this.splitContainer2.Panel2.Controls.Add(this.grpClerk);
            this.splitContainer2.Panel2.Controls.Add(this.txtSymbol);
            this.splitContainer2.Panel2.Controls.Add(this.lblSymbol);
            this.splitContainer2.Panel2.Controls.Add(this.chkZeroSkip);
            this.splitContainer2.SplitterDistance = 520;
            // 
            // pnlMain
            // 
            this.pnlMain.Size = new System.Drawing.Size(784, 362);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Size = new System.Drawing.Size(784, 362);
            // 
            // txtSymbol
            // 
            this.txtSymbol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSymbol.Location = new System.Drawing.Point(198, 66);
            this.txtSymbol.MaxLength = 4;
            this.txtSymbol.Name = "txtSymbol";
            this.txtSymbol.Size = new System.Drawing.Size(80, 21);
            this.txtSymbol.TabIndex = 38;
            this.txtSymbol.TextChanged += new System.EventHandler(this.txtSymbol_TextChanged);
            // 
            // lblSymbol
            // 
            this.lblSymbol.AutoSize = true;
            this.lblSymbol.Location = new System.Drawing.Point(22, 68);
            this.lblSymbol.Name = "lblSymbol";
            this.lblSymbol.Size = new System.Drawing.Size(127, 15);
            this.lblSymbol.TabIndex = 37;
            this.lblSymbol.Text = "CURRENCY SYMBOL";
            // 
            // chkZeroSkip
            // 
            this.chkZeroSkip.AutoSize = true;
            this.chkZeroSkip.Location = new System.Drawing.Point(21, 95);
            this.chkZeroSkip.Name = "chkZeroSkip";
            this.chkZeroSkip.Size = new System.Drawing.Size(130, 19);
            this.chkZeroSkip.TabIndex = 36;
            this.chkZeroSkip.Text = "SKIP ZERO VALUE";
            this.chkZeroSkip.UseVisualStyleBackColor = true;
            this.chkZeroSkip.CheckedChanged += new System.EventHandler(this.chkZeroSkip_CheckedChanged);
            // 
            // dgvList
            // 
            this.dgvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvList.Location = new System.Drawing.Point(0, 0);
            this.dgvList.Name = "dgvList";
            this.dgvList.RowTemplate.Height = 23;
            this.dgvList.Size = new System.Drawing.Size(520, 323);
            this.dgvList.TabIndex = 0;
            this.dgvList.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvList_CellFormatting);
            // 
            // grpClerk
            // 
            this.grpClerk.Controls.Add(this.cmbClerk);
            this.grpClerk.Location = new System.Drawing.Point(21, 190);
            this.grpClerk.Name = "grpClerk";
            this.grpClerk.Size = new System.Drawing.Size(239, 53);
            this.grpClerk.TabIndex = 40;
            this.grpClerk.TabStop = false;
            this.grpClerk.Text = "SELECT CLERK";
            // 
            // cmbClerk
            // 
            this.cmbClerk.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClerk.FormattingEnabled = true;
            this.cmbClerk.Location = new System.Drawing.Point(13, 20);
            this.cmbClerk.Name = "cmbClerk";
            this.cmbClerk.Size = new System.Drawing.Size(214, 23);
            this.cmbClerk.TabIndex = 0;
            this.cmbClerk.SelectedIndexChanged += new System.EventHandler(this.cmbClerk_SelectedIndexChanged);
            // 
            // lblTitleOfPrint
            // 
            this.lblTitleOfPrint.AutoSize = true;
            this.lblTitleOfPrint.Location = new System.Drawing.Point(23, 8);
            this.lblTitleOfPrint.Name = "lblTitleOfPrint";
            this.lblTitleOfPrint.Size = new System.Drawing.Size(97, 15);
            this.lblTitleOfPrint.TabIndex = 41;
            this.lblTitleOfPrint.Text = "TITLE OF PRINT";
            // 
            // txtPrintTitle
            // 
            this.txtPrintTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPrintTitle.Location = new System.Drawing.Point(22, 26);
            this.txtPrintTitle.Name = "txtPrintTitle";
            this.txtPrintTitle.Size = new System.Drawing.Size(256, 21);
            this.txtPrintTitle.TabIndex = 42;
            // 
            // ReportViewV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 362);
            this.Name = "ReportViewV";
            this.Shown += new System.EventHandler(this.ReportViewV_Shown);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.grpClerk.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Builds a type 0 view; the grid is left empty here and is filled in ReportViewV_Shown.
        /// </summary>
        public ReportViewV(MainFormV _mainFormV, ReportInfo _rptInfo, ReportSearchV _reportSearchV)
        {
            InitializeComponent();

            this.mainFormV = _mainFormV;
            this.reportSearchV = _reportSearchV;
            Controller = new ReportViewC(this, mainFormV.selectedEcr, _rptInfo);
            this.type = 0;

            ThemeInfo.SetThemeAllControls(pnlMain);
            ThemeInfo.SetThemeDataGridView(dgvList);
            ThemeInfo.SetDataGridViewStyle(dgvList);

            // Print Control Buttons
            int x = 0;
            int y = 0;
            // x and y step so that Back, Excel and Print get positions (0,0), (1,0) and (2,0),
            // Help gets (3,0) and Home gets (3,1).
            Back = AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, BtnList.BTN_BACK, new EventHandler(this.btnBack_Click), btnBack_MouseEnter, btnBack_MouseLeave);
            Excel = AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, BtnList.BTN_EXCEL, new EventHandler(this.btnExcel_Click), btnExcel_MouseEnter, btnExcel_MouseLeave);
            Print = AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, BtnList.BTN_PRINT, new EventHandler(this.btnPrint_Click), btnPrint_MouseEnter, btnPrint_MouseLeave);
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, x, y++, BtnList.BTN_HELP, new EventHandler(this.btnHelp_Click), btnHelp_MouseEnter, btnHelp_MouseLeave);
            Home = AppLib_UI.CreateButtons(splitContainer1.Panel1, x, y++, BtnList.BTN_HOME, new EventHandler(this.btnHome_Click), btnHome_MouseEnter, btnHome_MouseLeave);

            dgvList.ReadOnly = true;
            dgvList.AllowUserToAddRows = false;
            dgvList.AllowUserToDeleteRows = false;
            dgvList.RowHeadersVisible = false;
            dgvList.AllowUserToResizeColumns = false;
            dgvList.AllowUserToResizeRows = false;
            dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvList.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // The clerk selector is shown only for clerk reports, which are the only ones
            // refreshed through UpdateClerkReport.
            grpClerk.Visible = _rptInfo.Report == RptCmdList.CLERK;

            // Colons and dashes are removed and spaces become underscores, so "12-34 56:78"
            // becomes "1234_5678".
            string rptName = _rptInfo.DateTime.Replace(":", "");
            rptName = rptName.Replace("-", "");
            rptName = rptName.Replace(" ", "_");

            // The title stays editable and is passed unchanged to the printer in btnPrint_Click.
            txtPrintTitle.Text = _rptInfo.Report + "_" + _rptInfo.Type + "_" + rptName;

            // The TextChanged handler is already wired, so a non-empty symbol here runs
            // RptSymbolZeroSkip before Shown has set Controller.DecimalPlace.
            this.txtSymbol.Text = Program.OptionsM.GetHomeCurrency(mainFormV.selectedEcr.StoreId, mainFormV.selectedEcr.RegId);
        }

        /// <summary>
        /// Builds a type 1 view over a ready DataTable, with no Excel button and no clerk selector.
        /// </summary>
        public ReportViewV(MainFormV _mainFormV, ReportInfo _rptInfo, System.Data.DataTable _dt, ReportSearchV _reportSearchV)
        {
            InitializeComponent();

            this.mainFormV = _mainFormV;
            this.reportSearchV = _reportSearchV;
            Controller = new ReportViewC(this, mainFormV.selectedEcr, _rptInfo);
            this.type = 1;

            ThemeInfo.SetThemeAllControls(pnlMain);
            ThemeInfo.SetThemeDataGridView(dgvList);
            ThemeInfo.SetDataGridViewStyle(dgvList);

            // Print Control Buttons
            int x = 0;
            int y = 0;
            AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, BtnList.BTN_BACK, new EventHandler(this.btnBack_Click));
            AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, BtnList.BTN_PRINT, new EventHandler(this.btnPrint_Click));
            AppLib_UI.CreateButtons(splitContainer1.Panel1, x, y++, BtnList.BTN_HELP, new EventHandler(this.btnHelp_Click));
            AppLib_UI.CreateButtons(splitContainer1.Panel1, x, y++, BtnList.BTN_HOME, new EventHandler(this.btnHome_Click));

            dgvList.ReadOnly = true;
            dgvList.AllowUserToAddRows = false;
            dgvList.AllowUserToDeleteRows = false;
            dgvList.RowHeadersVisible = false;
            dgvList.AllowUserToResizeColumns = false;
            dgvList.AllowUserToResizeRows = false;
            dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvList.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // Since Shown skips controller loading for type 1, this table stays the grid's only
            // content.
            dgvList.DataSource = _dt;
            grpClerk.Visible = false;
        }

        /// <summary>
        /// DecimalPlace must be set first, because RptSymbolZeroSkip builds its zero text from it.
        /// </summary>
        private void ReportViewV_Shown(object sender, EventArgs e)
        {
            Controller.DecimalPlace = Controller.GetDecimalPlace();
            if (type == 0)
            {
                Controller.UpdateComboBox();
                Controller.UpdateDgvList();
                // If the box was unchecked, CheckedChanged already runs RptSymbolZeroSkip here and
                // the next line runs it again. If the box was already checked, only the explicit
                // call runs.
                this.chkZeroSkip.Checked = true;
                RptSymbolZeroSkip();
            }
            this.Focus();
        }

        /// <summary>
        /// Centres the help window on the main form. For example, a left edge of 100 and a width of
        /// 800 give X = 100 + 400 = 500.
        /// </summary>
        private void HelpV_Show()
        {
            int positionX = MainFormV.CurrentLocationX + (MainFormV.CurrentWidth / 2);
            int positionY = MainFormV.CurrentLocationY + (MainFormV.CurrentHeight / 2);

            HelpV helpV = new HelpV(mainFormV.CurrentView.ToString(), positionX, positionY);
            helpV.Show();
        }

        #region Button Events

        /// <summary>
        /// Each button shows its plain image while hovered and the matching Col_ image otherwise.
        /// </summary>
        private void btnBack_MouseEnter(object sender, EventArgs e)
        {
            Back.Image = Resources.back;
        }

        private void btnBack_MouseLeave(object sender, EventArgs e)
        {
            Back.Image = Resources.Col_back;
        }

        private void btnExcel_MouseEnter(object sender, EventArgs e)
        {
            Excel.Image = Resources.excel;
        }

        private void btnExcel_MouseLeave(object sender, EventArgs e)
        {
            Excel.Image = Resources.Col_excel;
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

        private void btnHome_MouseEnter(object sender, EventArgs e)
        {
            Home.Image = Resources.home;
        }

        private void btnHome_MouseLeave(object sender, EventArgs e)
        {
            Home.Image = Resources.Col_home;
        }

        /// <summary>
        /// Same action as Ctrl+Backspace in ProcessCmdKey.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            this.Close();
            reportSearchV.Show();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The amount column is 3 for the six listed kinds and 2 for every other kind, matching
            // the column CellFormatting decorates.
            RptCmdList rptList = (RptCmdList)reportSearchV.cmbRptList.SelectedIndex;
            int cellIndex = 0;
            switch (rptList)
            {
                case RptCmdList.RPT_DEPT_Z:
                case RptCmdList.RPT_LIST_VOIDS:
                case RptCmdList.RPT_TONADV_NO_SKIP:
                case RptCmdList.RPT_TONADV_SWIZ:
                case RptCmdList.RPT_DEPT_ZERO_TABLE:
                case RptCmdList.RPT_DISC_DEP:
                    cellIndex = 3;
                    break;
                default:
                    cellIndex = 2;
                    break;
            }
            // PLU, clerk and clerk-PLU reports skip the cell rewriting and go straight to
            // printing.
            if (rptList != RptCmdList.RPT_CLRPLU && rptList != RptCmdList.PLU && rptList != RptCmdList.CLERK)
            {
                for (int row = 0; row < dgvList.RowCount; row++)
                {
                    // Rows hidden by the zero skip keep their values and are not moved to.
                    if (this.dgvList[cellIndex, row].Visible == true)
                    {
                        this.dgvList.CurrentCell = this.dgvList[cellIndex, row];
                        // Values containing "-" are written back as their string form with no
                        // symbol added.
                        if (dgvList[cellIndex, row].Value.ToString().Contains("-"))
                        {
                            dgvList[cellIndex, row].Value = string.Format("{0}", dgvList[cellIndex, row].Value);
                        }
                        else
                        {
                            // Remove CURRENCY SYMBOL ( MAKE BLANK TO CALCULATE VALUES )
                            if (this.txtSymbol.Text != "")
                            {
                                if (rptList == RptCmdList.PLU && dgvList[cellIndex, row].Value != System.DBNull.Value)
                                {
                                    dgvList[cellIndex, row].Value = dgvList[cellIndex, row].Value.ToString().Replace(txtSymbol.Text, "");
                                }
                            }
                            else
                            {
                                // With an empty symbol, each amount is replaced by its plain
                                // string form.
                                dgvList[cellIndex, row].Value = dgvList[cellIndex, row].Value.ToString();
                            }

                            // Concatenate CURRNECY SYMBOL
                            if (rptList == RptCmdList.RPT_LIST_DEPT || rptList == RptCmdList.RPT_DEPT)
                            {
                                // In the two department reports, row index 42 is written back as a
                                // string and the rest of the loop body is skipped.
                                if (row == 42)
                                {
                                    dgvList[cellIndex, row].Value = string.Format("{0}", dgvList[cellIndex, row].Value);
                                    continue;
                                }
                            }

                            if (rptList == RptCmdList.PLU && dgvList[cellIndex, row].Value != System.DBNull.Value)
                            {
                                dgvList[cellIndex, row].Value = string.Format("{0}{1}", txtSymbol.Text, dgvList[cellIndex, row].Value);
                            }
                        }
                    }
                }
            }
            // Prints the grid as it now stands, using the print title text box as the heading.
            PrintDGV.Print_DataGridView(dgvList, txtPrintTitle.Text);
        }

        /// <summary>
        /// Reachable only from type 0 views, since only the first constructor creates an Excel
        /// button.
        /// </summary>
        private void btnExcel_Click(object sender, EventArgs e)
        {
            Controller.ExportExcel();
        }

        private void btnHome_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpV_Show();
        }

        /// <summary>
        /// Toggling the box and editing the symbol both rerun the same refresh.
        /// </summary>
        private void chkZeroSkip_CheckedChanged(object sender, EventArgs e)
        {
            RptSymbolZeroSkip();
        }

        private void txtSymbol_TextChanged(object sender, EventArgs e)
        {
            RptSymbolZeroSkip();
        }

        /// <summary>
        /// Hides a row only when two cells both read as zero. For most reports these are columns 1
        /// and 2; for the six listed kinds they are columns 2 and 3. Clerk reports return before
        /// the grid is touched, and despite its name, the variable row holds the second column
        /// index.
        /// </summary>
        private void RptSymbolZeroSkip()
        {
            RptCmdList rptList = (RptCmdList)reportSearchV.cmbRptList.SelectedIndex;
            int amountColumn = 0;
            int row = 0;
            string amount;

            // The zero text follows the decimal places: 1 gives "0.0", 2 gives "0.00", 3 gives
            // "0.000", and any other value gives "0".
            if (Controller.DecimalPlace == 1)
            {
                amount = "0.0";
            }
            else if (Controller.DecimalPlace == 2)
            {
                amount = "0.00";
            }
            else if (Controller.DecimalPlace == 3)
            {
                amount = "0.000";
            }
            else
            {
                amount = "0";
            }

            switch (rptList)
            {
                case RptCmdList.RPT_DEPT_Z:
                case RptCmdList.RPT_LIST_VOIDS:
                case RptCmdList.RPT_TONADV_NO_SKIP:
                case RptCmdList.RPT_TONADV_SWIZ:
                case RptCmdList.RPT_DEPT_ZERO_TABLE:
                case RptCmdList.RPT_DISC_DEP:
                    amountColumn = 2;
                    row = 3;
                    break;
                case RptCmdList.CLERK:
                    return;
                default:
                    amountColumn = 1;
                    row = 2;
                    break;
            }

            // UPDATE GRID
            Controller.UpdateDgvList();

            if (chkZeroSkip.Checked)
            {
                // Skip Rows where Zero Values
                for (int dgvRow = 0; dgvRow < dgvList.Rows.Count; dgvRow++)
                {
                    // The first cell must read exactly "0" or "0.00", while the second may be "0"
                    // or the zero text. With two decimal places, a row with "0" and "0.00" is
                    // hidden, but a row with "0" and "0.000" stays visible.
                    if (dgvList[amountColumn, dgvRow].Value.ToString() == "0" || dgvList[amountColumn, dgvRow].Value.ToString() == "0.00")
                    {
                        if (dgvList[row, dgvRow].Value.ToString() == amount || dgvList[row, dgvRow].Value.ToString() == "0")
                        {
                            // The current cell is cleared before hiding a row, because a
                            // DataGridView throws if the row holding the current cell is made
                            // invisible; mono throws for the row at the binding's position, which
                            // moves to the last row (the total).
                            dgvList.CurrentCell = null;
                            BindingContext[dgvList.DataSource].Position = dgvList.RowCount - 1;
                            dgvList.Rows[dgvRow].Visible = false;
                        }
                    }
                }
            }
            else
            {
                // UPDATE GRID
                Controller.UpdateDgvList();
            }
        }

        /// <summary>
        /// When the search view's selection is CLERK, RptSymbolZeroSkip returns at once, so only
        /// UpdateClerkReport changes the grid.
        /// </summary>
        private void cmbClerk_SelectedIndexChanged(object sender, EventArgs e)
        {
            Controller.UpdateClerkReport();
            RptSymbolZeroSkip();
        }

        /// <summary>
        /// Changes only the displayed text, never the stored cell value, which is why
        /// btnPrint_Click rewrites cells itself before printing.
        /// </summary>
        private void dgvList_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (type == 0)
            {
                RptCmdList rptList = (RptCmdList)reportSearchV.cmbRptList.SelectedIndex;
                int val = 0;
                // Picks the amount column to decorate: 3 for the six listed kinds and 2 for the
                // rest. Clerk and clerk-PLU reports keep 0, but the next switch leaves their cells
                // unformatted anyway.
                switch (rptList)
                {
                    case RptCmdList.RPT_LIST_DEPT:
                        val = 2;
                        break;
                    case RptCmdList.RPT_CLRPLU:
                        break;
                    case RptCmdList.RPT_DISC_DEP:
                        val = 3;
                        break;
                    case RptCmdList.CLERK:
                        break;
                    case RptCmdList.RPT_DEPT_Z:
                        val = 3;
                        break;
                    case RptCmdList.RPT_LIST_VOIDS:
                        val = 3;
                        break;
                    case RptCmdList.RPT_TONADV_NO_SKIP:
                        val = 3;
                        break;
                    case RptCmdList.RPT_TONADV_SWIZ:
                        val = 3;
                        break;
                    case RptCmdList.RPT_DEPT_ZERO_TABLE:
                        val = 3;
                        break;
                    default:
                        val = 2;
                        break;
                }
                switch (rptList)
                {
                    case RptCmdList.CLERK:
                        break;
                    case RptCmdList.RPT_CLRPLU:
                        break;
                    default:
                        if (e.ColumnIndex == val)
                        {
                            // ROW == CURRENCY SYMBOL NOT INSERTED IN START OF VALUES.
                            if (txtSymbol.Text == "" || e.RowIndex == 42)
                            {
                                e.Value = string.Format("{0}", e.Value);
                                return;
                            }

                            // Values containing "-" lose any symbol text and are shown without a
                            // prefix.
                            if (e.Value.ToString().Contains("-"))
                            {
                                e.Value = e.Value.ToString().Replace(txtSymbol.Text, "");
                            }
                            else if (e.ColumnIndex == val && e.Value != System.DBNull.Value)
                            {
                                // The symbol is stripped before it is prefixed, so formatting the
                                // same cell again does not stack symbols. With "$", both "12.50"
                                // and "$12.50" show as "$12.50". The D0 specifier has no effect on
                                // a string argument.
                                e.Value = e.Value.ToString().Replace(txtSymbol.Text, "");
                                e.Value = string.Format("{0}{1:D0}", txtSymbol.Text, e.Value);
                            }
                        }
                        break;
                }
            }
        }

        #endregion

        #region Hot Keys

        /// <summary>
        /// F1 opens help but does not return, so the key still goes on to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                HelpV_Show();
            }

            // Removing only the Control flag lets Backspace and Ctrl+Backspace reach the same
            // case. Ctrl+Shift+Backspace keeps the Shift flag and matches nothing.
            Keys keyValue = keyData & ~Keys.Control;
            switch (keyValue)
            {
                case Keys.Back:
                    if ((keyData & Keys.Control) != 0)
                    {
                        this.Close();
                        reportSearchV.Show();
                        return true;
                    }
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion
    }
}
