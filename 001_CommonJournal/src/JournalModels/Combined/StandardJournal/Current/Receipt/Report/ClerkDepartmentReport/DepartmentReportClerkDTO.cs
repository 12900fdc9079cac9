/*
 * Holds one clerk's department totals and renders them as text: the clerk name line, one line per
 * department when Departments is set, then a Total line.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkDepartmentReport
{
    public class DepartmentReportClerkDTO
    {
        public string ClerkName { get; set; }
        public List<DepartmentReportClerkDepartmentDTO> Departments { get; set; }
        public double TotalAmount { get; set; }
        public override string ToString()
        {
            string returnvalue = ClerkName + "\r\n";
            // A null Departments list yields just the name line and the Total line.
            if (Departments != null)
            {
                foreach (DepartmentReportClerkDepartmentDTO lDepart in Departments)
                {
                    returnvalue += lDepart + "\r\n";
                }
            }
            // The "F" format prints fixed-point with the culture's default decimals, e.g. 12.5 as
            // 12.50 when that default is two.
            returnvalue += "Total        " + TotalAmount.ToString("F");

            return returnvalue;
        }
    }
}
