using System;
using MiriRex.DTO.System;

namespace MiriRex.DTO.SoftwareConfiguration {
    /// <summary>
    /// DTO mit allen Informationen über die Konfiguration des Programmes, z.B. manueller Port etc
    /// </summary>
    [Serializable]
    public class SoftwareConfigurationDTO {
        /// <summary>
        /// Any of these may be null unless the loader fills them.
        /// </summary>
        public Theme.ThemeDTO SelectedTheme { get; set; }
        public string CultureName { get; set; }
        public SoftwareInformationDTO SoftwareInformation { get; set; }
        public DeviceConfigurationDTO DeviceConfiguration { get; set; }
    }
}
