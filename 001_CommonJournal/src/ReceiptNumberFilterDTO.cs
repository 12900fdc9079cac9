/*
 * Receipt-number range filter with lower and upper bounds as longs; nothing here orders or
 * validates them.
 */
namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . JournalFilter
{
    public class ReceiptNumberFilterDTO : AFilterDTO
    {
        public long ReceiptNumberFrom
        {
            get;
            set;
        }
        public long ReceiptNumberTo
        {
            get;
            set;
        }
    }
}
