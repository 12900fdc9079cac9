/*
 * Barcode definition whose CodeNumber setter raises a change notification through the base class.
 * The remaining numeric settings are plain auto-properties. Each enum setting is kept in a
 * companion int property that its enum property casts to and from.
 */
using System.ComponentModel;
using MiriRex.Enum;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class BarcodeTypeDTO : ADTO
    {
        /// <summary>
        /// Backing field for CodeNumber, kept explicit so the setter can notify after storing.
        /// </summary>
        private int mCodeNumber;

        public int CodeNumber
        {
            get { return mCodeNumber; }
            // Notifies on every assignment, even when the new value equals the old one.
            set
            {
                mCodeNumber = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CodeNumber"));
            }
        }

        public int Digits { get; set; }

        public int MaxDigits { get; set; }

        public string Header { get; set; }

        public int Prefix { get; set; }

        /// <summary>
        /// The int holds the value; any int casts to the enum without error, even one with no named
        /// member.
        /// </summary>
        public int InformationTypeAsInt { get; set; }

        public ECRConfigurationSwitches.InformationType InformationType
        {
            get { return (ECRConfigurationSwitches.InformationType) InformationTypeAsInt; }
            set { InformationTypeAsInt = (int) value; }
        }

        public int CheckDigitAsInt { get; set; }

        public ECRConfigurationSwitches.WithWithout CheckDigit
        {
            get { return (ECRConfigurationSwitches.WithWithout) CheckDigitAsInt; }
            set { CheckDigitAsInt = (int) value; }
        }

        public int MultiplicationAsInt { get; set; }

        public ECRConfigurationSwitches.Multiplier Multiplication
        {
            get { return (ECRConfigurationSwitches.Multiplier) MultiplicationAsInt; }
            set { MultiplicationAsInt = (int) value; }
        }

        public int ForeignCurrencyAsInt { get; set; }

        public ECRConfigurationSwitches.ForeignCurrency ForeignCurrency
        {
            get { return (ECRConfigurationSwitches.ForeignCurrency) ForeignCurrencyAsInt; }
            set { ForeignCurrencyAsInt = (int) value; }
        }

        /// <summary>
        /// A code number of 5 yields "Barcode: 5"; no other field appears.
        /// </summary>
        public override string ToString()
        {
            return "Barcode: " + CodeNumber;
        }
    }
}
