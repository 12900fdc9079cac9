/*
 * Defines the base of every report measure: AMeasure holds a running decimal Value, and
 * AMeasureWithCounter adds position-level and receipt-level counters. Concrete measures for taxes,
 * turnover, drawer, payments, special counters and totals derive from these two. The XmlInclude
 * list on AMeasure lets XmlSerializer write and read those derived types wherever a member is
 * declared as AMeasure, recording the concrete type in xsi:type. A measure is built with an
 * initial value and counter, then grown through AddToValue and the Increase methods as
 * transactions are summed.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.GrandTotal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Special;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Department;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral.ForclyClosed;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures
{
    // XmlSerializer accepts a derived type in an AMeasure-typed member only if the serializer
    // knows that type, for example through an entry here, so a new measure class needs its own
    // entry.
    [XmlInclude(typeof(TurnoverInclusiveTaxesMeasure))]
    //TaxMeasure
    [XmlInclude(typeof(SingleTaxrateGrossAmountMeasure))]
    [XmlInclude(typeof(SingleTaxrateNetAmountMeasure))]
    [XmlInclude(typeof(SingleTaxrateNetAmountMeasure))]
    [XmlInclude(typeof(SingleTaxrateTaxAmountMeasure))]
    [XmlInclude(typeof(SingleTaxrateNegativeTurnoverMeasure))]
    [XmlInclude(typeof(TaxAmountMeasure))]
    [XmlInclude(typeof(WithAllTaxsMeasure))]

    //Turnover
    [XmlInclude(typeof(AllCancelMeasure))]
    [XmlInclude(typeof(ChargeDiscountMeasure))]
    [XmlInclude(typeof(NegativeDepartmentMeasure))]
    [XmlInclude(typeof(NegativeTotalMeasure))]
    [XmlInclude(typeof(PositionCancelMeasure))]
    [XmlInclude(typeof(ReceiptCancelMeasure))]
    [XmlInclude(typeof(InstantCancelMeasure))]
    [XmlInclude(typeof(ReturnMeasure))]
    [XmlInclude(typeof(ReturnMeasure))]

    //drawer
    [XmlInclude(typeof(CashInDrawerMeasure))]
    [XmlInclude(typeof(GenericDrawerStateMeasure))]
    [XmlInclude(typeof(ForeignCurrencyInDrawerMeasure))]

    //payinpayout
    [XmlInclude(typeof(DrawbackMeasure))]
    [XmlInclude(typeof(ChangeInMeasure))]
    [XmlInclude(typeof(ChangeOutMeasure))]
    [XmlInclude(typeof(PayinMeasure))]
    [XmlInclude(typeof(PayoutMeasure))]

    //payment
    [XmlInclude(typeof(CardOverUnderTenderMeasure))]
    [XmlInclude(typeof(AllPaymentTypesMeasure))]
    [XmlInclude(typeof(GenericPaymentTypeMeasure))]
    [XmlInclude(typeof(CashOverUnderTenderMeasure))]
    [XmlInclude(typeof(PayinMeasure))]
    [XmlInclude(typeof(CardOverUnderTenderMeasure))]
    [XmlInclude(typeof(CashOverUnderTenderMeasure))]
    [XmlInclude(typeof(GenericPaymentTypeMeasure))]
    [XmlInclude(typeof(CheckOverUnderTenderMeasure))]
    [XmlInclude(typeof(CouponOverUnderTenderMeasure))]
    [XmlInclude(typeof(CreditOverUnderTenderMeasure))]
    [XmlInclude(typeof(ForeignCurrncyPaymentMeasure))]
    [XmlInclude(typeof(TipPaymentMeasure))]

    //special
    [XmlInclude(typeof(CommissionMeasure))]
    [XmlInclude(typeof(DeleteCounterMeasure))]
    [XmlInclude(typeof(GuestCounterMeasure))]
    [XmlInclude(typeof(NoSaleMeasure))]
    [XmlInclude(typeof(PowerOnOffCounterMeasure))]
    [XmlInclude(typeof(RoundingDifferenceMeasure))]

    //salesNeutral
    [XmlInclude(typeof(OpenTablesMeasure))]
    [XmlInclude(typeof(ForclyClosedTablesMeasure))]
    [XmlInclude(typeof(SalesNeutralDepartmentMeasure))]
    [XmlInclude(typeof(SalesNeutralNegativeDepartmentMeasure))]


    //positive turnover
    [XmlInclude(typeof(DepartmentTotalMeasure))]
    [XmlInclude(typeof(GrossTotalMeasure))]
    [XmlInclude(typeof(NetTotalMeasure))]
    [XmlInclude(typeof(TotalDrawerValueMeasure))]
    [XmlInclude(typeof(TurnoverInclusiveTaxesMeasure))]
    [XmlInclude(typeof(GrossMeasure))]
    [XmlInclude(typeof(TrainingTurnoverMeasure))]
    [XmlInclude(typeof(WithAllTaxsMeasure))]
    [XmlInclude(typeof(ReturnMeasure))]

    //total
    [XmlInclude(typeof(GrandTotalMeasure))]
    [XmlInclude(typeof(NegativeGrandTotalMeasure))]
    [XmlInclude(typeof(NetGrandTotalMeasure))]




    public abstract class AMeasure
    {
        // Defaults to false; AllPaymentTypesMeasure sets it to true in its constructor.
        public bool ImportantMeasure { get; set; }

        protected AMeasure(decimal pValue)
        {
            this.Value = pValue;
        }
        // Lets derived classes offer the public parameterless constructors that XmlSerializer
        // needs. Value then starts at 0 until the serializer sets it from the stored element.
        protected AMeasure()
        {

        }

        // Accumulates rather than replaces, so a negative amount lowers the total: Value 10
        // followed by AddToValue(-3) gives 7.
        public void AddToValue(decimal pAmount)
        {
            this.Value += pAmount;
        }

        public decimal Value { get; set; }

        public override string ToString()
        {
            return GetType().Name + " Value: " + Value.ToString();
        }

        // Looks only at Value and ignores the counters of derived classes.
        public bool HasAnyValue()
        {
            return Value != 0;
        }
    }

    /// <summary>
    /// Adds two counters kept as decimals. CounterPositionLevel is seeded from the constructor's
    /// int. CounterReceiptLevel is never set by a constructor, so it starts at 0 and changes
    /// through IncreaseCounterReceiptLevel or its setter.
    /// </summary>
    public abstract class AMeasureWithCounter : AMeasure
    {
        protected AMeasureWithCounter(int pCounter, decimal pAmount) : base(pAmount)
        {
            this.CounterPositionLevel = pCounter;
        }

        protected AMeasureWithCounter()
        {

        }

        /// <summary>
        /// The default step is 1, so after construction with counter 2, a call with no argument
        /// gives 3. Any decimal step, including a negative one, is added as given.
        /// </summary>
        public void IncreaseCounterPositionLevel(decimal pValue = 1)
        {
            CounterPositionLevel += pValue;
        }

        public void IncreaseCounterReceiptLevel(decimal pValue = 1)
        {
            CounterReceiptLevel += pValue;
        }

        public decimal CounterReceiptLevel { get; set; }
        public decimal CounterPositionLevel { get; set; }

        /// <summary>
        /// Builds on the base text, so the output starts with the concrete type name and Value,
        /// followed by both counters.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + " Count (pos): " + CounterPositionLevel.ToString()
                + " Count (rec): " + CounterReceiptLevel.ToString()
                + " Amount: " + Value.ToString();
        }

        /// <summary>
        /// Hides rather than overrides the base method, so the call is bound by the declared type.
        /// With Value 0 and CounterPositionLevel 3, it returns true through an AMeasureWithCounter
        /// reference but false through an AMeasure reference.
        /// </summary>
        public new bool HasAnyValue()
        {
            return Value != 0 || CounterPositionLevel != 0 || CounterReceiptLevel != 0;
        }
    }
}
