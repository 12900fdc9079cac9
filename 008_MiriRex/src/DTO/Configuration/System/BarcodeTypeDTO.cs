/*
 * Describes one barcode type setting: its code number, digit counts, header and prefix, plus four
 * switches stored as int properties with enum-typed views. Only CodeNumber raises a change
 * notification, through ADTO's OnPropertyChanged. Setting any of the other properties notifies no
 * listener.
 */
using log4net;
using MiriRex.Helper;
using System;

namespace MiriRex.DTO.Configuration.System
{
    public class BarcodeTypeDTO : ADTO
    {
        private int mCodeNumber;
        /// <summary>
        /// The event fires on every set, even when the new value equals the old one.
        /// </summary>
        public int CodeNumber { get { return mCodeNumber; } set { mCodeNumber = value; OnPropertyChanged(new global::System.ComponentModel.PropertyChangedEventArgs(nameof(CodeNumber))); } }

        public int Digits { get; set; }
        public int MaxDigits { get; set; }
        public string Header { get; set; }
        public int Prefix { get; set; }

        public int InformationTypeAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.InformationType InformationType { get { return (MiriRex.Enum.ECRConfigurationSwitches.InformationType)InformationTypeAsInt; } set { InformationTypeAsInt = (int)value; } }

        public int CheckDigitAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.WithWithout CheckDigit { get { return (MiriRex.Enum.ECRConfigurationSwitches.WithWithout)CheckDigitAsInt; } set { CheckDigitAsInt = (int)value; } }

        public int MultiplicationAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.Multiplier Multiplication { get { return (MiriRex.Enum.ECRConfigurationSwitches.Multiplier)MultiplicationAsInt; } set { MultiplicationAsInt = (int)value; } }

        public int ForeignCurrencyAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.ForeignCurrency ForeignCurrency { get { return (MiriRex.Enum.ECRConfigurationSwitches.ForeignCurrency)ForeignCurrencyAsInt; } set { ForeignCurrencyAsInt = (int)value; } }


        /// <summary>
        /// For example, code number 7 gives "Barcode: 7".
        /// </summary>
        public override string ToString()
        {
            return "Barcode: " + CodeNumber.ToString();
        }
    }
}
