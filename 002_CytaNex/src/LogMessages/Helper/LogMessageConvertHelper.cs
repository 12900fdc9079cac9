/*
 * Turns the raw bytes of one log message into a LogMessage. It cuts the message out of the buffer,
 * parses it as BER-TLV and walks the parsed entries with a stage counter that decides what each
 * entry means. The stages run version, certified-data OID, a run of certified-data entries, serial
 * number, signature algorithm, optional audit data, signature counter, log time and signature
 * value. The collected certified-data entries go to CertifiedDataFactory, and fixed byte patterns
 * map OIDs to enums.
 */
using BerTlv;
using CytaNex.Helper;
using ByteList = CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData;
using CytaNex.LogMessages.ApplicationData.General;
using CytaNex.LogMessages.Meta;
using CytaNex.LogMessages.ProtocolData;
using CytaNex.LogMessages.Sig;
using SignatureAlgorithm = CytaNex.LogMessages.Meta.SignatureAlgorithm;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CytaNex.LogMessages.Helper
{
    public static class LogMessageConvertHelper
    {
        public static LogMessage PlainBytesToLogMessage(ByteList.ByteList pBytes, int pOrderingMeasure = 0)
        {
            // All three parts are created up front so the cases below can assign into them, and so
            // a null or too-short input still yields a non-null message.
            LogMessage lResult = new LogMessage
            {
                Signature = new Signature(),
                ProtocolData = new ProtocolData.ProtocolData(),
                ApplicationData = new ApplicationData.ApplicationData()
            };

            if (pBytes == null)
            {
                return lResult;
            }

            // Length and offset come from the LogMessage itself, and only the slice between them
            // is parsed, so surrounding bytes are ignored.
            long lLogMessageLength = lResult.GetLogMessageLength(pBytes);
            long lLogMessageOffset = lResult.GetLogMessageStartOffset(pBytes);
            ByteList.ByteList lPlainLogMessage = pBytes.GetBytesByOffset((int)lLogMessageOffset, lLogMessageLength);
            string lPlainTlv = ConvertHelper.BytesToHexadecimal(lPlainLogMessage);
            // Fewer than three hex characters means less than two bytes, too little for a tag plus
            // a length, so the empty message is returned.
            if (string.IsNullOrEmpty(lPlainTlv) || lPlainTlv.Length < 3)
            {
                return lResult;
            }

            // The parser is given the hex string, which is why the bytes were converted above.
            ICollection<Tlv> lBerTlvDeserializedList = Tlv.ParseTlv(lPlainTlv);
            if (lBerTlvDeserializedList == null)
            {
                return lResult;
            }

            List<Tlv> lAsTlv = lBerTlvDeserializedList.ToList();
            List<Tlv> lCertifiedData = new List<Tlv>();
            // Stage in the expected field sequence. It advances only through the increment at the
            // loop end or explicitly in cases 5 and 6, so a 'continue' keeps the stage for the
            // next entry.
            int lIteration = 0;
            CertifiedDataType lCertifiedDataType = CertifiedDataType.None;
            for (int lTL = 0; lTL < lAsTlv.Count; lTL++)
            {
                Tlv lTlv = lAsTlv[lTL];
                if (lTlv == null)
                {
                    continue;
                }

                ByteList.ByteList lBytes = new ByteList.ByteList(lTlv.Value);
                // In the certified-data stage, tags 0x80 to 0x89 keep the stage at 2, and the
                // first other tag moves to stage 3, where that same entry is read as the serial
                // number. If the entry right after the OID already has another tag, the certified
                // data is built from an empty list.
                if (lCertifiedDataType != CertifiedDataType.None && lIteration == 2)
                {
                    if (lTlv.Tag >= 0x80 && lTlv.Tag <= 0x89)
                    {
                        // warten bis SerialNumber kommt in einem der nachfolgenden TLV
                        lIteration = 2;
                    }
                    else
                    {
                        lIteration = 3;
                    }
                }

                switch (lIteration)
                {
                    case 0:
                        
                        int lVersion = 0;
                        try
                        {
                            // A value GetRangeAsInt cannot read leaves the version at 0.
                            lVersion = lBytes.GetRangeAsInt(0, lTlv.Length);
                        }
                        catch (Exception)
                        {
                        }
                        lResult.Version = lVersion;
                        break;
                    
                    case 1:
                        // An OID outside the three known patterns throws NotImplementedException
                        // out of this method.
                        lCertifiedDataType = Oid2CertifiedDataType(lBytes.GetBytesByOffset(0, lTlv.Length));
                        if (lResult.ApplicationData == null)
                        {
                            lResult.ApplicationData = new ApplicationData.ApplicationData();
                        }
                        lResult.ApplicationData.CertifiedDataType = lCertifiedDataType;
                        break;
                    
                    case 2:
                        lCertifiedData.Add(lTlv);
                        // Skips the increment so the next entry is checked again at stage 2.
                        continue;
                    
                    case 3:
                        if (lResult.ApplicationData == null)
                        {
                            lResult.ApplicationData = new ApplicationData.ApplicationData();
                        }
                        lResult.ApplicationData.CertifiedData = ParseCertifiedData(lCertifiedData);
                        // Reset so that entries already handed to the factory are not collected
                        // again.
                        lCertifiedData = new List<Tlv>();
                        // sieht nach falascher Zuordnung aus, aber die Felder sind in der LogMessage IKT nicht bezeichnet
                        ByteList.ByteList lSerialNumber = lBytes.GetBytesByOffset(0, lTlv.Length);
                        if (lResult.ProtocolData == null)
                        {
                            lResult.ProtocolData = new ProtocolData.ProtocolData();
                        }
                        lResult.ProtocolData.SerialNumber = lSerialNumber;
                        break;
                    
                    case 4:
                        try
                        {
                            // The algorithm comes from the value of the first child entry. Any
                            // exception, for example from an entry without children, skips the
                            // increment, so the next entry is tried as the algorithm again.
                            SignatureAlgorithm lEnumAlgo = AlgorithmIdentifier2Enum(new ByteList.ByteList(lTlv.Children.ToList()[0].Value));
                            if (lResult.Signature == null)
                            {
                                lResult.Signature = new Signature();
                            }
                            lResult.ProtocolData.SignatureAlgorithm = lEnumAlgo;
                        }
                        catch (Exception)
                        {
                           continue;
                        }
                        break;
                    
                    case 5: // skip OCTET_STRING id-DER
                        // The audit-data entry is optional. A 0x04 tag is consumed here; any other
                        // tag steps lTL back and moves to stage 6, so the same entry is read again
                        // as the counter.
                        if (lTlv.Tag != 0x04)
                        {
                            --lTL;
                            lIteration++;
                            continue;
                        }
                        else
                        {
                            break;
                        }
                        
                    
                    case 6: // SignatureCounter
                        // Same look-again step. Because stages 6 and 7 both take tag 0x02, tags
                        // 0x02, 0x02 after the algorithm pass stage 5 by and give the counter,
                        // then the time.
                        if (lTlv.Tag != 0x02)
                        {
                            --lTL;
                            lIteration++;
                            continue;
                        }

                        ByteList.ByteList lByteRange7 = new ByteList.ByteList(lTlv.Value);
                        try
                        {
                            // A value that cannot be read leaves the counter unchanged.
                            lResult.ProtocolData.SignatureCounter = lByteRange7.GetRangeAsInt(0, lTlv.Length);
                        }
                        catch (Exception)
                        {
                        }

                        break;
                    
                    case 7: //LogTime
                        // Only integer-coded time is handled; any other tag, including one passed
                        // on from stage 6, throws NotImplementedException.
                        if (lTlv.Tag == 2)
                        {
                            ByteList.ByteList lByteRange79 = new ByteList.ByteList(lTlv.Value);
                            int lAsInt = lByteRange79.GetRangeAsInt(0, lTlv.Length);
                            lResult.ProtocolData.LogTime = ConvertHelper.UnixTimestampToDateTime((ulong)lAsInt);
                        }
                        else
                        {
                            throw new NotImplementedException();
                        }

                        break;
                    
                    case 8: //Signature
                        // Stored as the raw value bytes without further decoding.
                        ByteList.ByteList lTlvValue = new ByteList.ByteList(lTlv.Value);
                        lResult.Signature.SignatureValue = lTlvValue;
                        break;
                }
                
                // After stage 8 the counter keeps rising and matches no case, so any further
                // entries are ignored.
                lIteration++;
            }

            return lResult;
        }

        private static ACertifiedData ParseCertifiedData(List<Tlv> pData)
        {
            return CertifiedDataFactory.Create(pData);
        }

        private static SignatureAlgorithm AlgorithmIdentifier2Enum(ByteList.ByteList pAlgOid)
        {
            // The table is rebuilt on each call, and a byte list equal to neither entry yields
            // SignatureAlgorithm.Unknown instead of an exception.
            Dictionary<SignatureAlgorithm, ByteList.ByteList> lAlgorithm = new Dictionary<SignatureAlgorithm, ByteList.ByteList>
            {
                {SignatureAlgorithm.ecdsa_plain_SHA256, new ByteList.ByteList {0x04,  0x00, 0x7F, 0x00, 0x07, 0x01, 0x01, 0x04, 0x01, 0x03} },
                {SignatureAlgorithm.ecdsa_plain_SHA384, new ByteList.ByteList {0x04,  0x00, 0x7F, 0x00, 0x07, 0x01, 0x01, 0x04, 0x01, 0x04} }
            };
            
            foreach (KeyValuePair<SignatureAlgorithm, ByteList.ByteList> lClass in lAlgorithm)
            {
                if (lClass.Value == null)
                {
                    continue;
                }

                if (lClass.Value.Equals(pAlgOid))
                {
                    return lClass.Key;
                }
            }

            return SignatureAlgorithm.Unknown;
        }

        private static CertifiedDataType Oid2CertifiedDataType(ByteList.ByteList pObjectIdentifier)
        {
            // Checked against three fixed patterns in turn with ByteList.Equals; the first equal
            // one decides the type.
            ByteList.ByteList lLogSys = new ByteList.ByteList { 0x04, 0x00, 0x7F, 0x00, 0x07, 0x03, 0x07, 0x01,0x02};
            if (lLogSys.Equals(pObjectIdentifier))
            {
                return CertifiedDataType.LogSys;
            }
            
            ByteList.ByteList lLogTra = new ByteList.ByteList { 0x04, 0x00, 0x7F, 0x00, 0x07, 0x03, 0x07, 0x01,0x01};
            if (lLogTra.Equals(pObjectIdentifier))
            {
                return CertifiedDataType.LogTra;
            }

            ByteList.ByteList lLogAud = new ByteList.ByteList { 0x04, 0x00, 0x7F, 0x00, 0x07, 0x03, 0x07, 0x01,0x03 };
            if (lLogAud.Equals(pObjectIdentifier))
            {
                return CertifiedDataType.LogAud;
            }

            // Unlike AlgorithmIdentifier2Enum there is no fallback value, so an unrecognised OID
            // aborts the whole parse.
            throw new NotImplementedException();
        }
    }
}
