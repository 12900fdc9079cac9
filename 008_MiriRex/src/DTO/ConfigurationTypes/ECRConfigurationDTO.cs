/*
 * Describes one stored cash register configuration: its name, transfer direction and medium,
 * creation time, and a set of sub configurations. Six of the seven sub configurations are held
 * both as an object and as a separate long ID. Only CreationDate raises a change notification,
 * through OnPropertyChanged inherited from ADTO; the other setters are plain. XmlSerializer skips
 * members marked XmlIgnore, so the owning register and the disk folder path are left null when the
 * object is read back from XML.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.SoftwareConfiguration;
using MiriRex.Enum.SoftwareSwitches;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class ECRConfigurationDTO : ADTO
    {
        private DateTime mCreationDate;

        public string RelativePathToOriginalFiles { get; set; }

        public long ID { get; set; }

        /// <summary>User entered configuration name.</summary>
        public string ConfigurationName { get; set; }

        /// <summary>Direction of communication.</summary>
        public FileTransferDirection IncomingOutgoing { get; set; }

        /// <summary>Hardware used for communication.</summary>
        public ECRCommunicationMedium ECRCommunicationMedium { get; set; }

        public DateTime CreationDate
        {
            get { return mCreationDate; }
            set
            {
                mCreationDate = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CreationDate"));
            }
        }

        [XmlIgnore]
        public string CreationDateAsString
        {
            // Formats with the current culture: two-digit day, full month name, four-digit year,
            // then the hour in 24-hour form without a leading zero, separated by dots and colons.
            get { return CreationDate.ToString("dd.MMMM.yyyy H:mm:ss"); }
        }

        [XmlIgnore]
        public ElectronicCashRegisterDTO BelongsToCashregister { get; set; }

        /// <summary>Directory of the configuration folder on disk.</summary>
        [XmlIgnore]
        public string FileSystempath { get; set; }


        #region Sub configurations
        public PopUpAndMacroListConfigurationDTO PopUpAndMacroListConfiguration { get; set; }
        /// <summary>
        /// Each ID value is a separate property, and this class does not keep it in step with the
        /// paired object.
        /// </summary>
        public long LayoutConfigurationID { get; set; }
        public LayoutConfigurationDTO LayoutConfiguration { get; set; }
        public long ClerkConfigurationID { get; set; }
        public ECRClerkConfigurationDTO ClerkConfiguration { get; set; }
        public long PluConfigurationID { get; set; }
        public ECRPLUConfigurationDTO PLUConfiguration { get; set; }
        public long DepartmentConfigurationID { get; set; }
        public ECRDepartmentConfigurationDTO DepartmentConfiguration { get; set; }
        public long SystemConfigurationID { get; set; }
        public ECRSystemConfigurationDTO SystemConfiguration { get; set; }
        public long LogoConfigurationID { get; set; }
        public ECRLogoConfigurationDTO LogoConfiguration { get; set; }
        #endregion
        /// <summary>Is this configuration the current configuration for the cash register?</summary>
        public bool IsCurrentConfiguration { get; set; }


        public override string ToString()
        {
            // Falls back to a fixed text when the name is null or empty.
            if (!string.IsNullOrEmpty(ConfigurationName)) { return ConfigurationName; }
            return "no name config";
        }
    }
}
