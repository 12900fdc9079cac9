/*
 * Over/under tender measure with no added fields. Both constructors produce zero counter and
 * amount unless values are passed.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    public class CouponOverUnderTenderMeasure : AOverUnderTender
    {
        public CouponOverUnderTenderMeasure() : base(0, 0)
        {
        }

        public CouponOverUnderTenderMeasure(int pCounter=0,decimal pAmount=0) : base(pCounter, pAmount)
        {}
    }
}
