/*
 * Drives the main window end to end against a register process started by the Register helper.
 * Each test opens the main form and adds and connects a register. It ticks reports on the upload
 * screen and polls them, then opens the search and view screens and reads their grid cells. Upload
 * is the shared step: it marks rows, starts polling, then pumps the message loop until the window
 * is enabled again, so every later read sees the finished transfer. Results are compared with the
 * register's arguments as formatted amounts, and with the last message collected by the app
 * fixture. Sharing the "app" collection keeps these tests from running in parallel with the
 * collection's other tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Main.MainForm;
using Main.Report;
using Xunit;

namespace Main.Tests
{
    [Collection("app")]
    public class ReportTests
    {
        /// <summary>
        /// With no report given, only the group report row is ticked. Each given report's enum
        /// value is used directly as its row index, so the enum order must match the grid's row
        /// order.
        /// </summary>
        private static void Upload(MainFormV main, string type, params Common.Define.ConstDefine.RptCmdList[] reports)
        {
            ReportUpV up = (ReportUpV)main.childForm;
            foreach (int row in reports.Length == 0 ? new[] { (int)Common.Define.ConstDefine.RptCmdList.GROUP } : reports.Cast<int>())
            {
                // A row's check box, report type (X or Z) and selection are all set before
                // PollingReport starts the transfer.
                up.dgvList[ReportUpC.RPTCOL_CHKBOX, row].Value = true;
                up.dgvList[ReportUpC.RPTCOL_TYPE, row].Value = type;
                up.dgvList.Rows[row].Selected = true;
            }
            up.Controller.PollingReport();
            // Without this wait, the assertions after Upload would run while the transfer is still
            // going.
            Register.WaitDone(main);
        }

        [Fact]
        public void XAndZGroupReportsAreReadSearchedViewedAndExported()
        {
            // Each --group argument carries a name, a count and an amount in minor units: FOOD
            // with 3 for 1250 is later shown as 12.50.
            using (new Register("--group NONE:0:0 --group FOOD:3:1250 --group DRINK:2:500"))
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                Register.AddAndConnect(main, "Report shop", "Till R");
                // ShowChildForm replaces childForm, which is then cast to the screen just opened.
                main.ShowChildForm(MainFormV.FormList.ReportUp);
                Upload(main, "X");
                // The last fixture message must be the register's name, the success text and a
                // CRLF.
                Assert.Equal("Till R " + Resources.Language.DescList.SUCCESS + "\r\n", AppFixture.Messages.Last());
                // The sleeps keep the three uploads more than a second apart.
                System.Threading.Thread.Sleep(1100);
                Upload(main, "Z");
                System.Threading.Thread.Sleep(1100);
                Upload(main, "X");

                main.ShowChildForm(MainFormV.FormList.ReportSearch);
                ReportSearchV search = (ReportSearchV)main.childForm;
                // Z cleared the day's counters, so the last X report had no lines and is not listed.
                Assert.Equal(new[] { "Z1", "X1" }, Enumerable.Range(0, search.dgvList.RowCount).Select(i => search.dgvList[1, i].Value.ToString()));
                ReportViewV view = search.OpenReport(0);
                Application.DoEvents();
                // The zero first line is skipped.
                Assert.False(view.dgvList.Rows[0].Visible);
                Assert.Equal("FOOD", view.dgvList[0, 1].Value);
                Assert.Equal("12.50", view.dgvList[2, 1].Value);
                Assert.Equal("17.50", view.dgvList[2, 3].Value);

                // The export path uses backslashes and is built from the documents folder, the
                // store name, the register name and a REPORT folder.
                string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + '\\' + "eSpresso" + '\\' + "Report shop" + '\\' + "Till R" + '\\' + "REPORT" + '\\';
                // The file name takes the report time from the search grid, with colons and
                // hyphens removed and spaces turned into underscores; for example, 10:15:30
                // becomes 101530.
                string file = path + "GRP_Z1_" + search.dgvList[0, 0].Value.ToString().Replace(":", "").Replace("-", "").Replace(" ", "_") + ".csv";
                MainFormTests.Click(view, "btnExcel");
                // The CSV row joins name, count and amount with commas. The file and folder are
                // deleted even if the check fails.
                try { Assert.Contains("FOOD,3,12.50", File.ReadAllText(file)); }
                finally { File.Delete(file); Directory.Delete(path); }
            }
        }

        [Fact]
        public void PluAndTimeReportsAreReadSearchedAndViewedInTheirViewsLayout()
        {
            // Plu lines carry name, code, count and amount in minor units, and time lines carry
            // name, count and amount: TEA 1002 with 1 for 200 appears as TEA, 1002, 1, 2.00.
            using (new Register("--report Plu:COFFEE:1001:3:750 --report Plu:TEA:1002:1:200 --report Time:10-11:1:250 --report Time:TOTAL:4:1000"))
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                Register.AddAndConnect(main, "Plu report shop", "Till P");
                main.ShowChildForm(MainFormV.FormList.ReportUp);
                Upload(main, "X", Common.Define.ConstDefine.RptCmdList.PLU, Common.Define.ConstDefine.RptCmdList.TIME);
                Assert.Equal("Till P " + Resources.Language.DescList.SUCCESS + "\r\n", AppFixture.Messages.Last());
                main.ShowChildForm(MainFormV.FormList.ReportSearch);
                ReportSearchV search = (ReportSearchV)main.childForm;
                // Setting the combo box to the report's enum value switches the search to that
                // report type, so the enum order must match the list order.
                search.cmbRptList.SelectedIndex = (int)Common.Define.ConstDefine.RptCmdList.PLU;
                Assert.Equal("X1", search.dgvList[1, 0].Value);
                ReportViewV view = search.OpenReport(0);
                Application.DoEvents();
                Assert.Equal(new object[] { "TEA", "1002", "1", "2.00" }, Enumerable.Range(0, 4).Select(c => view.dgvList[c, 1].Value));
                // Row 2 is the PLU total: 750 + 200 = 950 minor units, shown as 9.50.
                Assert.Equal("9.50", view.dgvList[3, 2].Value);
                // The time report's last line is its total, and each line shows its share of it.
                main.ShowChildForm(MainFormV.FormList.ReportSearch);
                search = (ReportSearchV)main.childForm;
                search.cmbRptList.SelectedIndex = (int)Common.Define.ConstDefine.RptCmdList.TIME;
                view = search.OpenReport(0);
                Application.DoEvents();
                // The 10-11 line's 250 against the TOTAL line's 1000 gives 250 / 1000 = 25.00%.
                Assert.Equal(new object[] { "10-11", "1", "2.50", "25.00%" }, Enumerable.Range(0, 4).Select(c => view.dgvList[c, 0].Value));
            }
        }

        [Fact]
        public void FinancialReportIsViewedInTheRegistersLayoutAndClerkReportWithItsItems()
        {
            // Clerk lines with an empty code are each followed by lines that have codes. The view
            // check below picks the second clerk and expects one item after it.
            using (new Register("--report \"Financial:NET SALES:4:1000\" --report \"Financial:GRAND TOTAL:4:1200\" --report Clerk:ANNA::3:900 --report Clerk:COFFEE:1001:2:500 --report Clerk:BOB::1:100 --report Clerk:TEA:1002:1:100"))
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                EcrInfo ecr = Register.AddAndConnect(main, "Financial shop", "Till F");
                // The clerk's items are named as in the register's item table where their code is there.
                Common.EcrData.EcrData<Common.EcrData.Program.Plu> plu = new Common.EcrData.EcrData<Common.EcrData.Program.Plu>();
                // Only code 1002 is stored in the register's item table, and with a different
                // description, so the view should show GREEN TEA instead of TEA.
                plu.AddUnit(new Common.EcrData.Program.Plu { PluCode = 1002, Description = "GREEN TEA" });
                Program.PluM.InsertData(plu, ecr.StoreId, ecr.RegId);
                main.ShowChildForm(MainFormV.FormList.ReportUp);
                Upload(main, "X", Common.Define.ConstDefine.RptCmdList.FINANCIAL, Common.Define.ConstDefine.RptCmdList.CLERK);
                main.ShowChildForm(MainFormV.FormList.ReportSearch);
                ReportSearchV search = (ReportSearchV)main.childForm;
                search.cmbRptList.SelectedIndex = (int)Common.Define.ConstDefine.RptCmdList.FINANCIAL;
                // Messages are counted beforehand, so the check covers only messages raised while
                // the report is opened and shown.
                int before = AppFixture.Messages.Count;
                ReportViewV view = search.OpenReport(0);
                Application.DoEvents();
                Assert.Empty(AppFixture.Messages.Skip(before));
                Assert.False(view.dgvList.Rows[0].Visible);
                // The view uses a fixed layout in which row 21 holds net sales: 4 sales for 1000
                // minor units, shown as 10.00.
                Assert.Equal(new object[] { "NET SALES", "4", "10.00" }, Enumerable.Range(0, 3).Select(c => view.dgvList[c, 21].Value));
                int last = view.dgvList.RowCount - 1;
                // The second-to-last row is the average, 1000 / 4 = 250 minor units, shown as
                // 2.50. The last row is the grand total, 1200, shown as 12.00.
                Assert.Equal(new object[] { "AVERAGE", "2.50", Resources.Language.DescList.GRAND_TOTAL, "12.00" },
                    new[] { view.dgvList[0, last - 1].Value, view.dgvList[2, last - 1].Value, view.dgvList[0, last].Value, view.dgvList[2, last].Value });

                main.ShowChildForm(MainFormV.FormList.ReportSearch);
                search = (ReportSearchV)main.childForm;
                search.cmbRptList.SelectedIndex = (int)Common.Define.ConstDefine.RptCmdList.CLERK;
                view = search.OpenReport(0);
                Application.DoEvents();
                Assert.True(view.grpClerk.Visible);
                // Index 1 selects the second clerk. The grid then shows that clerk's rows, whose
                // total of 100 minor units is shown as 1.00.
                view.cmbClerk.SelectedIndex = 1;
                Application.DoEvents();
                Assert.Equal(new object[] { "BOB", "GREEN TEA", Resources.Language.DescList.TOTAL }, new[] { 0, 2, 3 }.Select(r => view.dgvList[0, r].Value));
                Assert.Equal("1.00", view.dgvList[2, 3].Value);
            }
        }

        /// <summary>
        /// Connects a new register, uploads its financial X report and opens the search on it.
        /// </summary>
        private static ReportSearchV SearchFinancialReports(MainFormV main, string store, string register)
        {
            Register.AddAndConnect(main, store, register);
            main.ShowChildForm(MainFormV.FormList.ReportUp);
            Upload(main, "X", Common.Define.ConstDefine.RptCmdList.FINANCIAL);
            main.ShowChildForm(MainFormV.FormList.ReportSearch);
            ReportSearchV search = (ReportSearchV)main.childForm;
            search.cmbRptList.SelectedIndex = (int)Common.Define.ConstDefine.RptCmdList.FINANCIAL;
            return search;
        }

        [Fact]
        public void FinancialReportsAverageSaleHasTheRegistersDecimalPlaces()
        {
            using (new Register("--report \"Financial:NET SALES:4:900\""))
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                ReportSearchV search = SearchFinancialReports(main, "Decimal shop", "Till D");
                ReportViewV view = search.OpenReport(0);
                Application.DoEvents();
                // The controller is a non-public instance field of the view, so it is read by
                // reflection in order to change the decimal places directly. If the field is
                // renamed, GetField returns null and the GetValue call throws.
                ReportViewC controller = (ReportViewC)typeof(ReportViewV).GetField("Controller", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
                // A register with 3, then 0 decimal places: the average of 900 / 4 is 225 minor units,
                // shown with the same places as the net sales.
                foreach (string[] expected in new[] { new[] { "3", "0.900", "0.225" }, new[] { "0", "900", "225" } })
                {
                    // UpdateDgvList must follow each change for the grid to show it. With 3
                    // places, 900 reads 0.900; with 0 places, it reads 900.
                    controller.DecimalPlace = int.Parse(expected[0]);
                    controller.UpdateDgvList();
                    Assert.Equal(new object[] { expected[1], expected[2] }, new[] { view.dgvList[2, 21].Value, view.dgvList[2, view.dgvList.RowCount - 2].Value });
                }
            }
        }

        [Fact]
        public void FinancialReportsAveragesReadAmountsAndCountsOfAThousandAndMore()
        {
            // ADJUSTED TOTAL has a count of 1000 and NET SALES an amount of 100000 minor units.
            // Both are large enough to need a thousands separator.
            using (new Register("--report \"Financial:ADJUSTED TOTAL:1000:100000\" --report \"Financial:NET SALES:4:100000\""))
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                ReportSearchV search = SearchFinancialReports(main, "Thousands shop", "Till T");
                int before = AppFixture.Messages.Count;
                ReportViewV view = search.OpenReport(0);
                Application.DoEvents();
                // The adjusted count "1,000" and the net sales "1,000.00" are shown with separators.
                Assert.Empty(AppFixture.Messages.Skip(before));
                // The average row is second to last. Its amount is 100000 / 4 = 25000 minor units,
                // shown as 250.00, and its count of 250 fits 1000 / 4.
                int average = view.dgvList.RowCount - 2;
                Assert.Equal(new object[] { "1,000.00", "250", "250.00" }, new[] { view.dgvList[2, 21].Value, view.dgvList[1, average].Value, view.dgvList[2, average].Value });
            }
        }

        [Fact]
        public void UploadWithNoRegisterTickedWarns()
        {
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                int store = MainFormC.AddStore("Warn shop");
                // Two serial registers give the options grid rows to untick. No register process
                // is started, so the upload is expected to stop with the warning before
                // connecting.
                Setting.SetRegisterM.InsertData(new EcrInfo { StoreId = store, RegDesc = "Serial till", CommType = "SERIAL", CommPort = "/dev/null0" });
                Setting.SetRegisterM.InsertData(new EcrInfo { StoreId = store, RegDesc = "Serial till 2", CommType = "SERIAL", CommPort = "/dev/null1" });
                main.Controller.SelectRegister(store, EcrInfo.GetRegIdwithDesc(store, "Serial till"));
                main.ShowChildForm(MainFormV.FormList.ReportUp);
                ReportUpV up = (ReportUpV)main.childForm;
                // Unticking the only ticked register while a report row is ticked and selected
                // leaves nothing to poll. PollingReport must then show the select-register
                // message.
                up.dgvOption[ReportUpC.REGCOL_CHKBOX, 0].Value = false;
                up.dgvList[0, 0].Value = true;
                up.dgvList.Rows[0].Selected = true;
                up.Controller.PollingReport();
                Assert.Equal(Resources.Language.DescList.MSG_SELECT_REGISTER, AppFixture.Messages.Last());
            }
        }
    }
}
