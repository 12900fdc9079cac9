/*
 * A List of PluDTO with helpers keyed by PluID. Lookups scan from the front and return the first
 * match, so if two entries share a PluID, only the earlier one is ever found.
 */
using log4net;
using MiriRex.Helper;
using System.Linq;

namespace MiriRex.DTO.Configuration.Plu
{
    public class PluList : global::System.Collections.Generic.List<PluDTO>
    {
        /// <summary>
        /// Remove uses default equality, and PluDTO does not override Equals, so only the same
        /// instance is replaced and moved to the end. A different object with the same PluID is
        /// simply added next to the old one.
        /// </summary>
        public void AddOrRefresh(PluDTO pModel)
        {
            if (pModel == null)
            {
                return;
            }

            this.Remove(pModel);
            this.Add(pModel);
        }

        /// <summary>
        /// OrderBy keeps the original order among equal PluIDs. The list is refilled in place, so
        /// code holding this list object sees the sorted order.
        /// </summary>
        public void SortByID()
        {
            var sortedList = this.OrderBy(p => p.PluID).ToList();
            this.Clear();
            foreach (PluDTO p in sortedList)
            {
                this.Add(p);
            }
        }


        public bool ContainsPluID(long pPluID)
        {
            PluDTO PluDTO = GetByPluID(pPluID);
            return PluDTO != null;
        }

        /// <summary>
        /// pPlu must not be null, because its PluID is read before any check.
        /// </summary>
        public void AddIfNotExists(PluDTO pPlu)
        {
            if (ContainsPluID(pPlu.PluID))
            {
                return;
            }

            Add(pPlu);
        }

        public PluDTO GetByPluID(long pluPluID)
        {
            foreach (PluDTO PluDTO in this)
            {
                if (PluDTO.PluID == pluPluID)
                {
                    return PluDTO;
                }
            }
            return null;
        }
    }
}
