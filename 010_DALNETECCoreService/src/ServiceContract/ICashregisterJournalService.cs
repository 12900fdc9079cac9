using CytaNex.IF.LogMessageLink;
using Common_Journal.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.General.Export;
using Common_Journal.Storage.General;
using MiriRex.DTO.Cashregister;
using DALNETEC_Core.Service.Journal;

namespace DALNETEC_Core.Service.ServiceContract
{
    public interface ICashregisterJournalService
    {
        /// <summary>
        /// Declares the journal contract for a cash register: loading its standard journal,
        /// optionally limited to a time range, checking whether one exists, and exporting it.
        /// </summary>
        StandardJournal LoadJournalByCashregister(CashRegister pCashregister, TimeRange pFilter = null);

        bool JournalExists(CashRegister pModel);

        ExportResult ExportJournal(CashregisterExportParameter pParameter);
    }
}
