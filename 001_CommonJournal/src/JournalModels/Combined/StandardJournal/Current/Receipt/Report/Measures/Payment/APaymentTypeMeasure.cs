/*
 * Builds payment-type measures on top of the counter measure. APaymentTypeMeasure adds an
 * individual payment-type name and a cash-flow type, both set at construction.
 * AllPaymentTypesMeasure covers all types together with CashFlowType.Unknown, and AOverUnderTender
 * is the base of the over- and under-tender measures.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment.CashFlow;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    public class AllPaymentTypesMeasure : APaymentTypeMeasure
    {
        /// <summary>
        /// Chains to the two-argument constructor, so every instance starts with ImportantMeasure
        /// set to true.
        /// </summary>
        public AllPaymentTypesMeasure() : this(0, 0)
        {
        }

        public AllPaymentTypesMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount, "",
            CashFlowType.Unknown)
        {
            ImportantMeasure = true;
        }
    }

    public abstract class AOverUnderTender : APaymentTypeMeasure
    {
        /// <summary>
        /// Every over/under tender measure, including the card variant below, gets an empty
        /// individual name and CashFlowType.Cash from here.
        /// </summary>
        protected AOverUnderTender(int pCounter, decimal pAmount) : base(pCounter, pAmount, "", CashFlowType.Cash)
        {

        }
    }

    public abstract class APaymentTypeMeasure : AMeasureWithCounter
    {

        public string IndividualPaymentTypeName { get; set; }
        public CashFlowType CashflowType { get; set; }

        protected APaymentTypeMeasure(int pCounter, decimal pAmount, string pIndividualName, CashFlowType pType) : base(pCounter, pAmount)
        {
            this.IndividualPaymentTypeName = pIndividualName;
            this.CashflowType = pType;
        }
    }

    public class CardOverUnderTenderMeasure : AOverUnderTender
    {
        public CardOverUnderTenderMeasure() : base(0, 0)
        {

        }

        /// <summary>
        /// A call with no arguments binds to the parameterless constructor above, because C#
        /// prefers the candidate that needs no default values filled in. Both give a zero counter
        /// and a zero amount.
        /// </summary>
        public CardOverUnderTenderMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
        }


    }

    public class CashOverUnderTenderMeasure : AOverUnderTender
    {
        public CashOverUnderTenderMeasure() : base(0, 0)
        {

        }

        public CashOverUnderTenderMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
            
        }
    }

}
