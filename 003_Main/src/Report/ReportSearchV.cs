/*
 * Lists the stored reports of the register selected in the main form, and opens one. Choosing a
 * kind in the combo box or typing in the search box reruns UpdateList. UpdateList maps the kind to
 * its table through TableOf, queries the distinct report times and types for that store and
 * register, and binds them to the grid. A double click or Enter on a row calls OpenReport, which
 * builds the report's details from that row and shows a ReportViewV in this form's place. The
 * combo box index is used as the report kind throughout, so its items must follow the enum order.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CodeBureau;
using Common;
using Common.Define;
using Main.AppLibrary;
using Main.BaseForm;
using Main.MainForm;
using Main.Resources.Language;
using BtnList = Common.Define.ConstDefine.BtnList;

namespace Main.Report
{
    /// <summary>
    /// The reports read from the selected register: pick the report kind, narrow by date text, and
    /// open one (double click or Enter) in ReportViewV.
    /// </summary>
    public class ReportSearchV : BaseSplitPanelForm
    {
        public ComboBox cmbRptList = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(10, 10), Width = 250 };
        public TextBox txtSearch = new TextBox { Location = new Point(10, 45), Width = 250 };
        public DataGridView dgvList = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
        private readonly MainFormV mainFormV;
        private static readonly SQLiteDatabase db = SQLiteDatabase.getObject();

        public ReportSearchV(MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;
            // Items follow the order of RPTCMDLIST.Values. SelectedIndex is later cast straight to
            // RptCmdList, so the nth value must describe the kind numbered n.
            foreach (string desc in ReportUpC.RPTCMDLIST.Values) cmbRptList.Items.Add(desc);
            splitContainer2.Panel1.Controls.Add(cmbRptList);
            splitContainer2.Panel1.Controls.Add(txtSearch);
            splitContainer2.Panel2.Controls.Add(dgvList);
            ThemeInfo.SetThemeAllControls(pnlMain);
            int x = 0;
            AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, 0, BtnList.Home, (s, e) => mainFormV.ShowChildForm(MainFormV.FormList.Home));
            Program.EditViews.AddFavorite(splitContainer1.Panel1, x++, mainFormV);
            cmbRptList.SelectedIndexChanged += (s, e) => UpdateList();
            txtSearch.TextChanged += (s, e) => UpdateList();
            // RowIndex is -1 for a click on the column header, which opens nothing.
            dgvList.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) OpenReport(e.RowIndex); };
            dgvList.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && dgvList.CurrentRow != null) OpenReport(dgvList.CurrentRow.Index); };
            // Setting the index raises SelectedIndexChanged, so the handlers wired above fill the
            // grid once before the form is shown; mainFormV is already set by then.
            cmbRptList.SelectedIndex = (int)ConstDefine.RptCmdList.GROUP;
        }

        /// <summary>The table a report kind is kept in.</summary>
        public static string TableOf(ConstDefine.RptCmdList _report)
        {
            switch (_report)
            {
                case ConstDefine.RptCmdList.GROUP: return "TB_REP_GROUP";
                // These reports have a short alias in the enum too, which Enum.GetName may give instead.
                case ConstDefine.RptCmdList.FINANCIAL: return "TB_REP_FINANCIAL";
                case ConstDefine.RptCmdList.TIME: return "TB_REP_TIME";
                case ConstDefine.RptCmdList.STOCK: return "TB_REP_STOCK";
                case ConstDefine.RptCmdList.TRAIN_FINANCIAL: return "TB_REP_TRAIN_FINANCIAL";
                case ConstDefine.RptCmdList.MINIMUM_STOCK: return "TB_REP_MINIMUM_STOCK";
                case ConstDefine.RptCmdList.OPEN_TABLE_LIST: return "TB_REP_OPEN_TABLE";
                case ConstDefine.RptCmdList.BEST_PLU_SALE:
                case ConstDefine.RptCmdList.BEST_PLU_QTY:
                case ConstDefine.RptCmdList.WORST_PLU_SALE:
                // The four best/worst kinds share one name pattern and are told apart by the
                // kind's integer value, so a kind numbered n reads from TB_REP_BEST_WORST_n.
                case ConstDefine.RptCmdList.WORST_PLU_QTY: return "TB_REP_BEST_WORST_" + (int)_report;
                case ConstDefine.RptCmdList.EJ_COPY: return "TB_REP_EJ";
                case ConstDefine.RptCmdList.VOID_REPORT: return "TB_REP_VOID";
                default: return "TB_REP_" + Enum.GetName(typeof(ConstDefine.RptCmdList), _report);
            }
        }

        /// <summary>Lists the reports of the chosen kind (newest first) whose time contains the search text.</summary>
        public void UpdateList()
        {
            EcrInfo ecr = mainFormV.selectedEcr;
            string table = TableOf((ConstDefine.RptCmdList)cmbRptList.SelectedIndex);
            DataTable dt;
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
                using (SQLiteCommand cmd = new SQLiteCommand("SELECT DISTINCT DATE_TIME, TYPE FROM " + table + " WHERE STORE_ID = @s AND REG_ID = @r AND DATE_TIME LIKE @d ORDER BY DATE_TIME DESC", conn))
                {
                    cmd.Parameters.AddWithValue("@s", ecr.StoreId);
                    cmd.Parameters.AddWithValue("@r", ecr.RegId);
                    // The text is wrapped in % wildcards, so an empty box lists every report and
                    // "05" matches any DATE_TIME containing 05. A % or _ typed by the user also
                    // acts as a wildcard.
                    cmd.Parameters.AddWithValue("@d", "%" + txtSearch.Text + "%");
                    dt = new DataTable();
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd)) adapter.Fill(dt);
                }
            }
            catch (Exception)
            {
                // Any failure of the query leaves an empty table with the two expected columns, so
                // the header setup below still finds columns 0 and 1.
                dt = new DataTable();
                dt.Columns.Add("DATE_TIME");
                dt.Columns.Add("TYPE");
            }
            dgvList.DataSource = dt;
            dgvList.Columns[0].HeaderText = DescList.TIME;
            dgvList.Columns[0].Width = 200;
            dgvList.Columns[1].HeaderText = DescList.TYPE;
        }

        /// <summary>Opens the report of the given row in ReportViewV, in place of this screen.</summary>
        public ReportViewV OpenReport(int _row)
        {
            ConstDefine.RptCmdList report = (ConstDefine.RptCmdList)cmbRptList.SelectedIndex;
            // Column 0 holds DATE_TIME and column 1 holds TYPE, as selected in UpdateList. The
            // TYPE text must be the name of an RptType value, or Enum.Parse throws.
            ReportInfo info = ReportViewC.SetReportInfo(StringEnum.GetStringValue(report), dgvList[0, _row].Value.ToString());
            info.Type = (ConstDefine.RptType)Enum.Parse(typeof(ConstDefine.RptType), dgvList[1, _row].Value.ToString());
            ReportViewV view = new ReportViewV(mainFormV, info, this);
            view.TopLevel = false;
            view.FormBorderStyle = FormBorderStyle.None;
            view.Dock = DockStyle.Fill;
            // The view takes this form's place in the same parent container; this form is only
            // hidden, and it is passed to the view.
            Parent.Controls.Add(view);
            Hide();
            view.Show();
            view.BringToFront();
            return view;
        }
    }
}
