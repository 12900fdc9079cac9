using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.General
{
    /// <summary>
    /// Liste von Betragstypen für die diese Umsatzsteuer gilt.
    /// (inkl, exkl und auch VAT)
    /// </summary>
    [Serializable]
    public class AmountsPerVatID : List<VatAmount>
    {
        /// <summary>
        /// Copy constructor: makes a deep copy of each VatAmount; a null source gives an empty
        /// list.
        /// </summary>
        public AmountsPerVatID(AmountsPerVatID pAmountPerVatID)
        {
            if (pAmountPerVatID != null)
            {
                foreach (var item in pAmountPerVatID)
                {
                    // A null item still becomes an empty VatAmount with id 0, because the
                    // VatAmount copy constructor accepts null.
                    Add(new VatAmount(item));
                }
            }
        }

        public AmountsPerVatID()
        {
        }

        /// <summary>
        /// Items are joined with no separator between them.
        /// </summary>
        public override string ToString()
        {
            var retVal = "";
            foreach (var item in this)
            {
                if (item != null)
                {
                    retVal += item.ToString();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Liefert den gesamten Betrag der in diesem Element
        /// enthalten ist.
        /// </summary>
        /// <returns></returns>
        public decimal GetFullAmount()
        {
            // Only incl_vat is summed; excl_vat and vat are ignored here.
            decimal sum = 0;
            foreach (var item in this)
            {
                if (item != null)
                {
                    sum += item.incl_vat;
                }
            }
            return sum;
        }

        /// <summary>
        /// Fügt den übergebenen Betrag hinzu.
        /// Hierbei wird nach der VAT-ID unterschieden (pro ID nur ein Element möglich) 
        /// Es wird aber immer der gleiche Betrag hinzugefügt.
        /// </summary>
        public void AddOrAggregate(AmountsPerVatID pAmountPerVatID)
        {
            // Merges by id, so each id appears at most once after merging. For example, id 1 with
            // 10 plus id 1 with 5 gives id 1 with 15.
            if (pAmountPerVatID != null)
            {
                foreach (var item in pAmountPerVatID)
                {
                    if (item != null)
                    {
                        var temp = GetVatByID(item.id);
                        if (temp == null)
                        {
                            // Copies the item so that later merging never changes the caller's
                            // object.
                            temp = new VatAmount(item);
                            Add(temp);
                        }
                        else
                        {
                            // All three fields are added separately; nothing here checks that
                            // incl_vat equals excl_vat plus vat.
                            temp.excl_vat += item.excl_vat;
                            temp.incl_vat += item.incl_vat;
                            temp.vat += item.vat;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holt den VatAmount mit der entsprechenden ID aus der Liste
        /// wenn nicht vorhanden null.
        /// </summary>
        private VatAmount GetVatByID(long pID)
        {
            // Returns the first match, so ids that were already duplicated before merging are not
            // joined.
            foreach (var item in this)
            {
                if ((item != null) && (item.id == pID))
                {
                    return item;
                }
            }
            return null;
        }
    }
}
