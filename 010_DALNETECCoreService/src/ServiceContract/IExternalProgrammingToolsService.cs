/*
 * Lists external programming tools; pWithFoundData defaults to false.
 */
using MiriRex.DTO.Cashregister.ExternalTools;

namespace DALNETEC_Core.Service.ServiceContract
{
    public interface IExternalProgrammingToolsService
    {
        ExternalProgrammingToolListDTO GetAll(bool pWithFoundData = false);
    }
}
