/*
 * Implemented by ECRConfigurationExportService; callers pick a format from GetFormats and pass it
 * to Export.
 */
using System.Collections.Generic;
using MiriRex.DTO.Export;
using DALNETEC_Core.Service.Configuration;

namespace DALNETEC_Core.Service.ServiceContract
{
    public interface IECRConfigurationExportService
    {
        ECRConfigurationExportResultDTO Export(ConfigurationExportParameter pParameter);

        List<ConfigurationExportFormatDTO> GetFormats();
    }
}
