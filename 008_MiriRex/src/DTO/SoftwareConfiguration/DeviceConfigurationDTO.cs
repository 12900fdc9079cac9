using System;
using MiriRex.Enum;
using MiriRex.Enum.SoftwareSwitches;

namespace MiriRex.DTO.SoftwareConfiguration {
    /// <summary>
    /// Hält alle Daten zur Konfiguration
    /// </summary>
    [Serializable]
    public class DeviceConfigurationDTO {
        /// <summary>
        /// Soll automatisch SerialPort gesucht werden oder wurde manuelle ein Port gesetz
        /// </summary>
        public ECRConfigurationSwitches.ManualAuto SerialPortDetection { get; set; }

        /// <summary>
        /// Comport für die Nullgeldquittung
        /// </summary>
        public int SerialPort { get; set; }

        /// <summary>
        /// ob die Adresse manuell eingegeben wurde
        /// </summary>
        public ECRConfigurationSwitches.ManualAuto SDDeviceDetection { get; set; }

        /// <summary>
        /// Device (Laufwerksbuchstabe) für ModuleTest mit SD-Karte
        /// </summary>
        public string SDDevice { get; set; }

        /// <summary>
        /// RS232 or SD
        /// </summary>
        public ECRCommunicationMedium PreferedMedium { get; set; }

        /// <summary>
        /// Eine Liste mit allen LogicalDrives angezeigt werden soll
        /// </summary>
        private bool mListAllLogicalDrives;
        /// <summary>
        /// Eine Liste mit allen LogicalDrives angezeigt werden soll
        /// </summary>
        public bool ListAllLogicalDrives {
            // A plain backing field, serialized like the automatic properties.
            get { return mListAllLogicalDrives; }
            set { mListAllLogicalDrives = value; }
        }
    }
}
