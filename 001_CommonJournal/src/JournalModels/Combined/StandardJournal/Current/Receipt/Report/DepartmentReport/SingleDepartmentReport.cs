/*
 * One department's count and amount inside a department report, and itself an AReport. AddValues
 * lets a list fold several entries for the same department into one.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport
{
    public class SingleDepartmentReport : AReport
    {
        public Department Department { get; set; }

        public decimal Count { get; set; }
        public decimal Amount { get; set; }

        public override string ToString()
        {
            // Department must be set. The output is two lines, for example "Bakery (12)" and then
            // "Count: 3 Amount: 14.50".
            string result = Department.Name + " (" + Department.ID.ToString() + ")\r\n";

            result += "Count: " + Count.ToString() + " Amount: " + Amount.ToString();

            return result;
        }

        public override bool SalesDataExists()
        {
            throw new System.NotImplementedException();
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Adds the other entry's count and amount into this one and keeps this Department; the
        /// argument must be non-null.
        /// </summary>
        public void AddValues(SingleDepartmentReport pSingleDepartment)
        {
            Count += pSingleDepartment.Count;
            Amount += pSingleDepartment.Amount;
        }
    }
}
