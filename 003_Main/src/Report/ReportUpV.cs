/*
 * Report upload screen whose controller fills a report grid and a register grid, ticks the default
 * register, and on Up reads the ticked reports. Text reported through the controller's CommResult
 * event is appended line by line to commResult.
 */
using System;
using System.Windows.Forms;
using Main.AppLibrary;
using Main.BaseForm;
using Main.MainForm;
using BtnList = Common.Define.ConstDefine.BtnList;

namespace Main.Report
{
    /// <summary>
    /// Report upload: the reports (with their X/TOT/Z/RESET type) on the left, the registers of the
    /// store on the right; Up reads the ticked reports from the ticked registers.
    /// </summary>
    public class ReportUpV : BaseEditForm
    {
        public MainFormV mainFormV;
        public string commResult = string.Empty;
        public ReportUpC Controller;
        private readonly object lockThis = new object();

        public ReportUpV(MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;
            Controller = new ReportUpC(this, mainFormV.selectedEcr);
            // The lock keeps appends from concurrent raises from overwriting each other.
            Controller.CommResult += s => { lock (lockThis) commResult += s + "\r\n"; };
            dgvList.ReadOnly = false;
            dgvList.MultiSelect = false;
            dgvOption.EditMode = DataGridViewEditMode.EditOnEnter;
            int x = 0;
            AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, 0, BtnList.Home, (s, e) => mainFormV.ShowChildForm(MainFormV.FormList.Home));
            // EndEdit commits a checkbox still being edited, so the last tick counts in the poll.
            AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, 0, BtnList.Up, (s, e) => { dgvList.EndEdit(); dgvOption.EndEdit(); Controller.PollingReport(); });
            Program.EditViews.AddFavorite(splitContainer1.Panel1, x++, mainFormV);
            Program.EditViews.AddHelp(splitContainer1.Panel1, x++, mainFormV);
            Load += (s, e) =>
            {
                Controller.UpdateReportList();
                // The columns exist only after UpdateReportList, so the custom header cell is set
                // after it.
                dgvList.Columns[ReportUpC.RPTCOL_CHKBOX].HeaderCell = Controller.rptHeader;
                Controller.UpdateRegisterList();
                Controller.SetDefaultRegister();
            };
        }
    }
}
