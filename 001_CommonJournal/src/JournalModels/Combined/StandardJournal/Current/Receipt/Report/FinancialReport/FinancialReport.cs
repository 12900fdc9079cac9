/*
 * Models a financial report built from measures, plus two subtypes: ArtificialFinancialReport adds
 * a Name, and DifferrenceFinancialReport holds two FinancialReports, ReportA and ReportB.
 * GetTotalTurnover takes the first source available: a TotalTurnoverMeasure, else the
 * NetSalesTotalMeasure plus the gross amount at rate 0, else the sum of all gross amounts per
 * rate. Gross amounts per rate come from GetTaxesByRate, which turns each
 * SingleTaxrateGrossAmountMeasure into a RegistrationReceiptTaxRate and merges them by rate. The
 * receipts behind the report are kept in ContainingReceipts, and their log message links yield the
 * TSE serials.
 */
using System;
using System.Collections.Generic;
using CytaNex.IF.LogMessageLink;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkDepartmentReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PresetReport.ReportPreparationHelpers;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PresetReport.Settings;


namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport
{
    public class ArtificialFinancialReport : FinancialReport
    {
        /// <summary>
        /// This Name hides AReport.Name, so code holding the object as AReport or FinancialReport
        /// reads and writes a different property.
        /// </summary>
        public string Name { get; set; }
    }

    public class DifferrenceFinancialReport : ArtificialFinancialReport
    {
        public FinancialReport ReportA { get; set; }
        public FinancialReport ReportB { get; set; }

    }

    public class FinancialReport : AReportWithMeasures
	{
	    public ActualDrawerStateReport.ActualDrawerStateReport DrawerState { get; set; }


		/// <summary>
		/// A null argument clears the receipts. SetMetdata runs only on a non-null list, and only
		/// on this path.
		/// </summary>
		public void SetContainingReceipts(ReceiptList pReceipts)
		{
			ContainingReceipts = pReceipts;
			if (ContainingReceipts != null)
			{
				ContainingReceipts.SetMetdata();
			}
		}

		public void AddContainingReceipt(AReceipt pReceipt)
		{
			// Creates a TableReceiptList on first use, so receipts can be added one by one without
			// SetContainingReceipts. This path does not call SetMetdata.
			if (ContainingReceipts == null)
			{
			    ContainingReceipts = new TableReceiptList();
			}
			ContainingReceipts.Add(pReceipt);
		}

		public void TryPresumeTaxrates()
		{
			// Does nothing when Measures is null.
			if (Measures != null)
			{
				Measures.TryPresumeTaxrate();
			}

		}

		public decimal GetTotalTurnover()
		{
			// No measures counts as no data here.
			if (!HasAnyMeasures())
			{
				return 0;
			}
			// Example: with no TotalTurnoverMeasure, a NetSalesTotalMeasure of 100 and a rate-0
			// gross amount of 20 give 120.
			var lMeasure = Measures.GetMeasureByType(typeof(TotalTurnoverMeasure));
			if (lMeasure != null)
			{
				return lMeasure.Value;
			}

			var lSalesMeasures = Measures.GetMeasureByType(typeof(Measures.TaxMeasure.Total.NetSalesTotalMeasure));
			if (lSalesMeasures != null)
			{
				decimal lTaxFreeTurnoverAmount = GetTaxFreeTurnover();
				return lSalesMeasures.Value + lTaxFreeTurnoverAmount;
			}

			// Reached when neither measure exists; sums the gross amount of every rate.
			return SumUpAllGrossAmounts();
		}

		/// <summary>
		/// Gross amount at rate 0, or 0 when the rate list is null.
		/// </summary>
		private decimal GetTaxFreeTurnover()
		{
			decimal returnValue = 0;
			var lGrossPerTaxrate = GetTaxesByRate();
			if (lGrossPerTaxrate != null)
			{
				returnValue = lGrossPerTaxrate.GetGrossAmountByRate(0);
			}
			return returnValue;
		}

        /// <summary>
        /// Reads Measures without a null check, so Measures must be set. GetTotalTurnover calls it
        /// only after HasAnyMeasures.
        /// </summary>
        public TaxrateList GetTaxesByRate()
        {
            TaxrateList returnValue = new TaxrateList();
            var lGrossMeasureBucket = Measures.GetMeasuresByType(typeof(SingleTaxrateGrossAmountMeasure));
            if (lGrossMeasureBucket != null)
            {
                foreach (var lGrossMeasure in lGrossMeasureBucket)
                {
                    // The as cast skips entries that are not SingleTaxrateGrossAmountMeasure.
                    var lGrossMeasureCasted = lGrossMeasure as SingleTaxrateGrossAmountMeasure;
                    if (lGrossMeasureCasted != null)
                    {
                        RegistrationReceiptTaxRate lTax = new RegistrationReceiptTaxRate
                        {
                            Rate = lGrossMeasureCasted.Rate,
                            GrossAmount = lGrossMeasureCasted.Value
                        };

                        returnValue.AddOrAggregateByTaxrate(lTax);
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Needs at least one measure. A single measure gives true.
        /// </summary>
        public bool HasAnyMeasures()
		{
			return (Measures != null && Measures.Count > 0);
		}

		/// <summary>
		/// Returns true at the first gross measure whose TaxID matches. Other measure types are
		/// ignored, and a null Measures gives false.
		/// </summary>
		public bool GrossMeasureExistsByID(int pTaxID)
		{
			if (Measures != null)
			{
				foreach (var lMeasure in Measures)
				{
					if (lMeasure is SingleTaxrateGrossAmountMeasure && (lMeasure as SingleTaxrateGrossAmountMeasure).TaxID == pTaxID)
					{
						return true;
					}
				}
			}
			return false;
		}

		public decimal SumUpAllPaymentTypes()
		{
		    decimal returnValue = decimal.Zero;
			if (Measures != null)
			{
				foreach (var lMeasure in Measures)
				{
					// Counts every measure derived from APaymentTypeMeasure, e.g. payment measures
					// of 30 and 70 sum to 100.
					if (lMeasure is APaymentTypeMeasure)
					{
						returnValue += lMeasure.Value;
					}
				}
			}
			return returnValue;
		}

		public decimal SumUpAllGrossAmounts()
		{
			decimal returnValue = 0;
			var lTaxratesByRate = GetTaxesByRate();
			if (lTaxratesByRate != null)
			{
				foreach (var lTaxes in lTaxratesByRate)
				{
					if (lTaxes != null)
					{
						returnValue += lTaxes.GrossAmount;
					}
				}
			}
			return returnValue;
		}

		public override bool SalesDataExists()
		{
			// Uses Measures.AnyMeasuresExists rather than the plain count that HasAnyMeasures
			// checks.
			return (Measures != null && Measures.AnyMeasuresExists());
		}

		public override CountableCurrencyList GetExpectedCurrencies()
		{
			CountableCurrencyList returnValue = new CountableCurrencyList();
			// The new empty list is returned only when there are no measures; otherwise the list
			// comes from Measures.
			if (MeasuresExists())
			{
				return Measures.GetCountableCurrencies();
			}
			return returnValue;
		}

		public void RemoveZeroMeasures()
		{
			// Keeps only measures whose HasAnyValue is true and then swaps in the new list.
			// Measures must be set for the loop.
			MeasureList lRightMeasures = new MeasureList();
			foreach (var Measure in Measures)
			{
				if (Measure.HasAnyValue())
				{
					lRightMeasures.Add(Measure);
				}
			}
			Measures = lRightMeasures;
		}

		public LogMessageLinkList GetLogMessageLinks()
		{
			// Gives null without containing receipts, and GetAllTSESerials passes that null on.
			if (ContainingReceipts != null)
			{
				return ContainingReceipts.GetLogMessageLinks();
			}
			return null;
		}

		public IEnumerable<String> GetAllTSESerials()
		{
			var lTSEList = GetLogMessageLinks();
			if (lTSEList != null)
			{
				return lTSEList.GetAllTSESerials();
			}
			return null;
		}
	}
}
