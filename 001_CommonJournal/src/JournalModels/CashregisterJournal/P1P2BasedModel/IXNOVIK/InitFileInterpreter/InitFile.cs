using Common_Journal.General.Enumerals;
using Helper_Versioning.DataTypes;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.InitFileInterpreter
{
    /// <summary>
    /// Result of parsing a register setup file. Serial, TaxID and Checksum hold the raw text
    /// slices; the other members are parsed values.
    /// </summary>
    public class InitFile
    {
        #region properties

        /// <summary>
        /// Softwareversion of the firmeware
        /// </summary>
        public SoftwareVersionNumber FirmwareVersion { get; set; }
        /// <summary>
        /// The model type of the ECR device
        /// </summary>
        public ECRModel ECRModel { get; set; }

        /// <summary>
        /// Indicates, what keys are shown to give a responce to a fiscalization-device, or cancel button etc etc.
        /// </summary>
        public KeyboardKeyType KeyboardKeyType{ get; set; }


        /// <summary>
        /// Serial number of the ECR-device
        /// </summary>
        public string Serial;
        /// <summary>
        /// Number of the ECR-device within the tax system
        /// </summary>
        public int ECRNumber;
        /// <summary>
        /// Tax-ID of the taxsystem in which the device is used
        /// </summary>
        public string TaxID;
        /// <summary>
        /// Identifier of the sd-card that can be used to store data
        /// </summary>
        public int SDCardNumber;
        /// <summary>
        /// Simple checksum that is calculated by just adding all bits with no overfolw, thus can be saved in only 32 bits.
        /// </summary>
        public string Checksum;
        #endregion
        /// <summary>
        /// Only the serial is shown, so lists and logs identify the register by its serial number.
        /// </summary>
        public override string ToString()
        {
            return Serial;
        }
    }
}
