/*
 * Extends full CRUD over StandardJournal with a per-cash-register journal query and a journal-file
 * existence check.
 */
using Common_Journal.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using MiriRex.DTO.Cashregister;

namespace DALNETEC_DataAccessLayer.Dao.Interface
{
    public interface IStandardJournalDao : IFullCRUDDao<StandardJournal>
    {
        /// <summary>
        /// pFilter is optional and defaults to null, so callers may omit the TimeRange.
        /// </summary>
        StandardJournal GetJournalByCashregister(CashRegister pCashregister, TimeRange pFilter = null);
        bool AnyJournalFilesExists(CashRegister pCashregister);
    }
}
