/*
 * Declares loading security data from a parameter object and listing the available storage
 * sources, in the same shape as IDataloaderService.
 */
using MiriRex.DTO.Dataloader.SecurityData.Para;
using MiriRex.DTO.Dataloader.SecurityData.Result;
using Common_Journal.Storage.General;

namespace DALNETEC_Core.Service.ServiceContract
{
    interface ISecurityDataLoaderService
    {
        SecurityDataResultList LoadSecurityData(SecurityDataLoaderParameter pPara);

        StorageList GetAvailableSources();
    }
}
