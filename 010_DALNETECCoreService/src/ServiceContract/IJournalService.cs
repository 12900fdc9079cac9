using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration;
using Common_Journal.JournalModels.General.Export;

using Common_Journal.JournalModels.StandardJournal.Current;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.DateFilter;
using Common_Journal.JournalModels.General.DataModel.Metadata;
using Common_Journal.Converter.ResultParameter;

namespace DALNETEC_Core.Service.ServiceContract
{
    /// <summary>
    /// Journal access for a register: load, existence check and export.
    /// </summary>
    public interface IJournalService
    {
        /// <summary>
        /// Returns the register's journal. With a filter, the returned journal is the filtered
        /// conversion result.
        /// </summary>
        StandardJournal LoadJournalByCashregister(ElectronicCashRegisterDTO pCashregister, DateFilterDTO pFilter = null);

        /// <summary>
        /// Is there a Journal for the given Cashregister.
        /// </summary>
        /// <param name="pModel"></param>
        /// <returns></returns>
        bool JournalExists(ElectronicCashRegisterDTO pModel);

        /// <summary>
        /// Exports the requested Header, PLU, CR, etc. Data to the define outputFolder.
        /// </summary>
        /// <param name="pPara"></param>
        /// <returns></returns>
        ExportResult ExportJournal(ExportParameter pPara);
    }
}
