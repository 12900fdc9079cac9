/*
 * Declares one step that turns a list of data loader results into integration results.
 */
using MiriRex.DTO.Dataloader.General;
using MiriRex.DTO.Dataloader.Integration;
using DALNETEC_Core.Service.Dataloader;

namespace DALNETEC_Core.Service.ServiceContract
{
    public interface IDataIntegrationService
    {
        IntegrationResultList Integrate(DataLoaderResultList pLoaderResult);
    }
}
