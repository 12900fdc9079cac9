/*
 * Declares how function metadata is looked up: by function name, or returned for one FunctionDTO
 * or for a whole list of them.
 */
using System.Collections.Generic;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.Configuration.System.Functions;

namespace DALNETEC_Core.Service.ServiceContract
{
    interface IECRFunctionService
    {
        FunctionMetaDataDTO GetFunctionMetadataByFunctionName(string pFunctionName);

        List<FunctionDTO> GetFunctionMetadata(List<FunctionDTO> pFunctions);

        FunctionDTO GetFunctionMetadata(FunctionDTO pFunction);
    }
}
