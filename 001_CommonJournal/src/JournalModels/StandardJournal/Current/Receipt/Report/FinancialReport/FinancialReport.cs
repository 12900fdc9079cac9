/*
 * Builds report figures from the measure list held by the base AReportWithMeasures: total
 * turnover, gross amounts per tax rate, payment sums and expected drawer currencies.
 * GetTotalTurnover takes a stored total measure first, then net sales plus the rate-0 gross
 * amount, and last the sum of all per-rate gross amounts from GetTaxesByRate. TryPresumeTaxrate
 * can write rates onto the measures beforehand, which changes what counts as rate 0. Receipts are
 * kept beside the measures, and two subclasses add a name and a pair of reports.
 */
using Common_Journal.Converter.EjAll;
using Common_Journal.JournalModels.StandardJournal.Current.Calendar;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.GrandTotal;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.StandardJournal.Current.System;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.JournalModels.XJournal.XModels.Lines._1.Licences.Liense;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport
{
    public class FinancialReport : AReportWithMeasures
    {
        /// <summary>
        /// Drawer state report kept with the figures; no method in this class reads it.
        /// </summary>
        public ActualDrawerStateReport.ActualDrawerStateReport DrawerState { get; set; }

        /// <summary>
        /// Replaces the receipt list as a whole and, when one is given, has it compute its metadata
        /// at once; null clears the list without error.
        /// </summary>
        public void SetContainingReceipts(ReceiptList pReceipts)
        {
            ContainingReceipts = pReceipts;
            if (ContainingReceipts != null)
                ContainingReceipts.SetMetdata();
        }

        /// <summary>
        /// Creates a TableReceiptList on the first add, so receipts can be collected one at a time
        /// even if none were ever set.
        /// </summary>
        public void AddContainingReceipt(AReceipt pReceipt)
        {
            if (ContainingReceipts == null)
                ContainingReceipts = new TableReceiptList();
            ContainingReceipts.Add(pReceipt);
        }

        /// <summary>
        /// Forwards to MeasureList.TryPresumeTaxrate, which writes a presumed rate onto each gross
        /// measure and its matching net and tax measures; does nothing without measures.
        /// </summary>
        public void TryPresumeTaxrates()
        {
            if (Measures != null)
            {
                Measures.TryPresumeTaxrate();
            }
        }


        /// <summary>
        /// Takes the first source available: a TotalTurnoverMeasure value, else net sales plus
        /// tax-free gross, else the sum of per-rate gross amounts. Example: with no total measure,
        /// net sales of 100 and a rate-0 gross amount of 20 give 100 + 20 = 120. The lookups
        /// compare exact types, so a subclass of TotalTurnoverMeasure is not taken as the total.
        /// </summary>
        public decimal GetTotalTurnover()
        {
            // No measures counts as no data here.
            if (!HasAnyMeasures())
                return 0.0m;

            var total = Measures.GetMeasureByType(typeof (TotalTurnoverMeasure));
            if (total != null)
                return total.Value;
            var totalNet = Measures.GetMeasureByType(typeof(NetSalesTotalMeasure));
            if (totalNet != null)
            {
                var tax0Amount = GetTaxFreeTurnover();
                return totalNet.Value + tax0Amount;
            }
            var calced = SumUpAllGrossAmounts();
            
            return calced;
        }

        /// <summary>
        /// Rates are whatever the gross measures carry, so running TryPresumeTaxrate first changes
        /// which amounts count as rate 0.
        /// </summary>
        private decimal GetTaxFreeTurnover()
        {
            var tax0Amount = 0.0m;
            var taxes = GetTaxesByRate();
            if(taxes!=null)
                tax0Amount = taxes.GetGrossAmountByRate(0.0m);
            return tax0Amount;
        }

        /// <summary>
        /// Collects every SingleTaxrateGrossAmountMeasure, derived types included, and passes each
        /// rate and gross value to AddOrAggregateByTaxrate. Measures must not be null here;
        /// GetTotalTurnover checks that first through HasAnyMeasures.
        /// </summary>
        public TaxrateList GetTaxesByRate()
        {
            var res = new TaxrateList();
            var taxMeasures = Measures.GetMeasuresByType(typeof (SingleTaxrateGrossAmountMeasure));
            if (taxMeasures != null)
            {
                foreach (var abstractMeasure in taxMeasures)
                {
                    var taxMes = abstractMeasure as SingleTaxrateGrossAmountMeasure;
                    if (taxMes != null)
                    {
                        var tax = new RegistrationReceiptTaxRate
                                      {
                                          Rate = taxMes.Rate,
                                          GrossAmount = taxMes.Value
                                      };
                        res.AddOrAggregateByTaxrate(tax);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Needs at least one measure. A single measure gives true.
        /// </summary>
        public bool HasAnyMeasures()
        {
            return Measures != null && Measures.Count > 0;
        }

        /// <summary>
        /// Gross measures of derived types match too; returns on the first TaxID equal to the
        /// argument, false when Measures is null.
        /// </summary>
        public bool GrossMeasureExistsByID(int pTaxID)
        {
            if (Measures != null)
            {
                foreach (var mes in Measures)
                {
                    if (mes is SingleTaxrateGrossAmountMeasure)
                    {
                        var grossMeasure = mes as SingleTaxrateGrossAmountMeasure;
                        if (grossMeasure.TaxID == pTaxID)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the Value of every APaymentTypeMeasure, derived types included; null entries fail
        /// the type test, and no measures gives 0.
        /// </summary>
        public decimal SumUpAllPaymentTypes()
        {
            var res = 0.0m;
            if (Measures != null)
            {
                foreach (var measure in Measures)
                {
                    if (measure is APaymentTypeMeasure)
                    {
                        res += measure.Value;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Needs Measures set, like GetTaxesByRate; null entries in the per-rate list are skipped.
        /// </summary>
        public decimal SumUpAllGrossAmounts()
        {
            var res = 0.0m;
            var taxes = GetTaxesByRate();
            if (taxes != null)
            {
                foreach (var taxrate in taxes)
                {
                    if (taxrate != null)
                        res += taxrate.GrossAmount;
                }
            }
            return res;
        }

        /// <summary>
        /// As with HasAnyMeasures, a single measure is enough here.
        /// </summary>
        public override bool SalesDataExists()
        {
            return Measures != null && Measures.AnyMeasuresExists();
        }

        /// <summary>
        /// Empty list unless the base reports measures; then the list comes from
        /// MeasureList.GetCountableCurrencies.
        /// </summary>
        public override CountableCurrencyList GetExpectedCurrencies()
        {
            var res = new CountableCurrencyList();
            if (MeasuresExists())
            {
                return Measures.GetCountableCurrencies();
            }
            return res;
        }
    }

    public class ArtificialFinancialReport : FinancialReport
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Holds the two compared reports; this class computes no difference itself.
    /// </summary>
    public class DifferrenceFinancialReport : ArtificialFinancialReport
    {
        public FinancialReport ReportA { get; set; }

        public FinancialReport ReportB { get; set; }
    }
}
