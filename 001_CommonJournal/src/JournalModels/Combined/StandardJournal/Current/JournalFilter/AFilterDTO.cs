/*
 * Base for the journal filter DTOs, adding only the IsActive flag that every concrete filter
 * inherits, so the switch is stored apart from each filter's values.
 */
using System . Collections . Generic;
using Common_Journal . JournalModels . Combined.StandardJournal.Current.General.AccountableItems;
using Common_Journal . JournalModels . Combined.StandardJournal.Current.Receipt.General;
using Common_Journal . JournalModels . Combined.StandardJournal.Current.Receipt.General.Scontrino;
using Common_Journal . JournalModels . Combined.StandardJournal.Current.Receipt.SupplyClosingPaymentCancellation.General;
using Common_Journal . JournalModels . Combined.StandardJournal.Current.Receipt.Transaction.Enum;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter
{
    public abstract class AFilterDTO
    {
        /// <summary>
        /// False on a new instance, so a filter stays off until this is set.
        /// </summary>
        public bool IsActive
        {
            get;
            set;
        }
    }
}
