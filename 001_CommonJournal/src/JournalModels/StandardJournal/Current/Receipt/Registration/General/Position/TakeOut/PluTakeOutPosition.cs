/*
 * A takeout PLU line that only appends " PluTakeoutPosition" to the PLU text; AddOrAggregate turns
 * it into a plain PluPosition copy.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.TakeOut
{
    public class PluTakeOutPosition : PluPosition
    {
        public override string ToString()
        {
            return base.ToString() + " PluTakeoutPosition";
        }
    }
}
