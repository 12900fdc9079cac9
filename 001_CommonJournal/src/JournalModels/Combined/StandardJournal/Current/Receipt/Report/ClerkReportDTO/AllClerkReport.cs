/*
 * Gathers SingleClerkReport entries into one report and derives totals from them. GetTotalTurnover
 * sums each clerk's TurnoverInclusiveTaxesMeasure value, and SalesDataExists is true only when
 * that sum is not zero. GetExpectedCurrencies joins the countable currencies from each clerk's
 * measures. Both walks skip null clerks and clerks whose Measures is null. RemoveEmptyClerkReports
 * replaces Clerks with a new list holding only clerks that have at least one measure.
 * SingleClerkReportClerk120 adds nothing to SingleClerkReport.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PresetReport.ReportPreparationHelpers;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PresetReport.Settings;



namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO
{
	//dto to display all clerks and their actual sum. mostly for simple customers, that have no detailed information about the clerk
	public class AllClerkReport : AReport
	{
		public List<SingleClerkReport> Clerks { get; set; }

        public override string ToString()
        {
            var returnValue = base.ToString();
            if (Clerks != null)
            {
                foreach (var lClerk in Clerks)
                {
                    returnValue += lClerk + "\n\r";
                }
            }
            else
            {
                // A null list prints "no clerks" instead of any clerk lines.
                returnValue += "no clerks";
            }
            return returnValue;
        }

		public override bool SalesDataExists()
		{
			// Turnovers that cancel out, e.g. one clerk at +10 and another at -10, sum to 0 and
			// count as no sales data.
			return (GetTotalTurnover() != 0);
		}

		/// <summary>
		/// Joins every clerk's currency list. Clerks with no measures are skipped, as they give
		/// null.
		/// </summary>
		public override CountableCurrencyList GetExpectedCurrencies()
		{
			CountableCurrencyList returnValue = new CountableCurrencyList();
			if (Clerks != null)
			{
				foreach (var lClerk in Clerks)
				{
					// Checking Measures first keeps the null that
					// SingleClerkReport.GetExpectedCurrencies returns out of AddRange.
					if (lClerk != null && lClerk.Measures != null)
					{
						returnValue.AddRange(lClerk.GetExpectedCurrencies());
					}
				}
			}
			return returnValue;
		}

		public decimal GetTotalTurnover()
		{
			decimal returnValue = 0;
			if (Clerks != null)
			{
				foreach (var lClerk in Clerks)
				{
					if (lClerk != null && lClerk.Measures != null)
					{
						returnValue += lClerk.Measures.GetMeasureValueByType(typeof(TurnoverInclusiveTaxesMeasure));
					}
				}
			}
			return returnValue;
		}

		public void RemoveEmptyClerkReports()
		{
			// Builds a new list instead of removing in place, so the loop never alters the list it
			// walks. Clerks then points to the filtered list.
			List<SingleClerkReport> lFilteredReports = new List<SingleClerkReport>();
			foreach (var lClerkreport in Clerks)
			{
				if (lClerkreport.Measures != null
				    && lClerkreport.Measures.Count != 0)
				{
					lFilteredReports.Add(lClerkreport);
				}
			}
			Clerks = lFilteredReports;
		}

	}

    public class SingleClerkReportClerk120 : SingleClerkReport
    {
    }
}
