// Stand-in for the outside library BerTlv (not served by NuGet here): a small BER-TLV parser
// with only the members CytaNex calls.
using System;
using System.Collections.Generic;

namespace BerTlv
{
    public class Tlv
    {
        /// <summary>Tag + length + value as read.</summary>
        public byte[] Data { get; private set; }
        public int Tag { get; private set; }
        public int Length { get; private set; }
        public byte[] Value { get; private set; }
        public ICollection<Tlv> Children { get; private set; } = new List<Tlv>();

        public static ICollection<Tlv> ParseTlv(string pHex)
        {
            if (string.IsNullOrEmpty(pHex)) return null;
            pHex = pHex.Replace(" ", "");
            byte[] lBytes = new byte[pHex.Length / 2];
            for (int i = 0; i < lBytes.Length; i++)
                lBytes[i] = Convert.ToByte(pHex.Substring(i * 2, 2), 16);
            return ParseTlv(lBytes);
        }

        public static ICollection<Tlv> ParseTlv(byte[] pBytes)
        {
            if (pBytes == null || pBytes.Length == 0) return null;
            return Parse(pBytes, 0, pBytes.Length);
        }

        private static List<Tlv> Parse(byte[] pBytes, int pOffset, int pEnd)
        {
            List<Tlv> lResult = new List<Tlv>();
            int lPos = pOffset;
            while (lPos < pEnd)
            {
                if (pBytes[lPos] == 0x00 || pBytes[lPos] == 0xFF) { lPos++; continue; }
                int lStart = lPos;
                bool lConstructed = (pBytes[lPos] & 0x20) != 0;
                int lTag = pBytes[lPos++];
                if ((lTag & 0x1F) == 0x1F)
                {
                    do { lTag = (lTag << 8) | pBytes[lPos]; } while ((pBytes[lPos++] & 0x80) != 0);
                }
                int lLength = pBytes[lPos++];
                if ((lLength & 0x80) != 0)
                {
                    int lCount = lLength & 0x7F;
                    lLength = 0;
                    for (int i = 0; i < lCount; i++) lLength = (lLength << 8) | pBytes[lPos++];
                }
                if (lLength < 0 || lPos + lLength > pEnd)
                    throw new FormatException("TLV length " + lLength + " at offset " + lStart + " runs past the data");
                Tlv lTlv = new Tlv { Tag = lTag, Length = lLength, Value = new byte[lLength], Data = new byte[lPos + lLength - lStart] };
                Array.Copy(pBytes, lPos, lTlv.Value, 0, lLength);
                Array.Copy(pBytes, lStart, lTlv.Data, 0, lTlv.Data.Length);
                if (lConstructed) lTlv.Children = Parse(pBytes, lPos, lPos + lLength);
                lResult.Add(lTlv);
                lPos += lLength;
            }
            return lResult;
        }
    }
}
