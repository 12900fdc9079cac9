/*
 * Holds one clerk's measures. ToString puts the report Name before the measure text, and
 * SalesDataExists is true when at least one measure exists. GetExpectedCurrencies returns null
 * when Measures is null.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO
{
	public class SingleClerkReport : AReportWithMeasures
	{
		public Clerk Clerk { get; set; }

        public override string ToString()
        {
            return this.Name + "\r\n" + base.ToString();
        }

		public override bool SalesDataExists()
		{
			return MeasuresExists();
		}
		public override CountableCurrencyList GetExpectedCurrencies()
		{
			if (Measures != null)
			{
				return Measures.GetCountableCurrencies();
			}
			return null;
		}
	}
}
