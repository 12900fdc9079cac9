/*
 * Report listing open tables: ToString prints each table with a balance total, SalesDataExists
 * defers to the list, and ContainingTableID finds a table by ID. All three treat a null Tables
 * property as empty.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.OpenTableReport
{
    public class OpenTableReport : AReport
    {
        public TableInformationList Tables { get; set; }
        /// <summary>
        /// Null entries are skipped in both the text and the sum. For example, balances 10.50 and
        /// 4.50 end the text with "Total: 15.00", and with no tables it ends with "Total: 0".
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            decimal sum = 0;
            if(Tables != null)
                foreach (TableInformation table in Tables)
                {
                    if (table != null)
                    {
                        result += table + "\r\n";
                        sum += table.BalanceAsSum;
                    }
                }
            result += "Total: "+sum;
            return result;

        }

        public override bool SalesDataExists()
        {
            return Tables != null && Tables.AnySalesDataExists();
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Linear scan that returns true at the first non-null table whose TableID equals pKey.
        /// </summary>
        public bool ContainingTableID(long pKey)
        {
            if(Tables != null)
                foreach (TableInformation tableInformation in Tables)
                {
                    if (tableInformation != null && tableInformation.TableID == pKey)
                        return true;
                }
            return false;
        }
    }
}
