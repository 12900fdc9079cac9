/*
 * Models a report of counts and amounts split into time spans. HourlyReport keeps the spans in
 * Hours along with TotalCount and TotalAmount, and ToString writes the base text and then each
 * span on its own line. TotalCount and TotalAmount are not printed. SalesDataExists and
 * GetExpectedCurrencies throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PresetReport.ReportPreparationHelpers;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PresetReport.Settings;
using Common_Journal.JournalModels.General;


namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.HourlyReport
{
	public class HourlyReport : AReport
	{

		public List<HourlyReportSpan> Hours { get; set; }
        public int TotalCount { get; set; }
        public decimal TotalAmount { get; set; }

        public override string ToString()
        {
            string returnstring = base.ToString();
            foreach (var lHour in Hours)
            {
                returnstring += lHour + "\r\n";
            }
            return returnstring;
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
	public class HourlyReportSpan
	{

		public TimeSpan T1 { get; set; }
		public TimeSpan T2 { get; set; }
		public int Count { get; set; }
		public decimal Amount { get; set; }

        public override string ToString()
        {
            // A span from 8 to 9 hours with 3 sales of 12 prints "08:00:00 - 09:00:00 Count: 3
            // Amount: 12".
            return this.T1.ToString() + " - " +this.T2.ToString() + " Count: " + this.Count.ToString() + " Amount: "+this.Amount.ToString();
        }
	}


}
