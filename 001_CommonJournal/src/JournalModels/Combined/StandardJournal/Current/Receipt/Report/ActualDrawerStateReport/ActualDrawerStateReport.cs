/*
 * Groups a drawer count by payment type and by currency. DrawerReportPaymentTypeList holds one
 * DrawerReportPaymentType per payment type with expected, counted and difference amounts, and
 * offers lookups, column totals and removal of all-zero rows. ActualDrawerStateReport carries that
 * list, the currency list and totals for the whole drawer. Its checks read only the stored totals
 * and the currency list, so whoever fills the report must set CountedDrawerValue or
 * ExpectedDrawerValue for SalesDataExists to return true.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport
{
    public class DrawerReportPaymentTypeList : List<DrawerReportPaymentType>
    {
        /// <summary>
        /// Returns the first entry whose IndividualPaymentTypeName equals pName, skipping null
        /// entries. The comparison is ordinal and case-sensitive. Returns null when nothing
        /// matches, and a null pName matches an entry whose name is also null.
        /// </summary>
        public DrawerReportPaymentType GetByIndividualName(string pName)
        {
            foreach (DrawerReportPaymentType payType in this)
            {
                if (payType != null)
                {
                    if (payType.IndividualPaymentTypeName == pName)
                    {
                        return payType;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Each total is a plain sum over the stored per-entry values, so an empty list gives 0.
        /// </summary>
        public decimal GetTotalDifference()
        {
            decimal result = 0;
            foreach (DrawerReportPaymentType payType in this)
            {
                result += payType.Difference;
            }
            return result;
        }

        public decimal GetTotalCounted()
        {
            decimal result = 0;
            foreach (DrawerReportPaymentType payType in this)
            {
                result += payType.Counted;
            }
            return result;
        }

        public decimal GetTotalExpected()
        {
            decimal result = 0;
            foreach (DrawerReportPaymentType payType in this)
            {
                result += payType.Expected;
            }
            return result;
        }

        /// <summary>
        /// Keeps an entry only when Counted or Expected is nonzero. An entry with Counted 0,
        /// Expected 0 and Difference 5 is dropped. Surviving entries keep their order.
        /// </summary>
        public void SortOutZeroPaymentTypes()
        {
            DrawerReportPaymentTypeList validPaymentTypes = new DrawerReportPaymentTypeList();
            foreach (DrawerReportPaymentType payType in this)
            {
                if ((payType.Counted != 0) || (payType.Expected != 0))
                {
                    validPaymentTypes.Add(payType);
                }
            }
            // The list is rebuilt from a copy because removing items while a foreach enumerates
            // the list would throw InvalidOperationException.
            this.Clear();
            foreach (DrawerReportPaymentType payType in validPaymentTypes)
            {
                this.Add(payType);
            }
        }
    }

    public class ActualDrawerStateReport : AReport
    {
        public CountableCurrencyList ByCurrencies { get; set; }
        public DrawerReportPaymentTypeList ByPaymentTypes { get; set; }
        public decimal SimpleValueInput { get; set; }
        public decimal CountedDrawerValue { get; set; }
        public decimal ExpectedDrawerValue { get; set; }
        public decimal Difference { get; set; }

        /// <summary>
        /// Difference and SimpleValueInput are not consulted, so a report with only a difference
        /// and zero counted and expected values counts as having no data.
        /// </summary>
        public override bool SalesDataExists()
        {
            return this.CountedDrawerValue != 0m || this.ExpectedDrawerValue != 0m;
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            return this.ByCurrencies;
        }

        /// <summary>
        /// False when no currency list is attached.
        /// </summary>
        public bool ContainsAnyCountedValues()
        {
            return ByCurrencies != null && ByCurrencies.AnythingIsCounted();
        }
    }

    public class DrawerReportPaymentType
    {
        public CashFlowType PaymentType { get; set; }
        public decimal Expected { get; set; }
        public decimal Counted { get; set; }
        public decimal Difference { get; set; }
        public string IndividualPaymentTypeName { get; set; }

        public override string ToString()
        {
            return this.PaymentType.ToString() + " Total: " + this.Expected.ToString();
        }
    }
}
