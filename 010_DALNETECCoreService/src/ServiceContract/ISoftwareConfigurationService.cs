/*
 * Declares storing and reading the software configuration, with Store returning a DTO, plus
 * listing the available themes.
 */
using MiriRex.DTO.SoftwareConfiguration;
using MiriRex.DTO.SoftwareConfiguration.Theme;

namespace DALNETEC_Core.Service.ServiceContract
{
    interface ISoftwareConfigurationService
    {
        SoftwareConfigurationDTO Store(SoftwareConfigurationDTO pDto);

        SoftwareConfigurationDTO GetSoftwareConfiguration();

        ThemeList GetThemes();
    }
}
