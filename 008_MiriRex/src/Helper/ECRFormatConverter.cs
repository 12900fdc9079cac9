using System;

namespace MiriRex.Helper
{
    /// <summary>
    /// Turns a number given as text into the bytes of a register file field of a fixed length.
    /// Number, HexNumber and ReversedHexNumber are binary, low byte first; Number2 is binary, high
    /// byte first; Plain is packed decimal digits, low byte first.
    /// </summary>
    public static class ECRFormatConverter
    {
        public static byte[] ConvertValue(string pValue, DataFormat pFormat, int pLengthInByte)
        {
            byte[] result = new byte[pLengthInByte];
            long value = Int64.Parse(pValue);
            switch (pFormat)
            {
                case DataFormat.Plain:
                    string digits = value.ToString().PadLeft(pLengthInByte * 2, '0');
                    if (digits.Length > pLengthInByte * 2) throw new ArgumentOutOfRangeException("pValue");
                    for (int i = 0; i < pLengthInByte; i++)
                        result[pLengthInByte - 1 - i] = Convert.ToByte(digits.Substring(i * 2, 2), 16);
                    return result;
                case DataFormat.Number2:
                    for (int i = pLengthInByte - 1; i >= 0; i--, value >>= 8) result[i] = (byte)(value & 0xFF);
                    return result;
                default:
                    for (int i = 0; i < pLengthInByte; i++, value >>= 8) result[i] = (byte)(value & 0xFF);
                    return result;
            }
        }
    }
}
