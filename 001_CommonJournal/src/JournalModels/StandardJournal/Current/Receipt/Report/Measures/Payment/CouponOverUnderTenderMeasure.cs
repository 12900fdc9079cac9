/*
 * Coupon variant of AOverUnderTender; new CouponOverUnderTenderMeasure() picks the parameterless
 * constructor, which chains to (0, 0).
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    public class CouponOverUnderTenderMeasure : AOverUnderTender
    {
        public CouponOverUnderTenderMeasure() : this(0, 0m) { }

        public CouponOverUnderTenderMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount) { }
    }
}
