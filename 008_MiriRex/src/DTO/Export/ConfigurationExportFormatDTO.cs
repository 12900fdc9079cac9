using MiriRex.Enum.SoftwareSwitches;

namespace MiriRex.DTO.Export {
    /// <summary>
    /// Enthält Namen und Beschreibung der Exportformate
    /// </summary>
    public class ConfigurationExportFormatDTO {
        /// <summary>
        /// Name des Exports
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Format als Enumerationswert
        /// </summary>
        public ConfigurationExportFormat AsEnum { get; set; }

        /// <summary>
        /// Beschreibung des Formates
        /// </summary>
        public string Description { get; set; }
    }
}
