/*
 * Base for objects that convert between a typed form and BER-TLV entries. Each subclass supplies
 * ToTLV and FromTLV(List<Tlv>), and the byte overload parses raw bytes and hands the entries to
 * the subclass. The static helpers read the first TLV in a buffer either as ASCII text or as a
 * fixed-point decimal scaled by a power of ten.
 */
using BerTlv;
using CytaNex.Helper;
using ByteList = CytaNex.Helper.ByteList;
using CytaNex.LogMessages.TLV.Rich;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CytaNex.LogMessages.General
{
    public abstract class ATLVData
    {
        public ByteList.ByteList PlainBytes { get; set; }

        public abstract TlvDataList ToTLV();
        public abstract void FromTLV(List<Tlv> pTLVData);

        /// <summary>
        /// Parses the bytes and reads the entries through FromTLV(List&lt;Tlv&gt;).
        /// </summary>
        public virtual void FromTLV(ByteList.ByteList pPlainTLVData)
        {
            // Null bytes reach the subclass as a null list rather than an empty one, so
            // FromTLV(List<Tlv>) implementations have to handle null.
            FromTLV(pPlainTLVData == null ? null : Tlv.ParseTlv(pPlainTLVData.ToArray())?.ToList());
        }

        /// <summary>
        /// Calls ToTLV on every access, so each read builds a fresh list from the current state.
        /// </summary>
        public TlvDataList TLVData => ToTLV();

        // HELPER

        protected static string ParseAsString(Tlv pAsTlv)
        {
            // Data is parsed again as TLV and only the first entry is read; if parsing yields no
            // entry, the [0] index throws.
            byte[] lTlvByteArray = pAsTlv.Data.ToArray();
            ICollection<Tlv> lList = Tlv.ParseTlv(lTlvByteArray);
            List<Tlv> lAsList = lList.ToList();
            Tlv lAsTlv = lAsList[0];
            ByteList.ByteList lValue = new ByteList.ByteList(lAsTlv.Value);

            return ConvertHelper.RawDataToString(lValue, TLVDataType.Ascii);
        }

        protected static decimal ParseAsDecimal(ByteList.ByteList pBytes, int pPrecision)
        {
            byte[] lBytes = pBytes.ToArray();
            ICollection<Tlv> lAsCollection = Tlv.ParseTlv(lBytes);
            List<Tlv> lAsList = lAsCollection.ToList();
            Tlv lTlvInt = lAsList[0];
            ByteList.ByteList lTlvValueBytes = new ByteList.ByteList(lTlvInt.Value);

            // The whole value is read as one int and scaled down, e.g. 12345 with precision 2
            // gives 123.45.
            return Int2Decimal(lTlvValueBytes.GetRangeAsInt(0, lTlvValueBytes.Count), pPrecision);
        }

        private static decimal Int2Decimal(int asInt, int pPrecision)
        {
            return asInt / GetPrecisionFactor(pPrecision);
        }
        
        protected long Decimal2Integer(decimal pAsInt, int pPrecision)
        {
            // Inverse of Int2Decimal: 123.45 with precision 2 gives 12345, and the cast to long
            // drops digits past the precision, so 1.239 gives 123.
            return (long)(pAsInt * GetPrecisionFactor(pPrecision));
        }


        private static decimal GetPrecisionFactor(int pPrecision)
        {
            // Precision 2 gives 100 and precision 0 gives 1.
            return (decimal)Math.Pow(10d, pPrecision);
        }
    }
}
