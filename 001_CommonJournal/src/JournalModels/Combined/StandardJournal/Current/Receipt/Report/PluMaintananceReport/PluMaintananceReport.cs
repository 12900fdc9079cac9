/*
 * Models a PLU maintenance report that lists PLUs with their stock and PLUs that were deleted.
 * ToString writes the base report text, a "Stock Plus:" header with one line per stock PLU, then a
 * "Deleted Plus:" header with one line per deleted PLU. SalesDataExists and GetExpectedCurrencies
 * throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluMaintananceReport
{
	public class MaintenanceDeletedPlu
	{

		public long PluNumber { get; set; }
		public string PluName { get; set; }

        public override string ToString()
        {
            return this.PluNumber + " " + this.PluName;
        }
	}
	public class MaintananceStockPluDTO
	{
		public long PluNumber { get; set; }
		public double Stock { get; set; }
		public string PluName { get; set; }

        public override string ToString()
        {
            // A stock entry prints as number, name and stock, e.g. "12 Water Stock: 4.5".
            return this.PluNumber + " " + this.PluName + " Stock: " + this.Stock;
        }
	}


	public class PluMaintananceReport : AReport
	{
        public List<MaintananceStockPluDTO> StockPlus { get; set; }
        public List<MaintenanceDeletedPlu> DeletedPlus { get; set; }

        public override string ToString()
        {
            string returnValue = base.ToString();

            returnValue += "Stock Plus: \r\n";
            // StockPlus and DeletedPlus must both be set, or these loops throw.
            foreach (var lMaintananceStockPluDto in StockPlus)
            {
                returnValue += lMaintananceStockPluDto + "\r\n";
            }

            returnValue += "Deleted Plus: \r\n";
            foreach (var lMaintenanceDeletedPlu in DeletedPlus)
            {
                returnValue += lMaintenanceDeletedPlu + "\r\n";
            }


            return returnValue;
        }

        public override bool SalesDataExists()
        {
            throw new NotImplementedException();
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            throw new NotImplementedException();
        }
    }
}
