/*
 * Holds the signature data of a log entry (serial number, signature algorithm, signature counter
 * and log time) and converts it to and from TLV form. ToTLV builds a TlvDataList, whose bytes come
 * out through TlvDataList.ToPlainBytes. FromTLV reads a parsed BerTlv list back in the same order.
 * The algorithm travels as a fixed byte sequence, and SignatureAlgorithm2ObjectIdentifier maps
 * between the two in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BerTlv;
using CytaNex.Helper;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.Meta;
using CytaNex.LogMessages.TLV.Plain;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.ProtocolData
{
    public class ProtocolData : ATLVData
    {
        /// <summary>
        /// A null source leaves every property at its default instead of throwing.
        /// </summary>
        public ProtocolData(ProtocolData pOther)
        {
            if (pOther == null)
            {
                return;
            }
            SignatureCounter = pOther.SignatureCounter;
            LogTime = pOther.LogTime;
            SerialNumber = pOther.SerialNumber;
            SignatureAlgorithm = pOther.SignatureAlgorithm;
            OptionalProtocolData = pOther.OptionalProtocolData;
        }
        public ProtocolData() { }

        public SignatureAlgorithm SignatureAlgorithm { get; set; }
        public Object AlgorithmParameter { get; set; }
        public Int64 SignatureCounter { get; set; }
        public DateTime LogTime { get; set; }
        public ByteList SerialNumber { get; set; }
        public String OptionalProtocolData { get; set; }

        public override string ToString()
        {
            String result = "";
            result += "SignatureCounter: " + SignatureCounter + "\n";
            result += "LogTime: " + LogTime + "\n";
            result += "SerialNumber: " + SerialNumber + "\n";
            result += "OptionalProtocolData: " + OptionalProtocolData + "\n";
            return result;
        }
        public override TlvDataList ToTLV()
        {
            // The algorithm bytes are tagged 0x06 and then wrapped in a 0x30 list, so the
            // algorithm encodes as a sequence holding one identifier.
            var lSigAlgoData = new TlvDataList
            {
                {0x06,"sigAlgo",SignatureAlgorithm2ObjectIdentifier(SignatureAlgorithm)},                
            };

            var lSigAlgoContainer = new TlvDataList()
            {
                {0x30,"SigAlgoContainer",lSigAlgoData}
            };
            var lSigCount = SignatureCounterToPlainBytes(SignatureCounter);
            // FromTLV expects this order. Passing lSigAlgoContainer uses
            // TlvDataList.Add(TlvDataList), which appends its single 0x30 element rather than
            // nesting another level. The counter sets AddPositiveIntegerByte, so a first byte of
            // 0x80 or more gets a 0x00 prefix. The log time is cast to long, so TlvData.RawData
            // stores it as minimal big-endian bytes.
            TlvDataList lResult = new TlvDataList
            {
                {0x04,"serialNumber",SerialNumber},
                lSigAlgoContainer,
                {0x02,"signatureCounter",lSigCount,false,true },
                {0x02,"logTime",(long)DateTime2UnixTimeStamp(LogTime) },
            };
            return lResult;
        }
        /// <summary>
        /// Reads the entries in the order ToTLV writes them: serial number (0x04), algorithm
        /// sequence (0x30 wrapping 0x06), then the first 0x02 as counter and the second as log time.
        /// </summary>
        public override void FromTLV(List<Tlv> pTLVData)
        {
            // A null list leaves all properties unchanged.
            if (pTLVData == null) return;
            bool lCounterRead = false;
            foreach (Tlv lTlv in pTLVData)
            {
                var lValue = new ByteList(lTlv.Value);
                if (lTlv.Tag == 0x04) SerialNumber = lValue;
                else if (lTlv.Tag == 0x30 && lTlv.Children.Count > 0)
                {
                    // Only the first child of the sequence is read, as the algorithm identifier.
                    var lOid = new ByteList(lTlv.Children.First().Value);
                    // Compares the bytes with each known algorithm's sequence, skipping Unknown.
                    // With no match, FirstOrDefault yields the enum value 0. If several algorithms
                    // share a sequence, the first in enum order wins.
                    SignatureAlgorithm = Enum.GetValues(typeof(SignatureAlgorithm)).Cast<SignatureAlgorithm>()
                        .FirstOrDefault(pA => pA != SignatureAlgorithm.Unknown && SignatureAlgorithm2ObjectIdentifier(pA).Equals(lOid));
                }
                else if (lTlv.Tag == 0x02 && !lCounterRead)
                {
                    SignatureCounter = lValue.GetRangeAsInt(0, lTlv.Length);
                    lCounterRead = true;
                }
                else if (lTlv.Tag == 0x02) LogTime = ConvertHelper.UnixTimestampToDateTime((ulong)lValue.GetRangeAsInt(0, lTlv.Length));
            }
        }

        /// <summary>
        /// Gives the counter as minimal big-endian bytes. For 300, GetBytes gives 2C 01 00 00 00 00
        /// 00 00, trimming the trailing zeros leaves 2C 01, and reversing gives 01 2C.
        /// </summary>
        private static ByteList SignatureCounterToPlainBytes(Int64 pSignatureCounter)
        {
            var lByteList = new ByteList(BitConverter.GetBytes(pSignatureCounter));
            var lresult = lByteList.TrimZeroBytesEnd();
            lresult.Reverse();
            return lresult;
        }
        /// <summary>
        /// Counts seconds since 1970-01-01, and the cast drops fractions. The DateTime's Kind is
        /// not looked at, so the value is taken as it stands.
        /// </summary>
        private static int DateTime2UnixTimeStamp(DateTime pLogTime)
        {
            return (Int32)(pLogTime.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
        }
        /// <summary>
        /// Only ecdsa_plain_SHA256 and ecdsa_plain_SHA384 get their own sequences, which differ
        /// only in the last byte. Every other named case returns the ten-byte list set first, and a
        /// value outside the enum throws ArgumentOutOfRangeException.
        /// </summary>
        private static ByteList SignatureAlgorithm2ObjectIdentifier(SignatureAlgorithm pSignatureAlgorithm)
        {
            var lEmptyLen = new ByteList { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            switch (pSignatureAlgorithm)
            {
                case SignatureAlgorithm.Unknown:
                    break;
                case SignatureAlgorithm.ecdsa_plain_signatures:
                    break;
                case SignatureAlgorithm.ecdsa_plain_SHA224:
                    break;
                case SignatureAlgorithm.ecdsa_plain_SHA256:
                    lEmptyLen = new ByteList { 0x04, 0x00, 0x7f, 0x00, 0x07, 0x01, 0x01, 0x04, 0x01, 0x03 };
                    break;
                case SignatureAlgorithm.ecdsa_plain_SHA384:
                    lEmptyLen = new ByteList { 0x04, 0x00, 0x7f, 0x00, 0x07, 0x01, 0x01, 0x04, 0x01, 0x04 };
                    break;
                case SignatureAlgorithm.ecdsa_plain_SHA512:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(pSignatureAlgorithm), pSignatureAlgorithm, null);
            }
            return lEmptyLen;
        }
    }
}
