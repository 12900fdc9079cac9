/*
 * Maintenance report that holds stock entries and deleted PLUs; ToString lists both under fixed
 * headings.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluMaintananceReport
{
    public class PluMaintananceReport : AReport
    {
        public List<MaintananceStockPluDTO> StockPlus { get; set; }

        public List<MaintenanceDeletedPlu> DeletedPlus { get; set; }
        /// <summary>
        /// Both headings are always written, so null or empty lists still produce the "Stock Plus:"
        /// and "Deleted Plus:" lines. Each entry is printed with its own ToString followed by a
        /// CRLF.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "Stock Plus: \r\n";
            if (StockPlus != null)
                foreach (MaintananceStockPluDTO plu in StockPlus)
                {
                    result += plu + "\r\n";
                }
            result += "Deleted Plus: \r\n";
            if (DeletedPlus != null)
                foreach (MaintenanceDeletedPlu plu in DeletedPlus)
                {
                    result += plu + "\r\n";
                }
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
    }
}
