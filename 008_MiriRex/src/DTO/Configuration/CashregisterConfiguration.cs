/*
 * Holds one complete cash register programming set: a name, metadata, transfer direction,
 * communication medium and creation date, plus one sub-configuration each for pop-up and macro
 * lists, keyboard layout, clerks, PLUs, departments, system settings and logos. The owning
 * register, the file system path and the formatted date carry XmlIgnore, so XML serialization of
 * the type skips them. Setting CreationDate calls OnPropertyChanged so bound views can refresh.
 */
using System;
using System.Xml.Serialization;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Logo;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System;
using MiriRex.Enum.SoftwareSwitches;

namespace MiriRex.DTO.Configuration
{
    public class CashregisterConfiguration : ADTO
    {
        private DateTime mCreationDate;

        public String ConfigurationName { get; set; }

        public CashregisterProgrammingMetadata Metadata { get; set; }

        public FileTransferDirection IncomingOutgoing { get; set; }

        public ECRCommunicationMedium ECRCommunicationMedium { get; set; }

        public DateTime CreationDate
        {
            get => mCreationDate;
            set
            {
                mCreationDate = value;
                // The field is stored before the notification, so listeners that read CreationDate
                // get the new value; the string passed must match the property name.
                OnPropertyChanged(new global::System.ComponentModel.PropertyChangedEventArgs("CreationDate"));
            }
        }

        [XmlIgnore]
        public String CreationDateAsString
        {
            // Read-only display text: dd is a two-digit day, MMMM is the full month name in the
            // current culture, and H is the hour without a leading zero.
            get { return CreationDate.ToString("dd.MMMM.yyyy H:mm:ss"); }
        }

        /// <summary>
        /// Not serialized, so a configuration read back from XML has no owning register until one
        /// is assigned.
        /// </summary>
        [XmlIgnore]
        public CashRegister BelongsToCashregister { get; set; }

        [XmlIgnore]
        public String FileSystempath { get; set; }

        public PopUpAndMacroListConfigurationDTO PopUpAndMacroListConfiguration { get; set; }

        public KeyboardLayoutConfiguration KeyboardLayoutConfiguration { get; set; }

        public ECRClerkConfiguration ClerkConfiguration { get; set; }

        public CashregisterPluConfiguration PLUConfiguration { get; set; }

        public CashregisterDepartmerntConfiguration DepartmentConfiguration { get; set; }

        public CashregisterSystemConfiguration SystemConfiguration { get; set; }

        public ECRLogoConfigurationDTO LogoConfiguration { get; set; }

        /// <summary>
        /// Falls back to a fixed placeholder when the name is null or empty, so display lists get a
        /// visible entry.
        /// </summary>
        public override String ToString()
        {
            if (!String.IsNullOrEmpty(ConfigurationName))
            {
                return ConfigurationName;
            }
            return "no name config";
        }
    }
}
