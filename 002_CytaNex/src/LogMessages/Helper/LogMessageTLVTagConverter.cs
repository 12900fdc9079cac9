/*
 * Holds the table of TLV tags used in log messages, each paired with a field-description name and
 * a data type from GetTypeByTag. Entries can be looked up by description or by position in that
 * table. Several tags appear more than once under different descriptions, so a tag alone does not
 * identify a field. Positional lookup reads the description at an index, parses it back into
 * FieldDescription and then searches by description.
 */
using System;
using ByteList = CytaNex.Helper.ByteList;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.Helper
{
    public static class LogMessageTLVTagConverter
    {
        public static TlvTagList GetAll()
        {
            // A new list is built on each call. Convert(int) indexes this entry order, so
            // inserting or moving entries changes the result for existing ordering measures.
            return new TlvTagList
            {
                new TLVTag(0x30, FieldDescription.LogMessage.ToString(), GetTypeByTag(0x30)), // TLVContainer

               // ApplicationData
               new TLVTag(0x02, FieldDescription.Version.ToString(),                                                    GetTypeByTag(0x02)),
               new TLVTag(0x06, FieldDescription.CertifiedDataType.ToString(),                                          GetTypeByTag(0x06)),

                // ProtocolData
                new TLVTag(0x04, FieldDescription.SerialNumber.ToString(),         GetTypeByTag(0x04)),
                new TLVTag(0x30, FieldDescription.SignatureAlgorithm.ToString(),   GetTypeByTag(0x30)), // AlgorithmIdentifier
                new TLVTag(0x06, FieldDescription.Algorithm.ToString(),            GetTypeByTag(0x06)),
                new TLVTag(0x00, FieldDescription.Parameters.ToString(),           GetTypeByTag(0x00)),
                new TLVTag(0x04, FieldDescription.seAuditData.ToString(),          GetTypeByTag(0x04)),
                new TLVTag(0x02, FieldDescription.SignatureCounter.ToString(),     GetTypeByTag(0x02)),
                new TLVTag(0x17, FieldDescription.LogTime.ToString(),              GetTypeByTag(0x17)),
                new TLVTag(0x18, FieldDescription.LogTime.ToString(),              GetTypeByTag(0x18)),
                new TLVTag(0x02, FieldDescription.LogTime.ToString(),              GetTypeByTag(0x02)),

                // Signature
                new TLVTag(0x04, FieldDescription.SignatureValue.ToString(),       GetTypeByTag(0x04))
            };
        }

        public static ObjectIdentifier PlainObjectIdentifier2Enum(ByteList.ByteList pBytes)
        {
            // Only one byte pattern is recognised, so TransactionLog and AuditLog are never
            // returned here and every other input throws NotImplementedException.
            ByteList.ByteList lLogSys = new ByteList.ByteList { 0x04, 0x00, 0x7F, 0x00, 0x07, 0x03, 0x07, 0x01, 0x02 };
            if (lLogSys.Equals(pBytes))
            {
                return ObjectIdentifier.SystemLog;
            }

            throw new NotImplementedException();
        }

        public static TLVDataType GetTypeByTag(byte pTag)
        {
            //Sequence and Sequence of share the same identifier = 0x30

            // Reserviert lt ASN1
            if (pTag == 0)
            {
                return TLVDataType.None;
            }

            // SEQUENCE
            if (pTag == 0x30)
            {
                return TLVDataType.TLVContainer;
            }

            // Integer
            if (pTag == 0x02)
            {
                return TLVDataType.SignedBcd;
            }

            // OID
            if (pTag == 0x06)
            {
                return TLVDataType.ObjectIdentifier;
            }

            if (pTag == 0x04)
            {
                return TLVDataType.Ascii;
            }

            // UTC Time
            if (pTag == 0x17)
            {
                return TLVDataType.Ascii;
            }

            // Generalized Time
            if (pTag == 0x18)
            {
                return TLVDataType.Ascii;
            }

            // Any tag not listed above, such as the 0x80 to 0x89 tags of certified data, throws
            // here. GetAll calls this for every entry, so each tag in that table needs a branch.
            throw new NotImplementedException();
        }

        public static TLVTag Convert(FieldDescription pDescription)
        {
            return GetAll().GetByDescription(pDescription);
        }

        /// <summary>
        /// The ordering measure is a list position, not the enum ordinal: position 3 is
        /// SerialNumber, whose ordinal is 4. LogTime occurs at positions 9 to 11, so for those
        /// positions the result depends on GetByDescription, not on the position asked for.
        /// </summary>
        public static TLVTag Convert(int pOrderingMeasure)
        {
            FieldDescription lDesc = GetFieldDescriptionByOrderingMeasure(pOrderingMeasure);
            return GetAll().GetByDescription(lDesc);
        }

        private static FieldDescription GetFieldDescriptionByOrderingMeasure(int pOrderingMeasure)
        {
            return String2FieldDescription(GetAll()[pOrderingMeasure].Description);
        }

        private static FieldDescription String2FieldDescription(string pDesc)
        {
            // The round trip works because every description in GetAll comes from
            // FieldDescription.ToString(), so renaming a member stays consistent on both sides.
            return (FieldDescription) Enum.Parse(typeof(FieldDescription), pDesc);
        }

        /// <summary>
        /// CertifiedData, UTCTime, GeneralizedTime and UnixTime have no entry in GetAll, so Convert
        /// on them depends on what GetByDescription returns for a missing description.
        /// </summary>
        public enum FieldDescription
        {
            LogMessage,

            //App
            Version,
            CertifiedDataType,
            CertifiedData,

            //Protocol
            SerialNumber,

            // Alg
            SignatureAlgorithm,
            Algorithm,
            Parameters,
            seAuditData,
            SignatureCounter,
            LogTime,
            UTCTime,
            GeneralizedTime,
            UnixTime,

            // Signature
            SignatureValue
        }

        public enum ObjectIdentifier
        {
            SystemLog,
            TransactionLog,
            AuditLog
        }
    }
}
