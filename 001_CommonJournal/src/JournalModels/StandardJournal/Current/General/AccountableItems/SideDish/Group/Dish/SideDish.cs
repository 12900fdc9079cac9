/*
 * A side dish is a taxable item tied to a base Plu through PluID and identified by SideDishID; the
 * two-argument constructor marks it free. Its Equals hides the base overload and compares only
 * SideDishID, IsFreeSideDish and PluID, ignoring ID, Plu, Deleted and names. Which Equals runs
 * depends on the static type of the variable.
 */
using System;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Plu;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.SideDish.Group.Dish
{
    [Serializable]
    public class SideDish : ATaxableItem
    {
        public SideDish() { }
        public SideDish(long pPluBase, long pSideDishID)
        {
            this.PluID = pPluBase;
            this.IsFreeSideDish = true;
            this.SideDishID = pSideDishID;
        }

        public long SideDishID { get; set; }
        public Plu.Plu Plu { get; set; }
        public long PluID { get; set; }

        public bool IsFreeSideDish { get; set; }
        public bool Deleted { get; set; }

        public new bool Equals(SideDish pOther)
        {
            if (pOther == null) return false;
            if(this.SideDishID != pOther.SideDishID) return false;
            if (this.IsFreeSideDish != pOther.IsFreeSideDish) return false;
            if (this.PluID != pOther.PluID) return false;
            return true;
        }

    }
}
