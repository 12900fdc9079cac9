using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase
{
    /// <summary>
    /// Liste von Geschäftsvorfällen
    /// </summary>
    public class BusinessCases : List<BusinessCase>
    {
        /// <summary>
        /// Liefert ALLE Mehrwertsteuer-Definitionen zurück -->
        /// Im Normalfall wird man nur eine Einzige finden. Theoretisch können es aber mehrere sein.
        /// Daher hier die Unterteilung in einzelne Definitionen.
        /// </summary>
        public AmountsPerVatID GetAggregatedTaxValues()
        {
            // Returns a new list, so the business cases themselves are never changed.
            var retVal = new AmountsPerVatID();
            foreach (var item in this)
            {
                if (item != null)
                {
                    retVal.AddOrAggregate(item.amounts_per_vat_id);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Fügt die Business-Case hinzu wenn der Betrag NICHT 0 ist.
        /// </summary>
        public void AddIfNotEmpty(BusinessCase pCase)
        {
            // Only incl_vat decides this; a case with a net total of 0 (for example +5 and -5) is
            // dropped.
            if ((pCase != null) && (pCase.GetTotalAmount() != 0))
            {
                Add(pCase);
            }
        }

        /// <summary>
        /// Liefert die Gesamtsumme aller Geschäftsvorfälle
        /// </summary>
        public decimal GetTotalSum()
        {
            decimal sum = 0;
            foreach (var item in this)
            {
                if (item != null)
                {
                    sum += item.GetTotalAmount();
                }
            }

            return sum;
        }

        /// <summary>
        /// Fügt die gegebene Business-Case hinzu oder aggregiert sie mit der
        /// schon vorhandenen.
        /// </summary>
        public void UpdateOrCreate(BusinessCase pCaseToAddOrUpdate)
        {
            if (pCaseToAddOrUpdate == null)
            {
                return;
            }
            // Matches on both type and name, so the same type under a different name gets its own
            // entry.
            var temp = GetByBcType(pCaseToAddOrUpdate.BcTypeEnum, pCaseToAddOrUpdate.name);
            if (temp == null)
            {
                // Stores a copy; the agency id is taken only from the first case added for a given
                // key.
                var newCase = new BusinessCase(pCaseToAddOrUpdate);
                Add(newCase);
                return;
            }
            if (temp.amounts_per_vat_id == null)
            {
                temp.amounts_per_vat_id = new AmountsPerVatID();
            }

            temp.amounts_per_vat_id.AddOrAggregate(pCaseToAddOrUpdate.amounts_per_vat_id);
        }


        /// <summary>
        /// Holt einen Geschäftsfall anhand des Business-Case Typs
        /// frei.
        /// </summary>
        private BusinessCase GetByBcType(BCTypeEnum pBcTypeAsEnum, string pName)
        {
            foreach (var item in this)
            {
                if ((item != null) && (item.BcTypeEnum == pBcTypeAsEnum) && (item.name == pName))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Aggregiert alle Business-Cases im gegebenen Container
        /// </summary>
        public void UpdateOrCreate(BusinessCases pBcs)
        {
            if (pBcs != null)
            {
                foreach (var item in pBcs)
                {
                    if (item != null)
                    {
                        UpdateOrCreate(item);
                    }
                }
            }
        }
    }
}
