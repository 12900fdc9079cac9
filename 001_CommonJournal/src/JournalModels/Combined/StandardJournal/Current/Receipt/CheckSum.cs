/*
 * Holds a checksum as hexadecimal text and offers it as an int. AsString reads the stored text
 * through ConvertHelper.StringToSize with size 8 and fill "0", and AsInt converts that text from
 * hexadecimal. Each Add overload reads AsInt, adds its value, and stores the sum back as
 * hexadecimal text.
 */
using System;
using Common_Journal.Helper.Converter;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt
{
	[Serializable]
	public class CheckSum
	{
        private string mAsString;
        public CheckSum(CheckSum pOverallCheckSum)
            : this()
        {
            this.AsString = pOverallCheckSum.AsString;

        }

		public CheckSum()
		{
		}
		public string AsString
		{
            get { return ConvertHelper.StringToSize(mAsString, 8, "0", true); }
            set { mAsString = value; }

		}
		public int AsInt
		{
			get
			{
				// When AsString gives null or empty text, the checksum counts as 0, so an Add on a
				// new instance starts from 0.
				if (string.IsNullOrEmpty(AsString))
				{
					return 0;
				}
				return ConvertHelper.HexadecimalToDecimal(AsString);
			}
		}

		public bool Equals(CheckSum pOther )
		{

			if (pOther.AsString != this.AsString)
			{
				return false;
			}
			return true;
		}

		public void Add(byte pB )
		{
			int checkSum = this.AsInt;
			checkSum += pB;
			this.AsString = ConvertHelper.DecimalToHexadecimal(checkSum);
		}
        public void Add(int pB)
        {
            int checkSum = this.AsInt;
            checkSum += pB;
            this.AsString = ConvertHelper.DecimalToHexadecimal(checkSum);
        }

        public override string ToString()
        {
            return "0x" + this.AsString + "h\n" + this.AsInt.ToString() + "int";
        }
	}
}
