/*
 * Runs an external TSE maintenance tool from a setup executable under ThirdParty and collects the
 * report files it writes to a folder on the desktop.
 */
using System;
using Common_Journal.General.ExternalTool;

namespace Common_Journal.Helper.TSERepair.RepairChain.SwissbitMaintenanceTool.Helper
{
    public class SBMT : AExternalTool
    {
        public SBMT() : base(System.IO.Path.Combine("ThirdParty", "SwissbitTestTool", "executeable", "swissbit-tse-maintenance-tool-setup.exe"),
            "tseMaintenanceTool")
        {
            ResultPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            ResultPath += @"\Swissbit TSE Error Reports";
            // ResultPath must be set before ClearResults, which moves existing reports into the
            // Old subfolder; because ReportList reads only the top level, the list gathered after
            // a run holds only reports added since construction.
            ClearResults();
        }

        /// <summary>
        /// move old reports to folder where old reports are spooled
        /// </summary>
        public void ClearResults()
        {
            var reports = GetAllReports();
            string targetPath = ResultPath + @"\Old";
            reports.MoveReportsTo(targetPath);
        }

        /// <summary>
        /// obtains list of reports on disk
        /// </summary>
        /// <returns></returns>
        private ReportList GetAllReports()
        {
            return new ReportList(ResultPath);
        }

        private string ResultPath { get; set; }

        /// <summary>
        /// The result of a tool run is the ReportList built from the report folder's top level.
        /// </summary>
        protected override object ToolCompletedActions()
        {
            return GetAllReports();
        }
    }
}
