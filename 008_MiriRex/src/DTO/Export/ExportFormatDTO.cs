using System;
using MiriRex.Enum.SoftwareSwitches;

namespace MiriRex.DTO.Export {
    /// <summary>
    /// Erweiterung des ConfigurationExportFormatDTO um ExportFormat und
    /// Unterstützung der Funktionen
    /// </summary>
    [Serializable]
    public class ExportFormatDTO {
        public ExportFileFormat AsEnum { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// ob das Exportformat, einen Filter beim Export des Journals unterstützt
        /// </summary>
        public bool JournalFilterable { get; set; }

        /// <summary>
        /// ob das Exportformat das Journal Objekt benötigt
        /// - das passende Modul muss die propertie Journal füllen
        /// </summary>
        public bool JournalNeeded { get; set; }
    }
}
