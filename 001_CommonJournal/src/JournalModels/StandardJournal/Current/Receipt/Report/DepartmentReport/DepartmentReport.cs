/*
 * Department report holding a list of per-department results with count and amount, plus stored
 * sums for both. The sums can also be recomputed from the items through GetTotalCountFromItems and
 * GetTotalAmountFromItems. A group DTO bundles departments with a percentage and a sum.
 * SingleDepartmentReport merges another department's figures through AddValues.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.DepartmentReport
{
    public class DepartmentReport : AReport
    {
        public SingleDepartmentReportList Items { get; set; }
        public decimal SumCount { get; set; }
        public decimal SumAmount { get; set; }

        public override string ToString()
        {
            var ret = base.ToString();

            if (Items != null)
            {
                foreach (var item in Items)
                {
                    ret += item + "\n\r";
                }
            }
            return ret;
        }

        /// <summary>
        /// Checks the stored SumCount and SumAmount, not the items, so the sums must be filled in
        /// for the report to count as having data.
        /// </summary>
        public override bool SalesDataExists()
        {
            return SumCount != 0M || SumAmount != 0M;
        }

        /// <summary>
        /// Recomputes the count from the items, independently of SumCount. A null list or null
        /// items add 0.
        /// </summary>
        public decimal GetTotalCountFromItems()
        {
            decimal sum = 0;
            if (Items != null)
            {
                foreach (var item in Items)
                {
                    if (item != null)
                    {
                        sum += item.Count;
                    }
                }
            }
            return sum;
        }

        /// <summary>
        /// Same as the count, but for Amount: 5.00 and 7.50 give 12.50.
        /// </summary>
        public decimal GetTotalAmountFromItems()
        {
            decimal sum = 0;
            if (Items != null)
            {
                foreach (var item in Items)
                {
                    if (item != null)
                    {
                        sum += item.Amount;
                    }
                }
            }
            return sum;
        }
    }

    public class DepartmentReportGroupDTO
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
        public List<SingleDepartmentReport> Departments { get; set; }
        public decimal RatePercent { get; set; }
        public decimal Sum { get; set; }

        public override string ToString()
        {
            var ret = GroupName + " (" + GroupID + ")\r\n";
            // Departments is iterated without a null check, so it must be set before printing.
            foreach (var department in Departments)
            {
                ret += "  " + department + "\r\n";
            }
            // RatePercent and Sum are printed as stored; nothing here derives them from the
            // departments.
            ret += "GroupTotal: " + RatePercent + "%   Sum: " + Sum;
            return ret;
        }
    }

    public class SingleDepartmentReport : AReport
    {
        public Department Department { get; set; }
        public decimal Count { get; set; }
        public decimal Amount { get; set; }

        public override string ToString()
        {
            // Department must be set, because its Name and ID are read without a null check.
            var ret = Department.Name + " (" + Department.ID + ")\r\n";
            ret += "Count: " + Count + " Amount: " + Amount;
            return ret;
        }

        /// <summary>
        /// Adds another report's count and amount into this one, so counts 3 and 2 give 5. The
        /// Department itself is not compared.
        /// </summary>
        public void AddValues(SingleDepartmentReport pSingleDepartment)
        {
            Count += pSingleDepartment.Count;
            Amount += pSingleDepartment.Amount;
        }
    }

    /// <summary>
    /// Zone variant of the department report, with no members of its own.
    /// </summary>
    public class ZoneDepartmentReport : DepartmentReport
    {
        public ZoneDepartmentReport()
        {
        }
    }
}
