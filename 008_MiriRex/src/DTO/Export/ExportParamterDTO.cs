using System;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter;
using MiriRex.DTO.Cashregister;
using MiriRex.Enum.SoftwareSwitches;

namespace MiriRex.DTO.Export {
    /// <summary>
    /// Parameter für einen Exporten 
    /// </summary>
    [Serializable]
    public class ExportParamterDTO {
        /// <summary>
        /// Directory wo Exportdatei landen soll
        /// </summary>
        public string ExportDirectory { get; set; }

        /// <summary>
        /// Auswahl der Journalformate es existieren auch Besonderheiten - da
        /// die Journaldaten nicht dem Journalformate entsprechen z.B. PosiExport
        /// </summary>
        public ExportFileFormat ExportFileFormat { get; set; }

        /// <summary>
        /// Erfasst CashRegister von welchem Informationen exportiert werden
        /// </summary>
        [XmlIgnore]
        public CashRegister CashRegisterToExport { get; set; }

        /// <summary>
        /// Filterparameter für Filtern von Journaleinträgen
        /// </summary>
        [XmlIgnore]
        public JournalFilterParameterDTO Filter { get; set; }
    }
}
