using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.InitFileInterpreter;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.ConfigurationTypes;
using MiriRex.DTO.Export;

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MiriRex.DTO.Cashregister.Customer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;

namespace MiriRex.DTO.Cashregister
{
    /// <summary>
    /// class for electronic cash register
    /// </summary>
    public class ElectronicCashRegisterDTO
    {
        /// <summary>
        /// Serialized with the register, unlike the [XmlIgnore] members, so InitFile must itself be
        /// XML-serializable.
        /// </summary>
        public InitFile LatestInitFile { get; set; }
        public long ID { get; set; }
        public DateTime LastEdit { get; set; }
        public DateTime LastDataIntegration { get; set; }

        /// <summary>
        /// Get-only, so XmlSerializer skips it. An unset date (default DateTime) reads as
        /// "unbekannt"; otherwise the month is written out by name in the current culture.
        /// </summary>
        public string LastDataIntegrationDateAsString
        {
            get
            {
                if (LastDataIntegration == default(DateTime))
                    return "unbekannt";
                else
                    return LastDataIntegration.ToString("dd.MMMM.yyyy H:mm:ss");
            }
        }
        /// <summary>
        /// Not written to XML; after deserialization it is null until assigned.
        /// </summary>
        [XmlIgnore]
        public ECRConfigurationDTO Configuration { get; set; }
        public string FilesystemPath { get; set; }

        /// <summary>ElectronicCashRegister metadata</summary>
        [XmlIgnore]
        public ECRMetaDataDTO ECRMetaData { get; set; }

        /// <summary>the cash register model</summary>
		public ECRModelDTO Model { get; set; }

        public int ECRNumber { get; set; }
        public string TaxID { get; set; }
        public string Name { get; set; }
        public CustomerDataDTO CustomerData { get; set; }
        public string Serial { get; set; }

        /// <summary>
        /// contains all elements of the standard journal (on background storage)
        /// </summary>
        [XmlIgnore]
        public StandardJournal Journal { get; set; }
        /// <summary>Beschreibung</summary>
        public string Description { get; set; }

        /// <summary>DALNETEC Anwenderversion mit welcher die Daten der Kasse erfasst wurden</summary>
        public string DALNETECVersion { get; set; }

        /// <summary>History of exported files</summary>
        [XmlIgnore]
        public List<ExportResultDTO> Exports { get; set; }        

        /// <summary>flag for editing register</summary>
        [XmlIgnore]
        public bool IsConfigureable { get; set; }

        /// <summary>
		/// Use model for string representation.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
        {
            // Without a model the register shows as "???".
            if (this.Model != null)
                return this.Model.ToString();
            return "???";
        }
    }
}
