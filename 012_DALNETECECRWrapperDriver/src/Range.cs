/*
 * Holds an integer interval, or a single number when both ends are equal, and tests whether a
 * value falls inside it.
 */
namespace DALNETEC_ECRWrapper.Driver
{
    internal class Range
    {
        #region properties
        public int RangeFrom { get; set; }
        public int RangeTo { get; set; }
        #endregion properties

        #region ctor
        public Range(int pRangeFrom, int pRangeTo)
        {
            RangeTo = pRangeTo;
            RangeFrom = pRangeFrom;
        }

        public Range(int pSingleRange)
        {
            RangeFrom = pSingleRange;
            RangeTo = pSingleRange;
        }
        #endregion ctor

        #region functions
        public bool IsInRange(int pNumber)
        {
            // Both ends are inclusive: Range(3, 5) accepts 3, 4 and 5. If RangeFrom exceeds
            // RangeTo, no number matches.
            return RangeFrom <= pNumber && pNumber <= RangeTo;
        }
        #endregion functions
    }
}
