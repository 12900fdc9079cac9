/*
 * List of PLUs with two copying constructors that differ in depth. Passing a PluList picks the
 * first, which clones each Plu through its copy constructor; a plain List of Plu picks the second,
 * which adds the same Plu objects. Both drop null entries and accept a null source.
 */
using System . Collections . Generic;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . Plu
{
    [System.Serializable]
    public class PluList:List<Plu>
    {
        public PluList()
        { }

        public PluList(PluList pOther):this()
        {
            if(pOther != null)
            {
                foreach(Plu plu in pOther)
                {
                    if(plu != null)
                    {
                        this.Add(new Plu(plu));
                    }
                }
            }
        }


        public PluList ( List<Plu> pOtherList )
        {
            if( pOtherList != null )
            {
                foreach( Plu plu in pOtherList )
                {
                    if( plu != null )
                    {
                        this . Add ( plu );
                    }
                }
            }
        }
    }
}
