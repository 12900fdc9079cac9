/*
 * Declares one export step that turns export parameters into a list of files.
 */
using Common_Journal.General;
using MiriRex.DTO.Export;

namespace DALNETEC_Core.Service.SpecificExporter
{
    public interface IExporter
    {
        FileInfoList Export(ExportParamterDTO pParameter);
    }
}
