using Common.Define;

namespace Main.Report
{
    /// <summary>Which report: its kind, X/Z type and the time it was read from the register.</summary>
    public class ReportInfo
    {
        public ConstDefine.RptCmdList Report;
        public ConstDefine.RptType Type;
        public string DateTime;
    }
}
