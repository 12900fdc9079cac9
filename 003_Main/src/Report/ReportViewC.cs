/*
 * Fills the DataGridView dgvList of a ReportViewV with one kind of register report at a time. It
 * formats the rows that a report-specific model class returns for the selected ECR's store and
 * register. UpdateDgvList picks the builder from rptInfo.Report. The financial and clerk builders
 * first run a PgmUpDown transfer over a CommC when no descriptions are stored locally, then bind
 * the data, add average or total rows and hide rows by fixed index. Amounts go through
 * ConvDecimalTtl with DecimalPlace and counts through ConvDecimalCnt, so DecimalPlace must hold
 * the intended value before a build. ExportExcel writes the grid to a CSV file named by
 * GetReportFileName, and SetReportInfo rebuilds a ReportInfo from such a name's prefix.
 */
namespace Main.Report
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using System.Data;
    using System.Resources;
    using System.IO;
    using System.Drawing;
    using Common.Define;
    using CodeBureau;
    using Main.AppLibrary;
    using Main.Communication;
    using Main.Program;
    using Main.Resources.Language;

    /// <summary>
    /// Each Update method sets View.dgvList.DataSource to a fresh DataTable, then calls
    /// CreateDgvColumn for each column index before reformatting cells in place.
    /// </summary>
    public class ReportViewC
    {
        /// <summary>
        /// StoreId and RegId key every model query. Model chooses the resource path for transfers,
        /// and CommType decides whether a connection is disposed afterwards.
        /// </summary>
        private MainForm.EcrInfo SelectedEcr;
        /// <summary>
        /// Its Report value selects the builder in UpdateDgvList. It is also passed to every
        /// SelectReport call and supplies the export file name.
        /// </summary>
        private ReportInfo rptInfo;
        /// <summary>
        /// Its dgvList, cmbClerk, txtSymbol and symbol controls are read and written here; it is
        /// null when the one-argument constructor is used.
        /// </summary>
        private ReportViewV View;

        /// <summary>
        /// Decimal places passed to ConvDecimalTtl for amount columns. No method here assigns it,
        /// so a caller sets it, for example from GetDecimalPlace.
        /// </summary>
        public int DecimalPlace { get; set; }

        /// <summary>
        /// Constructor for building reports; the view, register and report request are kept for all
        /// later calls.
        /// </summary>
        public ReportViewC(ReportViewV _view, MainForm.EcrInfo _selectedEcr, ReportInfo _rptInfo)
        {
            View = _view;
            rptInfo = _rptInfo;
            SelectedEcr = _selectedEcr;
        }
        /// <summary>
        /// Sets only the register and leaves View and rptInfo null. Only code that reads just
        /// SelectedEcr, such as GetDecimalPlace, can run on such an instance.
        /// </summary>
        public ReportViewC(MainForm.EcrInfo _selectedEcr)
        {
            SelectedEcr = _selectedEcr;
        }
        /// <summary>
        /// Acts for the clerk report only: refills cmbClerk with the DESC column of the clerk
        /// description table and selects the first entry. Other report kinds leave the combo
        /// untouched.
        /// </summary>
        public void UpdateComboBox()
        {
            string selectedData = string.Empty;
            if (rptInfo.Report == ConstDefine.RptCmdList.CLERK)
            {
                DataTable clkLog = ClerkReportM.SelectClkDescTable(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
                View.cmbClerk.Items.Clear();
                foreach (DataRow dr in clkLog.Rows)
                {
                    View.cmbClerk.Items.Add(dr["DESC"].ToString());
                }
                // Selecting index 0 needs at least one clerk row. The selected text is then copied
                // into the combo's Text so the displayed value matches the selection.
                View.cmbClerk.SelectedIndex = 0;
                selectedData = View.cmbClerk.SelectedItem.ToString();
                View.cmbClerk.Text = selectedData;
            }
        }
        /// <summary>
        /// BEST_V, BEST_Q, WORST_V and WORST_Q share one builder. A report kind without a case
        /// leaves the grid as it was.
        /// </summary>
        public void UpdateDgvList()
        {
            try
            {
                switch (rptInfo.Report)
                {
                    case ConstDefine.RptCmdList.FIN:
                        UpdateFinancialReport();
                        break;
                    case ConstDefine.RptCmdList.PLU:
                        UpdatePluReport();
                        break;
                    case ConstDefine.RptCmdList.TIM:
                        UpdateTimeReport();
                        break;
                    case ConstDefine.RptCmdList.STK:
                        UpdateStockReport();
                        break;
                    case ConstDefine.RptCmdList.CLERK:
                        UpdateClerkReport();
                        break;
                    case ConstDefine.RptCmdList.GROUP:
                        UpdateGroupReport();
                        break;
                    case ConstDefine.RptCmdList.TRN:
                        UpdateTrainFinancialReport();
                        break;
                    case ConstDefine.RptCmdList.MIN_STK:
                        UpdateMinStockReport();
                        break;
                    case ConstDefine.RptCmdList.BEST_V:
                    case ConstDefine.RptCmdList.BEST_Q:
                    case ConstDefine.RptCmdList.WORST_V:
                    case ConstDefine.RptCmdList.WORST_Q:
                        UpdateBestWorstReport();
                        break;
                    case ConstDefine.RptCmdList.EJ:
                        UpdateEjReport();
                        break;
                    case ConstDefine.RptCmdList.TABLE:
                        UpdateOpenTableReport();
                        break;
                    case ConstDefine.RptCmdList.VOID:
                        UpdateVoidReport();
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception from any builder is shown with its message and stack trace instead
                // of propagating, so the grid may be left partly built.
                MainForm.MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }
        /// <summary>
        /// Defaults to 2 when this register's options table has no rows. The value is returned, not
        /// stored in DecimalPlace.
        /// </summary>
        public int GetDecimalPlace()
        {
            int optNum = 6;
            int optDecPlace = 2;
            DataTable tblOptions = OptionsM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
            if (tblOptions.Rows.Count > 0)
            {
                // Reads option number 6 from the OPT_SYSTEM column of the same register's options.
                optDecPlace = OptionsM.GetOneData(SelectedEcr.StoreId, SelectedEcr.RegId, optNum, OptionsM.OptionsColumns.OPT_SYSTEM);
            }
            return optDecPlace;
        }
        /// <summary>
        /// Builds the financial report. It makes sure financial descriptions exist locally, selects
        /// the report rows and appends one blank row. It then formats counts and totals by fixed
        /// row index, turns the last two rows into Average and Grand Total, and hides fixed index
        /// ranges.
        /// </summary>
        public void UpdateFinancialReport()
        {
            DataTable tblLogoDesc = new DataTable();
            CommC commC = null;
            string path = AppLib_UI.GetResourcePath(SelectedEcr.Model);
            try
            {
                tblLogoDesc = LogoDescFinancialM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
                // With no stored descriptions, PgmUpDown runs in the UPLOAD direction over a new
                // CommC built on the model's finlogo.pgm resource before the report query. When
                // descriptions already exist, commC stays null.
                if (tblLogoDesc.Rows.Count == 0)
                {
                    LogoDescFinancialM.PgmUpDown(commC = new CommC(path + "/finlogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                }
                // The description table is then replaced by the report rows. If the transfer or
                // the query throws, the message is shown and the grid is built from whatever
                // tblLogoDesc holds at that point.
                tblLogoDesc = FinancialReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            }
            catch (Exception ex)
            {
                MainForm.MainFormV.ShowWarningMsg(ex.Message + "\r\n" + ex.StackTrace + "\r\n");
            }
            finally
            {
                // The connection is disposed only for the serial interface, and the empty catch
                // discards any exception raised here.
                try
                {
                    if (SelectedEcr.CommType == ConstDefine.CommInterface.SERIAL.ToString())
                    {
                        commC.Dispose();
                    }
                }
                catch
                {
                }
            }
            // The appended blank row becomes Grand Total. The row before it, the last one
            // returned, becomes Average.
            DataRow dr = tblLogoDesc.NewRow();
            tblLogoDesc.Rows.Add(dr);
            View.dgvList.DataSource = tblLogoDesc;
            int i = 0;

            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.DESCRIPTION, 270, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.TOTAL, 150, DataGridViewContentAlignment.MiddleRight);

            // Walks every row except the blank one. Each total is reformatted except row 42, whose
            // description instead gets " / " plus NONADD and " #" appended.
            for (int ri = 0; ri < View.dgvList.RowCount - 1; ri++)
            {
                if (ri != 42)
                {
                    View.dgvList[2, ri].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, ri].Value.ToString(), DecimalPlace);
                }
                else
                {
                    View.dgvList[0, ri].Value = View.dgvList[0, ri].Value + " / " + DescList.NONADD + " #";
                }
                // Only rows 0 to 2 and 70 to 76 have their counts passed through ConvDecimalCnt.
                // Other counts keep their raw text, so row 21's count reaches the average helpers
                // unformatted, while row 2's may carry separators.
                if (ri <= 2 ||
                    (ri >= 70 && ri <= 76))
                {
                    View.dgvList[1, ri].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[1, ri].Value.ToString());
                }
            }
            View.dgvList[0, View.dgvList.RowCount - 1].Value = DescList.GRAND_TOTAL;
            View.dgvList[1, View.dgvList.RowCount - 1].Value = "";
            // This copies the already formatted total of the last returned row into Grand Total.
            // It must run before that row's total is overwritten with the average, otherwise Grand
            // Total would show the average.
            View.dgvList[2, View.dgvList.RowCount - 1].Value = View.dgvList[2, View.dgvList.RowCount - 2].Value;

            View.dgvList[0, View.dgvList.RowCount - 2].Value = DescList.AVERAGE;
            // The average count divides row 2's count by row 21's count. The average total divides
            // row 21's total by row 21's count.
            View.dgvList[1, View.dgvList.RowCount - 2].Value = GetAverageCountFinRpt(View.dgvList[1, 2].Value.ToString(), View.dgvList[1, 21].Value.ToString());
            View.dgvList[2, View.dgvList.RowCount - 2].Value = GetAverageTotalFinRpt(View.dgvList[2, 21].Value.ToString(), View.dgvList[1, 21].Value.ToString());

            // WinForms refuses to make the row at the CurrencyManager's current position invisible
            // while the grid is bound. Binding is therefore suspended around the hiding loop and
            // resumed afterwards.
            CurrencyManager cm = (CurrencyManager)View.dgvList.BindingContext[View.dgvList.DataSource];
            // Mono will not hide the row at the binding's position even while binding is
            // suspended, so the position moves to Grand Total, which stays visible.
            cm.Position = View.dgvList.RowCount - 1;
            cm.SuspendBinding();
            for (int ri = 0; ri < View.dgvList.RowCount - 1; ri++)
            {
                // Hides rows 0 to 2, 69 to 80, row 83, and every row from 87 up to the third-last.
                // With enough rows, the Average and Grand Total rows stay visible.
                if ((ri >= 0 && ri <= 2) ||
                    (ri >= 69 && ri <= 80) ||
                    ri == 83 ||
                    (ri >= 87 && ri <= View.dgvList.RowCount - 3))
                    View.dgvList.Rows[ri].Visible = false;
            }
            cm.ResumeBinding();
        }
        /// <summary>
        /// Average items per sale is the adjusted count divided by the net-sale count. It is
        /// returned as a plain integer when the division is exact, otherwise as two cut-down
        /// decimals with the separator removed and passed to ConvDecimalCnt.
        /// </summary>
        public string GetAverageCountFinRpt(string _adjstTtlCount, string _netsaleCount)
        {
            double dTemp1 = 0;
            string result = "";
            // Inputs may already be formatted with a "." separator, and the adjusted count with a
            // "," one. Removing them gives back the raw integer, e.g. "1.234" or "1,234" becomes 1234.
            string adjstTtlCount = _adjstTtlCount.Replace(".", "").Replace(",", "");
            // Only "." separators are removed from the net-sale count before parsing.
            string netsaleCount = _netsaleCount.Contains(".") ? _netsaleCount.Replace(".", "") : _netsaleCount;
            long lAdjstTtlCount = Convert.ToInt64(adjstTtlCount);
            long lNetsaleCount = Convert.ToInt64(netsaleCount);
            // A zero in either count returns "0" before any division takes place.
            if (lAdjstTtlCount == 0 || lNetsaleCount == 0)
            {
                return "0";
            }
            dTemp1 = (double)lAdjstTtlCount / (double)lNetsaleCount;
            // Subtracting 0.005 before two-decimal formatting cuts the value down instead of
            // rounding it up. For example, 5 / 3 = 1.6667 becomes 1.6617 and formats as "1.66",
            // not "1.67". The "#" pattern drops the leading zero, so 2 / 3 gives ".66".
            string sTemp1 = string.Format("{0:#.00}", dTemp1 - 0.005);
            // The decimal separator follows the current culture, so whichever of "." or ","
            // appears is removed; "1.66" becomes "166". Otherwise any spaces are stripped.
            if (sTemp1.Contains(".")) { result = sTemp1.Replace(".", ""); }
            else if (sTemp1.Contains(",")) { result = sTemp1.Replace(",", ""); }
            else { result = sTemp1.Replace(" ", ""); }

            // An exact division, such as 6 / 3, returns "2" directly from the integer part, with
            // no separator handling.
            if (lAdjstTtlCount % lNetsaleCount == 0)
                return string.Format("{0}", (int)dTemp1);
            else
                return AppLib_UI.ConvDecimalCnt(result.ToString());
        }
        /// <summary>
        /// Average sale = net-sale total / net-sale count, truncated to a whole number of minor
        /// units. For example, 1000 / 3 gives 333 before ConvDecimalTtl formats it with DecimalPlace places.
        /// </summary>
        public string GetAverageTotalFinRpt(string _netsaleTtl, string _netsaleCount)
        {
            double dTempTotal = 0;
            // The formatted total loses its "." and "," separators, e.g. "1,000.00" becomes 100000.
            string netsaleTtl = _netsaleTtl.Replace(".", "").Replace(",", "");
            string netsaleCount = _netsaleCount.Contains(".") ? _netsaleCount.Replace(".", "") : _netsaleCount;
            // When a symbol is typed in txtSymbol, it is stripped from both strings so that values
            // formatted with it still parse as integers.
            if (View.txtSymbol.Text != "")
            {
                netsaleTtl = netsaleTtl.Replace(View.txtSymbol.Text, "");
                netsaleCount = netsaleCount.Replace(View.txtSymbol.Text, "");
            }
            long lNetsaleTtl = Convert.ToInt64(netsaleTtl);
            long lNetsaleCount = Convert.ToInt64(netsaleCount);
            // A zero total or zero count returns "0" before the division.
            if (lNetsaleTtl == 0 || lNetsaleCount == 0)
            {
                return "0";
            }
            dTempTotal = Math.Truncate((double)lNetsaleTtl / (double)lNetsaleCount);
            return AppLib_UI.ConvDecimalTtl(dTempTotal.ToString(), DecimalPlace);
        }
        /// <summary>
        /// Same build as UpdateFinancialReport, with the same row indexes, but the rows come from
        /// TrainFinancialReportM.
        /// </summary>
        public void UpdateTrainFinancialReport()
        {
            DataTable tblLogoDesc = new DataTable();
            CommC commC = null;
            string path = AppLib_UI.GetResourcePath(SelectedEcr.Model);
            try
            {
                tblLogoDesc = LogoDescFinancialM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
                if (tblLogoDesc.Rows.Count == 0)
                {
                    LogoDescFinancialM.PgmUpDown(commC = new CommC(path + "/finlogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                }
                tblLogoDesc = TrainFinancialReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            }
            catch (Exception ex)
            {
                // Unlike the financial report, a failure here shows only the exception message,
                // without the stack trace.
                MainForm.MainFormV.ShowErrorMsg(ex.Message);
            }
            finally
            {
                try
                {
                    if (SelectedEcr.CommType == ConstDefine.CommInterface.SERIAL.ToString())
                    {
                        commC.Dispose();
                    }
                }
                catch
                {
                }
            }
            DataRow dr = tblLogoDesc.NewRow();
            tblLogoDesc.Rows.Add(dr);
            View.dgvList.DataSource = tblLogoDesc;
            int i = 0;

            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.DESCRIPTION, 270, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.TOTAL, 150, DataGridViewContentAlignment.MiddleRight);

            for (int ri = 0; ri < View.dgvList.RowCount - 1; ri++)
            {
                if (ri != 42)
                {
                    View.dgvList[2, ri].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, ri].Value.ToString(), DecimalPlace);
                }
                else
                {
                    View.dgvList[0, ri].Value = View.dgvList[0, ri].Value + " / " + DescList.NONADD + " #";
                }
                if (ri <= 2 ||
                    (ri >= 70 && ri <= 76))
                {
                    View.dgvList[1, ri].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[1, ri].Value.ToString());
                }
            }
            View.dgvList[0, View.dgvList.RowCount - 1].Value = DescList.GRAND_TOTAL;
            View.dgvList[1, View.dgvList.RowCount - 1].Value = "";
            View.dgvList[2, View.dgvList.RowCount - 1].Value = View.dgvList[2, View.dgvList.RowCount - 2].Value;

            View.dgvList[0, View.dgvList.RowCount - 2].Value = DescList.AVERAGE;
            View.dgvList[1, View.dgvList.RowCount - 2].Value = GetAverageCountFinRpt(View.dgvList[1, 2].Value.ToString(), View.dgvList[1, 21].Value.ToString());
            View.dgvList[2, View.dgvList.RowCount - 2].Value = GetAverageTotalFinRpt(View.dgvList[2, 21].Value.ToString(), View.dgvList[1, 21].Value.ToString());

            CurrencyManager cm = (CurrencyManager)View.dgvList.BindingContext[View.dgvList.DataSource];
            // Mono will not hide the row at the binding's position even while binding is
            // suspended, so the position moves to Grand Total, which stays visible.
            cm.Position = View.dgvList.RowCount - 1;
            cm.SuspendBinding();
            for (int ri = 0; ri < View.dgvList.RowCount - 1; ri++)
            {
                if ((ri >= 0 && ri <= 2) ||
                    (ri >= 69 && ri <= 80) ||
                    ri == 83 ||
                    (ri >= 87 && ri <= View.dgvList.RowCount - 3))
                    View.dgvList.Rows[ri].Visible = false;
            }
            cm.ResumeBinding();
        }
        /// <summary>
        /// The time report's rows arrive complete, including their own last total row, so no blank
        /// row is appended. The columns are description, count, total and rate.
        /// </summary>
        public void UpdateTimeReport()
        {
            double dTemp1 = 0;
            DataTable tblLogoDesc = TimeReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            View.dgvList.DataSource = tblLogoDesc;
            int i = 0;

            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.DESCRIPTION, 160, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.TOTAL, 130, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.RATE, 130, DataGridViewContentAlignment.MiddleRight);

            for (int ri = 0; ri < View.dgvList.RowCount; ri++)
            {
                View.dgvList[2, ri].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, ri].Value.ToString(), DecimalPlace);
                // A rate containing "," is parsed as a double under the current culture and
                // truncated to a whole number, then formatted with 2 places. Any other rate text
                // is formatted with 2 places directly.
                if (View.dgvList[3, ri].Value.ToString().Contains(","))
                {
                    double tempPercent = System.Convert.ToDouble(View.dgvList[3, ri].Value.ToString());
                    dTemp1 = Math.Truncate(tempPercent);
                    View.dgvList[3, ri].Value = AppLib_UI.ConvDecimalTtl(dTemp1.ToString(), 2);
                }
                else
                {
                    View.dgvList[3, ri].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[3, ri].Value.ToString(), 2);
                }
                // "%" is appended to every rate, including the last row's, before that last rate
                // is cleared below.
                View.dgvList[3, ri].Value = View.dgvList[3, ri].Value + "%";
            }
            View.dgvList[3, View.dgvList.RowCount - 1].Value = ""; // total의 경우 total로 계산해서 setting된 값 제거
        }
        /// <summary>
        /// Builds the PLU report. It appends a blank total row, sums the raw values of two columns
        /// across all other rows, then formats each row and fills the total row.
        /// </summary>
        public void UpdatePluReport()
        {
            long lTotalCount = 0;
            long lTotalTotal = 0;
            DataTable tblLogoDesc = PluReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            DataRow dr = tblLogoDesc.NewRow();
            tblLogoDesc.Rows.Add(dr);
            View.dgvList.DataSource = tblLogoDesc;
            int i = 0;

            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.DESCRIPTION, 170, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.CODE, 100, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.TOTAL, 150, DataGridViewContentAlignment.MiddleRight);

            for (int ri = 0; ri < View.dgvList.RowCount - 1; ri++)
            {
                // Both cells are summed before they are overwritten with formatted text, because
                // Convert.ToInt64 needs the raw value. Column 3's sum goes into lTotalCount and
                // column 2's into lTotalTotal.
                lTotalCount += Convert.ToInt64(View.dgvList[3, ri].Value);
                lTotalTotal += Convert.ToInt64(View.dgvList[2, ri].Value);
                View.dgvList[3, ri].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[3, ri].Value.ToString(), DecimalPlace);
                View.dgvList[2, ri].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[2, ri].Value.ToString());
            }
            // Each sum is written back to the column it came from: column 2 through ConvDecimalCnt
            // and column 3 through ConvDecimalTtl.
            View.dgvList[0, View.dgvList.RowCount - 1].Value = DescList.TOTAL;
            View.dgvList[2, View.dgvList.RowCount - 1].Value = AppLib_UI.ConvDecimalCnt(lTotalTotal.ToString());
            View.dgvList[3, View.dgvList.RowCount - 1].Value = AppLib_UI.ConvDecimalTtl(lTotalCount.ToString(), DecimalPlace);
        }
        /// <summary>
        /// Built the same way as the time report, but from DayReportM rows. Here a rate containing
        /// "," is converted to double straight from the cell value.
        /// </summary>
        public void UpdateDayReport()
        {
            double dTemp1 = 0;
            DataTable tblLogoDesc = DayReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            View.dgvList.DataSource = tblLogoDesc;
            int i = 0;

            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.DESCRIPTION, 160, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.TOTAL, 130, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.RATE, 130, DataGridViewContentAlignment.MiddleRight);

            for (int ri = 0; ri < View.dgvList.RowCount; ri++)
            {
                View.dgvList[2, ri].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, ri].Value.ToString(), DecimalPlace);
                if (View.dgvList[3, ri].Value.ToString().Contains(","))
                {
                    double tempPercent = System.Convert.ToDouble(View.dgvList[3, ri].Value);
                    dTemp1 = Math.Truncate(tempPercent);
                    View.dgvList[3, ri].Value = AppLib_UI.ConvDecimalTtl(dTemp1.ToString(), 2);
                }
                else
                {
                    View.dgvList[3, ri].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[3, ri].Value.ToString(), 2);
                }
                View.dgvList[3, ri].Value = View.dgvList[3, ri].Value + "%";
            }
            View.dgvList[3, View.dgvList.RowCount - 1].Value = ""; // total의 경우 total로 계산해서 setting된 값 제거
        }
        /// <summary>
        /// The stock report shows description, code and count. Only the count column is
        /// reformatted, and no total row is added.
        /// </summary>
        public void UpdateStockReport()
        {
            DataTable tblLogoDesc = StockReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            View.dgvList.DataSource = tblLogoDesc;
            int i = 0;

            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.DESCRIPTION, 270, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.CODE, 150, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            for (int ri = 0; ri < View.dgvList.RowCount; ri++)
            {
                View.dgvList[2, ri].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[2, ri].Value.ToString());
            }
        }

        /// <summary>
        /// Laid out and formatted like the stock report, but the rows come from
        /// MinimumStockReportM.
        /// </summary>
        public void UpdateMinStockReport()
        {
            DataTable tblLogoDesc = MinimumStockReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            View.dgvList.DataSource = tblLogoDesc;
            int i = 0;

            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.DESCRIPTION, 270, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.CODE, 150, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);

            for (int ri = 0; ri < View.dgvList.RowCount; ri++)
            {
                View.dgvList[2, ri].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[2, ri].Value.ToString());
            }
        }

        /// <summary>
        /// Builds the clerk report for the clerk selected in cmbClerk. The clerk's report rows come
        /// first, then a header row, one row per PLU row for that clerk, and a total row. Fixed
        /// index ranges of the clerk section are hidden.
        /// </summary>
        public void UpdateClerkReport()
        {
            // The combo's selected index, not its text, is passed to both clerk queries.
            int cbIndex = View.cmbClerk.SelectedIndex;

            DataTable tblLogoDesc = null;
            CommC commC = null;
            string path = AppLib_UI.GetResourcePath(SelectedEcr.Model);
            try
            {
                tblLogoDesc = LogoDescClerkM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
                // With no stored clerk descriptions, clklogo.pgm is transferred first and a serial
                // connection is disposed straight away. A disposal failure is shown in a message
                // box rather than stopping the build.
                if (tblLogoDesc.Rows.Count == 0)
                {
                    LogoDescClerkM.PgmUpDown(commC = new CommC(path + "/clklogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);

                    try
                    {
                        if (SelectedEcr.CommType == ConstDefine.CommInterface.SERIAL.ToString())
                        {
                            commC.Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                // The selected clerk's report rows replace the description table; a failure shows
                // only the exception message.
                tblLogoDesc = ClerkReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, cbIndex, rptInfo);
            }
            catch (Exception ex)
            {
                MainForm.MainFormV.ShowErrorMsg(ex.Message);
            }
            // When no PLU data is stored for the register, plu.pgm is transferred the same way
            // before the clerk's PLU rows are selected.
            if (!PluC.IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                string resourcePath = AppLib_UI.GetResourcePath(SelectedEcr.Model);
                PluM.PgmUpDown(commC = new CommC(resourcePath + "/plu.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);

                try
                {
                    if (SelectedEcr.CommType == ConstDefine.CommInterface.SERIAL.ToString())
                    {
                        commC.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            DataTable pluCode = ClerkReportM.SelectClkRepPluCode(SelectedEcr.StoreId, SelectedEcr.RegId, cbIndex, rptInfo);
            int j = 0;
            int i;
            // Adds pluCode.Rows.Count + 2 blank rows: one header, one per PLU row and one total.
            // With 80 report rows and 5 PLU rows, the grid has 87 rows.
            for (i = 0; i < pluCode.Rows.Count + 2; i++)
            {
                DataRow dr = tblLogoDesc.NewRow();
                tblLogoDesc.Rows.Add(dr);
            }
            View.dgvList.DataSource = tblLogoDesc;
            int k = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, k++, DescList.DESCRIPTION, 265, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, k++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, k++, DescList.TOTAL, 150, DataGridViewContentAlignment.MiddleRight);

            // tempStopPoint is the number of rows the clerk query returned, 80 in that example.
            // Only those rows get total formatting.
            int tempStopPoint = View.dgvList.RowCount - (pluCode.Rows.Count + 2);

            for (i = 0; i < tempStopPoint; i++)
            {
                View.dgvList[2, i].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, i].Value.ToString(), DecimalPlace);
                // Within that range, only rows 58 and 59 also have their counts formatted; j
                // counts the rows walked.
                if (i == 58 || i == 59)
                    View.dgvList[1, i].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[1, i].Value.ToString());
                j++;
            }
            // After the loop, j equals tempStopPoint, so the right-aligned header goes into the
            // first added row, index 80 in the example.
            View.dgvList[0, j].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            View.dgvList[0, j].Value = "●   " + DescList.CLERK + " " + DescList.PLU + " " + DescList.REPORT + "   ●";
            j++;
            long lCount = 0;
            long lTotal = 0;
            // PLU rows fill indices 81 to 85 in the example, taking pluCode row i - j. Counts and
            // totals are summed as raw integers, and the last row, 86, receives those sums.
            for (i = j; i < View.dgvList.Rows.Count - 1; i++)
            {
                DataRow dr = pluCode.Rows[i - j];
                if (dr[0].ToString() != null)
                {
                    lCount += Convert.ToInt64(dr[1]);
                    lTotal += Convert.ToInt64(dr[2]);
                    View.dgvList[0, i].Value = dr[0].ToString();
                    View.dgvList[1, i].Value = AppLib_UI.ConvDecimalCnt(dr[1].ToString());
                    View.dgvList[2, i].Value = AppLib_UI.ConvDecimalTtl(dr[2].ToString(), DecimalPlace);
                }
            }
            View.dgvList[0, View.dgvList.RowCount - 1].Value = DescList.TOTAL;
            View.dgvList[1, View.dgvList.RowCount - 1].Value = AppLib_UI.ConvDecimalCnt(lCount.ToString());
            View.dgvList[2, View.dgvList.RowCount - 1].Value = AppLib_UI.ConvDecimalTtl(lTotal.ToString(), DecimalPlace);

            // Binding is suspended for the same reason as in the financial report: the
            // CurrencyManager's current row cannot be hidden while bound.
            CurrencyManager cm = (CurrencyManager)View.dgvList.BindingContext[View.dgvList.DataSource];

            cm.SuspendBinding();
            for (i = 0; i < View.dgvList.RowCount; i++)
            {
                // Hides rows 57 to 64, row 66, and rows 70 up to the last clerk-query row. The
                // header, PLU and total rows lie past that range.
                if ((i >= 57 && i <= 64) || 
                    (i == 66) || 
                    (i >= 70 && i <= tempStopPoint - 1))
                    View.dgvList.Rows[i].Visible = false;
                if (View.dgvList[0, i].Value == (object)"")
                    View.dgvList.Rows[i].Visible = false;
            }
            cm.ResumeBinding();
        }
        /// <summary>
        /// The group report appends a blank total row. Column 2 sums into lTotalCount and column 1
        /// into lTotalTotal, both read before formatting, and each sum goes back to its own column.
        /// </summary>
        public void UpdateGroupReport()
        {
            long lTotalCount = 0;
            long lTotalTotal = 0;
            DataTable tblLogoDesc = GroupReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            DataRow dr = tblLogoDesc.NewRow();
            tblLogoDesc.Rows.Add(dr);
            View.dgvList.DataSource = tblLogoDesc;
            int i = 0;

            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.DESCRIPTION, 270, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.TOTAL, 150, DataGridViewContentAlignment.MiddleRight);

            for (int ri = 0; ri < View.dgvList.RowCount - 1; ri++)
            {
                lTotalCount += Convert.ToInt64(View.dgvList[2, ri].Value);
                lTotalTotal += Convert.ToInt64(View.dgvList[1, ri].Value);
                View.dgvList[2, ri].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, ri].Value.ToString(), DecimalPlace);
                View.dgvList[1, ri].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[1, ri].Value.ToString());
            }
            View.dgvList[0, View.dgvList.RowCount - 1].Value = DescList.TOTAL;
            View.dgvList[1, View.dgvList.RowCount - 1].Value = AppLib_UI.ConvDecimalCnt(lTotalTotal.ToString());
            View.dgvList[2, View.dgvList.RowCount - 1].Value = AppLib_UI.ConvDecimalTtl(lTotalCount.ToString(), DecimalPlace);
        }

        /// <summary>
        /// Rows come from MixMatchReportM under quantity and amount columns. Both columns are
        /// summed raw into the total row, but only amounts are reformatted; the quantity total is
        /// written as plain text.
        /// </summary>
        public void UpdateMnmReport()
        {
            long lTotalCount = 0;
            long lTotalTotal = 0;
            DataTable tblLogoDesc = MixMatchReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            DataRow dr = tblLogoDesc.NewRow();
            tblLogoDesc.Rows.Add(dr);
            View.dgvList.DataSource = tblLogoDesc;
            int i = 0;

            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.DESCRIPTION, 270, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.QUANTITY, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.AMOUNT, 150, DataGridViewContentAlignment.MiddleRight);

            for (int ri = 0; ri < View.dgvList.RowCount - 1; ri++)
            {
                lTotalCount += Convert.ToInt64(View.dgvList[1, ri].Value);
                lTotalTotal += Convert.ToInt64(View.dgvList[2, ri].Value);
                View.dgvList[2, ri].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, ri].Value.ToString(), DecimalPlace);
            }
            View.dgvList[0, View.dgvList.RowCount - 1].Value = DescList.TOTAL;
            View.dgvList[1, View.dgvList.RowCount - 1].Value = lTotalCount.ToString();
            View.dgvList[2, View.dgvList.RowCount - 1].Value = AppLib_UI.ConvDecimalTtl(lTotalTotal.ToString(), DecimalPlace);
        }

        /// <summary>
        /// Counts are left as returned and only totals go through ConvDecimalTtl; no total row is
        /// added.
        /// </summary>
        public void UpdateVoidReport()
        {
            DataTable tblLogoDesc = VoidReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            View.dgvList.DataSource = tblLogoDesc;
            int i = 0;

            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.DESCRIPTION, 270, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.TOTAL, 150, DataGridViewContentAlignment.MiddleRight);

            for (int ri = 0; ri < View.dgvList.RowCount; ri++)
            {
                View.dgvList[2, ri].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, ri].Value.ToString(), DecimalPlace);
            }
        }
        /// <summary>
        /// Shared by the four best and worst report kinds, with rptInfo passed on unchanged. Count
        /// and total are reformatted in place.
        /// </summary>
        public void UpdateBestWorstReport()
        {
            DataTable tblLogoDesc = BestWorstReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            View.dgvList.DataSource = tblLogoDesc;
            int i = 0;

            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.DESCRIPTION, 170, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.CODE, 100, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.TOTAL, 150, DataGridViewContentAlignment.MiddleRight);

            for (int ri = 0; ri < View.dgvList.RowCount; ri++)
            {
                View.dgvList[3, ri].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[3, ri].Value.ToString(), DecimalPlace);
                View.dgvList[2, ri].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[2, ri].Value.ToString());
            }
        }

        /// <summary>
        /// Shows clerk number, clerk description, check number and amount; only the amount is
        /// reformatted.
        /// </summary>
        public void UpdateOpenTableReport()
        {
            DataTable tblLogoDesc = OpenTableReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            View.dgvList.DataSource = tblLogoDesc;
            int i = 0;

            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.CLERK + " #", 70, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.CLERK + " " + DescList.DESCRIPTION, 210, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.CHECK + " #", 70, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.AMOUNT, 150, DataGridViewContentAlignment.MiddleRight);

            for (int ri = 0; ri < View.dgvList.RowCount; ri++)
            {
                View.dgvList[3, ri].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[3, ri].Value.ToString(), DecimalPlace);
            }
        }
        /// <summary>
        /// The EJ report shows one wide column of printed lines in a monospace font, with the
        /// symbol and zero-skip controls hidden. No amounts are reformatted.
        /// </summary>
        public void UpdateEjReport()
        {
            DataTable tblLogoDesc = EjReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            View.dgvList.DataSource = tblLogoDesc;
            View.lblSymbol.Visible = false;
            View.txtSymbol.Visible = false;
            View.chkZeroSkip.Visible = false;
            View.dgvList.Font = new System.Drawing.Font("Consolas", (float)9);
            int i = 0;

            AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.EJ_PRINTING, 500, DataGridViewContentAlignment.MiddleLeft);

            for (int ri = 0; ri < View.dgvList.RowCount; ri++)
            {
                // Each "~" in a printed line is replaced by a space before display.
                string taxSplitCheck = View.dgvList[0, ri].Value.ToString().Replace("~", " ");
                View.dgvList[0, ri].Value = taxSplitCheck;
            }
        }


        /// <summary>
        /// Writes the grid as a CSV file into a REPORT folder under a fixed application folder in
        /// the user's Personal folder. The path is nested by store description, then register
        /// description, and the folder is created when missing.
        /// </summary>
        public void ExportExcel()
        {
            string resPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + '\\' + "eSpresso" + '\\';
            string storeDesc = View.mainFormV.selectedEcr.StoreDesc;
            string regDesc = View.mainFormV.selectedEcr.RegDesc;
            string reportPath = resPath + storeDesc + '\\' + regDesc + '\\' + "REPORT" + '\\';
            DirectoryInfo di;
            try
            {
                di = new DirectoryInfo(reportPath);
                if (!di.Exists)
                {
                    di.Create();
                }
            }
            catch (Exception ex)
            {
                // If the folder cannot be created, the error is shown, but the export is still
                // attempted at the same path.
                MainForm.MainFormV.ShowErrorMsg(ex.Message);
            }

            string fileName = GetReportFileName(rptInfo) + ".csv";
            // The txtSymbol text is passed to ExportDgvToCsv along with the grid and the full .csv
            // path.
            AppLib_UI.ExportDgvToCsv(View.dgvList, 0, reportPath + fileName, View.txtSymbol.Text);
        }
        /// <summary>
        /// Joins the report's string value, its type and its DateTime with "_". In the DateTime,
        /// ":" and "-" are removed and spaces become "_", so "YYYY-MM-DD hh:mm" becomes
        /// "YYYYMMDD_hhmm". The values are read from the rptInfo field.
        /// </summary>
        public string GetReportFileName(ReportInfo _rptInfo)
        {
            string fileName = StringEnum.GetStringValue(rptInfo.Report);
            string searchData = rptInfo.DateTime.Replace(":", "");
            searchData = searchData.Replace("-", "");
            searchData = searchData.Replace(" ", "_");
            fileName = fileName + "_" + rptInfo.Type + "_" + searchData;
            return fileName;
        }
        /// <summary>
        /// 파일명으로 ReportInfo를 리턴한다.
        /// </summary>
        /// <param name="_fileName">파일명(FIN~, TIM~ 등)</param>
        /// <param name="_dataTime">dgvList.Row[1]에서 얻는다</param>
        public static ReportInfo SetReportInfo(string _fileName, string _dataTime)
        {
            // The first three characters of the name choose the report, so a name shorter than
            // three characters throws. Type is X for every matched prefix, and an unmatched prefix
            // leaves the new ReportInfo at its defaults.
            ReportInfo rptInfo = new ReportInfo();
            string reportType = _fileName.Substring(0, 3);  // FIN, TIM, PLU, CLK, GRP, STK
            switch (reportType)
            {
                case "FIN": rptInfo.Report = ConstDefine.RptCmdList.FIN; rptInfo.Type = ConstDefine.RptType.X; break;
                case "TIM": rptInfo.Report = ConstDefine.RptCmdList.TIM; rptInfo.Type = ConstDefine.RptType.X; break;
                case "PLU": rptInfo.Report = ConstDefine.RptCmdList.PLU; rptInfo.Type = ConstDefine.RptType.X; break;
                case "CLK": rptInfo.Report = ConstDefine.RptCmdList.CLERK; rptInfo.Type = ConstDefine.RptType.X; break;
                case "GRP": rptInfo.Report = ConstDefine.RptCmdList.GROUP; rptInfo.Type = ConstDefine.RptType.X; break;
                case "STK": rptInfo.Report = ConstDefine.RptCmdList.STK; rptInfo.Type = ConstDefine.RptType.X; break;
                case "TRN": rptInfo.Report = ConstDefine.RptCmdList.TRN; rptInfo.Type = ConstDefine.RptType.X; break;
                case "MIN": rptInfo.Report = ConstDefine.RptCmdList.MIN_STK; rptInfo.Type = ConstDefine.RptType.X; break;
                case "BBV": rptInfo.Report = ConstDefine.RptCmdList.BEST_V; rptInfo.Type = ConstDefine.RptType.X; break;
                case "BBQ": rptInfo.Report = ConstDefine.RptCmdList.BEST_Q; rptInfo.Type = ConstDefine.RptType.X; break;
                case "WBV": rptInfo.Report = ConstDefine.RptCmdList.WORST_V; rptInfo.Type = ConstDefine.RptType.X; break;
                case "WBQ": rptInfo.Report = ConstDefine.RptCmdList.WORST_Q; rptInfo.Type = ConstDefine.RptType.X; break;
                case "EJ_": rptInfo.Report = ConstDefine.RptCmdList.EJ; rptInfo.Type = ConstDefine.RptType.X; break;
                case "TBL": rptInfo.Report = ConstDefine.RptCmdList.TABLE; rptInfo.Type = ConstDefine.RptType.X; break;
                case "VOD": rptInfo.Report = ConstDefine.RptCmdList.VOID; rptInfo.Type = ConstDefine.RptType.X; break;
            }

            // The date-time is copied as given, without parsing or checking.
            rptInfo.DateTime = _dataTime;
            return rptInfo;
        }
    }
}
