/*
 * Describes a charge or discount figure: the counter and amount go to the base class, while the
 * scope, function ID, value and value type are stored beside them.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount
{
    public class TotalChargeDiscountMesaure : ChargeDiscountMeasure
    {
        /// <summary>
        /// Always passes function ID 0. Because this is a subclass,
        /// MeasureList.GetChargeDiscountMeasureByScope still returns it when its Scope matches.
        /// </summary>
        public TotalChargeDiscountMesaure(int pCount, decimal pAmount) : base(pCount, pAmount,0)
        {
        }

        public TotalChargeDiscountMesaure() : base(0, 0, 0)
        {
        }
    }

    [Serializable]
    public class ChargeDiscountMeasure : AMeasureWithCounter
    {
        public ChargeDiscountMeasure(int pCount, decimal pAmount,int pFunctionID=0) : base(pCount, pAmount)
        {
            FunctionID = pFunctionID;
        }

        public ChargeDiscountMeasure()
        {
        }

        public ChargeDiscountScope Scope { get; set; } 
        public int FunctionID { get; set; }

        public decimal ChargeDiscountValue { get; set; }

        public ChargeDiscountValueType ValueType { get; set; }
    }
}
