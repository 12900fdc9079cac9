/*
 * Declares the data-access contract for raw cash-register journals. It covers lookups by
 * manufacturer and serial or by a CashRegister, an existence check, and two operations that take
 * JournalFiles with RegisterInfo and return a TouchedFileList or an IntegrationDataPoint.
 */
using Common_Journal.General.Enumerals;
using Common_Journal.Helper.JournalLoader;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Dataloader.Integration;

namespace DALNETEC_DataAccessLayer.Dao.Interface
{
    public interface IRawCashregisterJournalDao
    {
        /// <summary>
        /// pLoadExternalSecurity is optional and defaults to false, as it also does on
        /// GetByCashregister.
        /// </summary>
        ACashregisterJournalModel GetBySerial(Manufacturer pManufacturer, string pSerial, bool pLoadExternalSecurity = false);
        bool AnyDataExists(Manufacturer pMetadataManufacturer, string pCashregisterModelSerial);
        TouchedFileList CreateRawJournalDirectory(JournalFiles pFiles, RegisterInfo pRegisterInfo);
        ACashregisterJournalModel GetByCashregister(CashRegister pParameterCashRegister, bool pLoadExternalSecurity = false);
        IntegrationDataPoint CreateIntegrationPoint(JournalFiles pModel, RegisterInfo pRegisterInfo);
    }
}
