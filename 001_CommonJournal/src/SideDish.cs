/*
 * Taxable side dish tied to a PLU by PluID and optionally by a Plu object, with its own
 * SideDishID, a free flag and a Deleted mark.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Abstract;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . SideDish . Group . Dish
{
    [Serializable]
    public class SideDish : ATaxableItem
    {
        public SideDish ( )
        { }

        /// <summary>
        /// Side dishes made this way are always marked free.
        /// </summary>
        public SideDish( long pPluBase , long pSideDishID):this()
        {
            PluID = pPluBase;
            IsFreeSideDish = true;
            SideDishID = pSideDishID;
         }

        public long SideDishID
        {
            get;
            set;
        }

        /// <summary>
        /// Independent of PluID; nothing here keeps the object and the ID in agreement.
        /// </summary>
        public Plu . Plu Plu
        {
            get;
            set;
        }

        public long PluID
        {
            get;
            set;
        }

        public bool IsFreeSideDish
        {
            get;
            set;
        }

        public bool Deleted
        {
            get;
            set;
        }

        /// <summary>
        /// Equal when SideDishID, IsFreeSideDish and PluID match; ID, Name, Plu and Deleted are
        /// ignored, and null is never equal. Called through an ATaxableItem-typed reference, the
        /// base overload runs instead and compares ID only.
        /// </summary>
        public bool Equals(SideDish pOther)
        {
            if(pOther == null )
            {
                return false;
            }
            if( SideDishID != pOther . SideDishID )
            {
                return false;
            }
            if( IsFreeSideDish != pOther . IsFreeSideDish )
            {
                return false;
            }
            if( PluID != pOther . PluID )
            {
                return false;
            }
            return true;
        }
    }
}
