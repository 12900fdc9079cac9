/*
 * Declares loading cash register data from a parameter object and listing the storage sources that
 * data can come from.
 */
using MiriRex.DTO.Dataloader.CashregisterData.Parameter;
using MiriRex.DTO.Dataloader.CashregisterData.Result;
using Common_Journal.Storage.General;

namespace DALNETEC_Core.Service.ServiceContract
{
    interface IDataloaderService
    {
        CashregisterDataResultList LoadCashregisterData(CashregisterDataLoaderParameter pPara);

        StorageList GetAvailableSources();
    }
}
