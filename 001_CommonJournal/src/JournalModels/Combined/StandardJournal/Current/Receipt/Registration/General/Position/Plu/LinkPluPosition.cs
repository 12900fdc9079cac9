/*
 * A Plu position that prefixes "Link Plu: " to its text. The is-PluPosition checks count it as a
 * sale, but exact-type lookups for PluPosition do not find it.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Plu = Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Plu.Plu;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu
{
    public class LinkPluPosition : PluPosition
    {
        #region Life Cycle

        public override string ToString()
        {
            return "Link Plu: " + base.ToString();
        }

        #endregion
    }
}
