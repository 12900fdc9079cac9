/*
 * Root of the measure hierarchy: every measure stores one decimal Value, can accumulate into it
 * with AddToValue, and reports whether it is non-zero. The XmlInclude attributes register the
 * derived types with XmlSerializer, so a member or list typed as AMeasure can be written and read
 * back as the concrete subclass, marked by an xsi:type attribute. A subclass that is not
 * registered here makes XmlSerializer throw when it meets an instance through the base type.
 * ImportantMeasure is a plain flag carried alongside the value; in the code shown, only
 * TotalDrawerValueMeasure sets it to true.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.GrandTotal;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Department;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Return;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures
{
    /// <summary>
    /// Basisklasse für alle Meassures. Die beinhalteten primitive Datentypen um Sprach und Framework-
    /// unabhängig zu sein (im Grunde). Die Basisklasse implementiert einen einfachen Value decimal.
    /// Da jeder Betrag von erhaltener Ware referenziert sein muss, trägt diese hier einen Zähler für
    /// die Belege.
    /// </summary>
    /// 
    [System.Xml.Serialization.XmlInclude(typeof(NetGrandTotalMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(SingleTaxrateGrossAmountMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(SingleTaxrateNetAmountMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(SingleTaxrateNetAmountMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(SingleTaxrateTaxAmountMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(SingleTaxrateNegativeTurnoverMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(TaxAmountMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(WithAllTaxsMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(ReturnMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(ChargeDiscountMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(CashInDrawerMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(GenericDrawerStateMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(ForeignCurrencyInDrawerMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(DrawbackMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(GrandTotalMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(NegativeGrandTotalMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(CreditOverUnderTenderMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(GrossMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(NegativeDepartmentMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(NegativeTotalMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(PositionCancelMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(ReceiptCancelMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(InstantCancelMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(ReturnMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(ChangeInMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(ChangeOutMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(PayinMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(PayoutMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(CardOverUnderTenderMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(AllPaymentTypesMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(GenericPaymentTypeMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(CashOverUnderTenderMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(PayinMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(CardOverUnderTenderMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(CashOverUnderTenderMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(GenericPaymentTypeMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(CheckOverUnderTenderMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(CouponOverUnderTenderMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(GenericDrawerStateMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(GenericPaymentTypeMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(AllCancelMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(ForeignCurrncyPaymentMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(TipPaymentMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(SalesNeutralDepartmentMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(SalesNeutralNegativeDepartmentMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(CommissionMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(DeleteCounterMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(GuestCounterMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(NoSaleMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(PowerOnOffCounterMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(RoundingDifferenceMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(OpenTablesMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(ForclyClosedTablesMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(DepartmentTotalMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(GrossMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(TrainingTurnoverMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(GrossTotalMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(NetTotalMeasure))]
    [System.Xml.Serialization.XmlInclude(typeof(TotalDrawerValueMeasure))]
  public abstract class AMeasure
    {
        /// <summary>
        /// Defaults to false. As a public read-write property it is serialized with the value, so a
        /// flag set before writing survives a round trip through XmlSerializer.
        /// </summary>
        public bool ImportantMeasure { get; set; }

        /// <summary>
        /// Subclass constructors use this to set the starting amount. AMeasureWithCounter forwards
        /// its amount argument here, so new GrossSalesMeasure(3, 12.50m) starts with Value 12.50.
        /// </summary>
        protected AMeasure(decimal pValue)
        {
            Value = pValue;
        }

        /// <summary>
        /// Leaves Value at the decimal default of 0. Parameterless subclass constructors such as
        /// TotalTurnoverMeasure() reach the base through this path.
        /// </summary>
        protected AMeasure()
        {
        }

        /// <summary>
        /// Adds to Value instead of replacing it, so aggregating several sources means one call per
        /// source. A negative amount lowers the value: 10.50 followed by AddToValue(-2.50) gives
        /// 8.00. Going beyond the decimal range throws OverflowException.
        /// </summary>
        public void AddToValue(decimal pAmount)
        {
            Value += pAmount;
        }

        /// <summary>
        /// Diese Property beinhaltet immer den Wert/Messdaten.
        /// Unterklassen bieten weitere Möglichkeiten für zählerstände usw.
        /// </summary>
        public decimal Value { get; set; }


        public override string ToString()
        {
            // The decimal is formatted with the current culture, so a value of 12.5 prints as
            // "GrossSalesMeasure Value: 12.5" under en-US and "12,5" under a German culture. The
            // name comes from the runtime type, so each subclass prints its own name.
            string retVal = GetType().Name + " Value: " + Value;
            return retVal;
        }

        /// <summary>
        /// True for any non-zero Value, negatives included. This method is not virtual, and
        /// AMeasureWithCounter declares its own HasAnyValue that hides it. A call through an
        /// AMeasure reference therefore checks only Value: a measure with counter 3 and value 0
        /// returns false there but true through an AMeasureWithCounter reference.
        /// </summary>
        public bool HasAnyValue()
        {
            return Value != 0;
        }
    }
}
