/*
 * List of Plu items with two filling constructors that both skip null entries and accept a null
 * source. From a PluList it stores new Plu copies, so later edits to an entry's ID or Name do not
 * reach the source. From a plain List<Plu> it stores the same instances.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Plu
{
    [Serializable]
    public class PluList : List<Plu>
    {
        public PluList()
            : base()
        { }
        public PluList(PluList pOther) : base()
        {
            if (pOther != null)
                    foreach (Plu t in pOther)
                    {
                        if (t != null)
                        {
                        var nuPlu = new Plu(t);
                            this.Add(nuPlu);
                        }
                    }
        }

        public PluList(List<Plu> pOtherList)
            : base()
        {
            if (pOtherList != null)
                foreach (Plu t in pOtherList)
                {
                    if (t != null)
                    {
                        this.Add(t);
                    }
                }
        }
    }
}
