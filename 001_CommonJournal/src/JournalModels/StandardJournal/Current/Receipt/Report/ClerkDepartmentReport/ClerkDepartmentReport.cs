/*
 * Report listing department sales per clerk. Each DepartmentReportClerkDTO holds one clerk's
 * departments with sales counter and gross amount as doubles, plus a total. ToString nests the
 * texts: report, clerk, then departments.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ClerkDepartmentReport
{
    public class ClerkDepartmentReport : AReport
    {
        public string ClerkName { get; set; }
        public List<DepartmentReportClerkDTO> Reports { get; set; }

        public override string ToString()
        {
            var ret = base.ToString();

            // The clerk name follows the base text directly, with no separator.
            ret += ClerkName;
            // Reports is iterated without a null check, so it must be assigned before printing.
            foreach (var departmentReportClerkDto in Reports)
            {
                ret += departmentReportClerkDto + "\r\n";
            }
            return ret;
        }
    }

    public class DepartmentReportClerkDepartmentDTO
    {
        public long ID { get; set; }
        public string Name { get; set; }
        public double SalesCounter { get; set; }
        public double GrossAmount { get; set; }

        public override string ToString()
        {
            // The line break here is written as LF followed by CR.
            var ret = Name + " (" + ID + ")\n\r";

            ret += "       " + "Counter: " + SalesCounter + " Amount: " + GrossAmount;

            return ret;
        }
    }
    public class DepartmentReportClerkDTO
    {
        public string ClerkName { get; set; }
        public List<DepartmentReportClerkDepartmentDTO> Departments { get; set; }
        public double TotalAmount { get; set; }

        public override string ToString()
        {
            var ret = ClerkName + "\r\n";

            if (Departments != null)
            {
                foreach (var department in Departments)
                {
                    ret += department + "\r\n";
                }
            }

            // TotalAmount is a double, and F prints it fixed-point with the culture's default
            // decimals.
            ret += "Total        " + TotalAmount.ToString("F");

            return ret;
        }
    }
}
