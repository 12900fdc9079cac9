/*
 * Keeps VAT containers per rate. It supports deep copying, lookup by rate or id, negating all
 * amounts, and merging another list into this one by rate.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.VatContainer
{
    public class VatContainerList : List<VATContainer>
    {
        public VatContainerList(VatContainerList vats)
        {
            foreach (VATContainer vat in vats)
            {
                VATContainer copyvat = new VATContainer(vat);
                this.Add(copyvat);
            }
        }

        public VatContainerList()
        {}

        /// <summary>
        /// Returns the first container whose rate equals the given one, or null. AddValues relies
        /// on the null to detect a rate it does not have yet.
        /// </summary>
        public VATContainer GetVatContainerByRate(decimal rate)
        {
            foreach (var vatContainer in this)
            {
                if (vatContainer.tim_rate == rate)
                    return vatContainer;
            }
            return null;
        }

        public void ReverseValues()
        {
            foreach (var vatContainer in this)
            {
                vatContainer.ReverseValues();
            }
        }

        /// <summary>
        /// For a rate not yet present, the incoming container object itself is added, not a copy,
        /// so both lists then share it. Example: merging {19%: +100} into {19%: +50, 7%: +10} gives
        /// 19%: +150 and leaves 7% unchanged.
        /// </summary>
        public void AddValues(VatContainerList vatContainerList)
        {
            foreach (var vatContainerToBeAdded in vatContainerList)
            {
                VATContainer vatContainer = this.GetVatContainerByRate(vatContainerToBeAdded.tim_rate);
                if (vatContainer == null)
                {
                    this.Add(vatContainerToBeAdded);
                } else
                {
                    vatContainer.AddValues(vatContainerToBeAdded);
                }
            }

        }

        /// <summary>
        /// Compares each long id with the int argument and returns the first match, or null.
        /// </summary>
        public VATContainer GetByID(int p0)
        {
            foreach (var elem in this)
            {
                if (elem.id == p0)
                    return elem;
            }

            return null;
        }
    }
}
