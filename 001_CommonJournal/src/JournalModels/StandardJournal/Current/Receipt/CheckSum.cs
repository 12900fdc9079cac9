/*
 * Holds a running checksum as hexadecimal text. AsInt parses the stored text with ConvertHelper,
 * and each Add call adds its operand to that number and stores the sum back as hex text, so every
 * addition round-trips through the string form.
 */
using System;
using Common_Journal.Helper;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt
{
    [Serializable]
    public class CheckSum
    {
        private string mAsString;

        /// <summary>
        /// Copies the formatted AsString value of the source, not its raw field.
        /// </summary>
        public CheckSum(CheckSum pOverallCheckSum) : this()
        {
            AsString = pOverallCheckSum.AsString;
        }

        public CheckSum() { }

        /// <summary>
        /// Reads pass the stored text through ConvertHelper.StringToSize with size 8 and fill "0";
        /// writes store the value as given.
        /// </summary>
        public string AsString
        {
            get { return ConvertHelper.StringToSize(mAsString, 8, "0", true); }
            set { mAsString = value; }
        }

        public int AsInt
        {
            get
            {
                if (String.IsNullOrEmpty(AsString))
                    return 0;

                return ConvertHelper.HexadecimalToDecimal(AsString);
            }
        }

        /// <summary>
        /// Compares only the formatted AsString values; pOther must not be null.
        /// </summary>
        public bool Equals(CheckSum pOther)
        {
            if (pOther.AsString != AsString)
                return false;

            return true;
        }

        /// <summary>
        /// Example: with AsInt 10, adding byte 5 stores the hex form of 15.
        /// </summary>
        public void Add(byte pB)
        {
            var helper = AsInt;
            helper += pB;

            AsString = ConvertHelper.DecimalToHexadecimal(helper);
        }

        public void Add(int pB)
        {
            var helper = AsInt;
            helper += pB;

            AsString = ConvertHelper.DecimalToHexadecimal(helper);
        }

        public override string ToString()
        {
            return "0x" + AsString + "h\n" + AsInt + "int";
        }
    }
}
