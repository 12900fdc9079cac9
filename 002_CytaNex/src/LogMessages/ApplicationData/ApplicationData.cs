/*
 * Holds a certified-data type and its certified-data object, and turns them into a TLV list. The
 * list starts with an object identifier entry under tag 0x06, whose last byte is chosen from the
 * type. The entries produced by the certified data itself follow it. The copy constructor assigns
 * both properties from the source.
 */
using System;
using System.Collections.Generic;
using BerTlv;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.General;
using CytaNex.LogMessages.Meta;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.ApplicationData
{
    public class ApplicationData : ATLVData
    {
        /// <summary>
        /// A null source leaves both properties at their defaults.
        /// </summary>
        public ApplicationData(ApplicationData pOther)
        {
            if (pOther == null)
            {
                return;
            }

            CertifiedData     = pOther.CertifiedData;
            CertifiedDataType = pOther.CertifiedDataType;
        }

        public ApplicationData()
        {}

        public CertifiedDataType CertifiedDataType { get; set; }
        public ACertifiedData CertifiedData { get; set; }


        public override String ToString()
        {
            return "" + 
                   "CertifiedDataType: " + CertifiedDataType + "\n"+
                   "CertifiedData: " + CertifiedData + "\n";

        }

        public override TlvDataList ToTLV()
        {
            TlvDataList res = new TlvDataList();
            // The identifier entry is always written first. When CertifiedDataType is None, it
            // carries only the eight base bytes.
            res.Add(0x06, "certifiedDataType", CertifiedDataType2ObjectIdentifier());

            // Null certified data, or a null list returned by it, adds nothing after the
            // identifier entry.
            if (CertifiedData != null)
            {
                TlvDataList tmp = CertifiedData.ToTLV();
                if (tmp != null)
                {
                    foreach (TlvData item in tmp)
                    {
                        res.Add(item);
                    }
                }
            }
            return res;
        }

        public override void FromTLV(List<Tlv> pTLVData)
        {
            throw new NotImplementedException();
        }

        public override void FromTLV(ByteList pTLVData)
        {
            throw new NotImplementedException();
        }

        private ByteList CertifiedDataType2ObjectIdentifier()
        {
            // The base list is built fresh on each call, so the suffix byte appended below never
            // builds up across calls.
            ByteList oidBase = new ByteList{(byte) 0x04,
                                            (byte) 0x00,
                                            (byte) 0x7F,
                                            (byte) 0x00,
                                            (byte) 0x07,
                                            (byte) 0x03,
                                            (byte) 0x07,
                                            (byte) 0x01};
            ByteList res = oidBase;
            // Example: LogTra appends 0x01, giving nine bytes. None returns the eight base bytes
            // unchanged. Any value outside the four cases throws.
            switch (CertifiedDataType)
            {
                case CertifiedDataType.None:
                    return res;
                case CertifiedDataType.LogSys:
                    res.Add(0x02);
                    break;
                case CertifiedDataType.LogTra:
                    res.Add(0x01);
                    break;
                case CertifiedDataType.LogAud:
                    res.Add(0x03);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return res;
        }
    }
}
