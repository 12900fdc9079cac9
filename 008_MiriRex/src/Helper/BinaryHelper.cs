using System;
using System.Text;

namespace MiriRex.Helper
{
    /// <summary>
    /// Bit and byte access on the content of register files. Bit 0 is the lowest bit of a byte;
    /// byte ranges are given by their first and last index, both included.
    /// </summary>
    public static class BinaryHelper
    {
        public static byte SetBit(byte pByte, int pBitIndex, bool pValue = true)
        {
            return pValue ? (byte)(pByte | (1 << pBitIndex)) : (byte)(pByte & ~(1 << pBitIndex));
        }

        public static bool GetBitOfByteArray(byte[] pBytes, int pByteIndex, int pBitIndex)
        {
            return (pBytes[pByteIndex] & (1 << pBitIndex)) != 0;
        }

        public static int GetByteAsInteger(byte[] pBytes, int pByteIndex)
        {
            return pBytes[pByteIndex];
        }

        /// <summary>
        /// Binary number, low byte first (the register's number format).
        /// </summary>
        public static long GetByteRangeAsNumberECRFormat(byte[] pBytes, int pStart, int pEnd)
        {
            long value = 0;
            for (int i = pEnd; i >= pStart; i--) value = (value << 8) | pBytes[i];
            return value;
        }

        /// <summary>
        /// Binary number, low byte first, as the element counts at the start of a file are kept.
        /// </summary>
        public static int GetByteRangeAsNumberECRFormatFromHex(byte[] pBytes, int pStart, int pEnd)
        {
            return (int)GetByteRangeAsNumberECRFormat(pBytes, pStart, pEnd);
        }

        /// <summary>
        /// Packed decimal digits, low byte first: 0x34 0x12 gives "1234".
        /// </summary>
        public static string GetByteRangeAsNumberPlain(byte[] pBytes, int pStart, int pEnd)
        {
            StringBuilder digits = new StringBuilder();
            for (int i = pEnd; i >= pStart; i--) digits.Append(pBytes[i].ToString("X2"));
            return digits.ToString();
        }

        /// <summary>
        /// Binary number, high byte first.
        /// </summary>
        public static long GetByteRangeAsNumberECRFormat2(byte[] pBytes, int pStart, int pEnd)
        {
            long value = 0;
            for (int i = pStart; i <= pEnd; i++) value = (value << 8) | pBytes[i];
            return value;
        }

        /// <summary>
        /// The bytes as hex digits in file order.
        /// </summary>
        public static string GetByteRangeAsNumber3(byte[] pBytes, int pStart, int pEnd)
        {
            StringBuilder digits = new StringBuilder();
            for (int i = pStart; i <= pEnd; i++) digits.Append(pBytes[i].ToString("X2"));
            return digits.ToString();
        }

        /// <summary>
        /// Stops at the first zero byte; pStrip also trims the spaces the register pads with.
        /// </summary>
        public static string GetByteRangeAsAscii(byte[] pBytes, int pStart, int pEnd, bool pStrip = true)
        {
            StringBuilder text = new StringBuilder();
            for (int i = pStart; i <= pEnd && i < pBytes.Length && pBytes[i] != 0; i++) text.Append((char)pBytes[i]);
            return pStrip ? text.ToString().Trim() : text.ToString();
        }

        public static byte[] Append(byte[] pFirst, byte[] pSecond)
        {
            byte[] result = new byte[pFirst.Length + pSecond.Length];
            Buffer.BlockCopy(pFirst, 0, result, 0, pFirst.Length);
            Buffer.BlockCopy(pSecond, 0, result, pFirst.Length, pSecond.Length);
            return result;
        }

        public static byte[] InvertByteArray(byte[] pBytes)
        {
            byte[] result = new byte[pBytes.Length];
            for (int i = 0; i < pBytes.Length; i++) result[i] = (byte)~pBytes[i];
            return result;
        }

        /// <summary>
        /// Reverses the order of the bits inside each byte.
        /// </summary>
        public static byte[] ReverseBits(byte[] pBytes)
        {
            byte[] result = new byte[pBytes.Length];
            for (int i = 0; i < pBytes.Length; i++)
            {
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((pBytes[i] & (1 << bit)) != 0) result[i] |= (byte)(0x80 >> bit);
                }
            }
            return result;
        }
    }
}
