using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.UrgentPlu
{
    /// <summary>
    /// Contains all Informations about plus that were recently sold in a specific time range and were urgent
    /// </summary>
    public class UrgentPluReport : AReport
    {
        /// <summary>
        /// Urgent PLUs; null entries are ignored.
        /// </summary>
        public List<UrgentPluDTO> Plus { get; set; }

        /// <summary>
        /// True as soon as one PLU has a non-zero amount or count; null or empty lists give false.
        /// </summary>
        public override bool SalesDataExists()
        {
            if(Plus != null)
                foreach (UrgentPluDTO plu in Plus)
                {
                    if (plu != null)
                    {
                        if (plu.Amount != 0 || plu.Count != 0)
                            return true;
                    }
                }
            return false;
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            throw new NotImplementedException();
        }
    }
}
