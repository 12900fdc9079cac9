/*
 * Groups department entries under a group ID and name, with a rate percent and a sum. Renders them
 * as text: a "name (ID)" line, each department indented, then a GroupTotal line.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport
{
    public class DepartmentReportGroupDTO
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }


        public List<SingleDepartmentReport> Departments { get; set; }

        public decimal RatePercent { get; set; }
        public decimal Sum { get; set; }

        public override string ToString()
        {
            string result = GroupName + " (" + GroupID.ToString() + ")\r\n";
            // Departments must be non-null. Each entry's text spans two lines, so only its first
            // line gets the two-space indent.
            foreach (SingleDepartmentReport dep in Departments)
            {
                result += "  " + dep + "\r\n";
            }

            result += "GroupTotal: " + RatePercent.ToString() + "%   Sum: " + Sum.ToString();
            return result;
        }
    }
}
