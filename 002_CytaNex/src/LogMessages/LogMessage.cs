/*
 * Represents one signed log record as a tree of TLV entries and converts it between objects, hex
 * text and plain BER-TLV bytes. Parsing goes through SetFromPlainBytes, which stores the raw bytes
 * in PlainBytes and hands them to FromTLV. FromTLV builds a temporary message with
 * LogMessageConvertHelper and copies its version, application, protocol and signature parts
 * across. ToTLV goes the other way, nesting the parts in a single container entry, and ToByteList,
 * ToByteArray and ToString all serialize through it. Verify checks the stored signature value
 * against a certificate's ECDSA key, hashing the children of the first entry in TLVData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.Meta;
using CytaNex.LogMessages.ProtocolData;
using CytaNex.LogMessages.Sig;
using CytaNex.LogMessages.TLV.Rich;
using log4net;

namespace CytaNex.LogMessages
{
    public class LogMessage : ATLVData
    {
        /// <summary>
        /// Set to 1 by the parameterless constructor and overwritten by FromTLV when parsing
        /// succeeds. The byte-collection and copy constructors do not chain to it, so a message
        /// whose bytes fail to parse keeps 0.
        /// </summary>
        public Int32 Version
        {
            get;
            set;
        }

        public ApplicationData.ApplicationData ApplicationData
        {
            get;
            set;
        }

        public ProtocolData.ProtocolData ProtocolData
        {
            get;
            set;
        }

        public Signature Signature
        {
            get;
            set;
        }

        /// <summary>
        /// Not part of the TLV encoding: ToTLV does not write it and FromTLV does not set it, so
        /// only the copy constructor carries it across.
        /// </summary>
        public string UniqueName
        {
            get;
            set;
        }

        #region Constructors

        public LogMessage()
        {
            Version = 1;
        }

        /// <summary>
        /// A null collection gives an empty message. Any exception thrown while parsing is
        /// swallowed, so the caller gets whatever fields were set before the failure rather than an
        /// error.
        /// </summary>
        public LogMessage(IReadOnlyCollection<Byte> pAsTLV)
        {
            try
            {
                if (pAsTLV == null)
                {
                    return;
                }
                SetFromPlainBytes(pAsTLV);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Takes the message as hex text, two characters per byte, so "0A1B" becomes 0x0A, 0x1B.
        /// Unlike the byte-collection constructor, nothing here catches exceptions, so
        /// Convert.ToByte errors on non-hex characters reach the caller.
        /// </summary>
        public LogMessage(string pByteArray)
            : this()
        {
            var asBytes = StringToByteArray(pByteArray);
            SetFromPlainBytes(asBytes);
        }

        /// <summary>
        /// Nested parts go through their own copy constructors. A null source leaves every property
        /// at its default, with Version 0 because this() is not called.
        /// </summary>
        public LogMessage(LogMessage pOther)
        {
            if (pOther == null)
            {
                return;
            }
            Version = pOther.Version;
            ApplicationData = new ApplicationData.ApplicationData(pOther.ApplicationData);
            ProtocolData = new ProtocolData.ProtocolData(pOther.ProtocolData);
            Signature = new Signature(pOther.Signature);
            UniqueName = pOther.UniqueName;
        }

        #endregion

        /// <summary>
        /// Builds a debug dump: the signature counter (0 when protocol data is absent), each part's
        /// own ToString, then the TLV tree and its plain bytes. The counter text has no line break
        /// after it, so it runs straight into the start marker.
        /// </summary>
        public override string ToString()
        {
            string ret = "";
            if (ProtocolData != null)
            {
                ret += "sigC: " + ProtocolData.SignatureCounter;
            }
            else
            {
                ret += "sigC: 0";
            }

            var tlv = ToTLV();
            ret += "---LogMessageStart---\n\n";
            ret += "LogMessage Parameter: \n";
            ret += "ApplicationData: \n";
            if (ApplicationData == null)
            {
                ret += "Empty";
            }
            else
            {
                ret += ApplicationData;
            }
            ret += "ProtocolData: \n";
            if (ProtocolData == null)
            {
                ret += "Empty";
            }
            else
            {
                ret += ProtocolData;
            }

            ret += "##########################\n";
            ret += "TLV Formatted: \n";
            ret += tlv + "\n";
            if (tlv != null)
            {
                ret += "Plain: \n";
                var plain = tlv.ToPlainBytes();
                ret += plain + "\n";
            }
            ret += "--- LogMessageEnd ---\n\n";

            return ret;
        }

        /// <summary>
        /// Serializes to one LogMessageContainer entry whose children are, in this order, the
        /// version, the application data entries, the protocol data entries and the signature
        /// entries. Parts that are null or serialize to null are left out. The signature goes last,
        /// and GetSignedData treats the final child of the container as the signature value.
        /// </summary>
        public override TlvDataList ToTLV()
        {
            var tlvMessageTemplate = new TlvDataList();
            tlvMessageTemplate.Add(LogMessageNode.Version, "version", Version);

            if (ApplicationData != null)
            {
                var tlvApp = ApplicationData.ToTLV();
                if (tlvApp != null)
                {
                    tlvMessageTemplate.AddRange(tlvApp);
                }
            }

            if (ProtocolData != null)
            {
                var tlvProt = ProtocolData.ToTLV();
                if (tlvProt != null)
                {
                    tlvMessageTemplate.AddRange(tlvProt);
                }
            }

            if (Signature != null)
            {
                var tlvSig = Signature.ToTLV();
                if (tlvSig != null)
                {
                    tlvMessageTemplate.AddRange(tlvSig);
                }
            }

            return new TlvDataList()
            {
                {
                    LogMessageNode.LogMessageContainer,
                    "LogMessageContainer",
                    tlvMessageTemplate,
                    true,
                    false
                },
            };
        }

        /// <summary>
        /// Building from parsed BerTlv objects is not supported; only the ByteList overload fills
        /// the message.
        /// </summary>
        public override void FromTLV(List<BerTlv.Tlv> pTLVData)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Parses the whole byte list with LogMessageConvertHelper, starting at offset 0. If that
        /// throws or yields null, the message is left unchanged. Otherwise its four parts are
        /// replaced with copies of the parsed ones, and UniqueName and PlainBytes are not touched.
        /// </summary>
        public sealed override void FromTLV(ByteList pTLVData)
        {
            LogMessage buffMessage = null;
            try
            {
                buffMessage = LogMessageConvertHelper.PlainBytesToLogMessage(pTLVData, 0);
            }
            catch (Exception)
            {
            }

            if (buffMessage == null)
            {
                return;
            }

            ProtocolData = new ProtocolData.ProtocolData(buffMessage.ProtocolData);
            ApplicationData = new ApplicationData.ApplicationData(buffMessage.ApplicationData);
            Signature = new Signature(buffMessage.Signature);
            Version = buffMessage.Version;
        }

        /// <summary>
        /// Returns the plain BER-TLV encoding of ToTLV, or null when ToTLV returns null.
        /// </summary>
        public ByteList ToByteList()
        {
            var logMessage = ToTLV();
            if (logMessage != null)
            {
                return logMessage.ToPlainBytes();
            }
            return null;
        }

        /// <summary>
        /// Joins the characters at each even index and the one after it into one base-16 byte.
        /// Odd-length text makes the final Substring throw, and null or empty text returns null.
        /// </summary>
        private static IEnumerable<Byte> StringToByteArray(string pAsString)
        {
            if (String.IsNullOrEmpty(pAsString))
            {
                return null;
            }

            return Enumerable.Range(0, pAsString.Length).Where(pX => pX % 2 == 0).Select(pX => Convert.ToByte(pAsString.Substring(pX, 2), 16)).ToArray();
        }

        /// <summary>
        /// Same encoding as ToByteList, copied into an array; null at either step gives null.
        /// </summary>
        public Byte[] ToByteArray()
        {
            var tlv = ToTLV();
            if (tlv != null)
            {
                var plain = tlv.ToPlainBytes();
                if (plain == null)
                {
                    return null;
                }
                return plain.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Keeps the raw input in PlainBytes before parsing, so the bytes stay stored even when
        /// FromTLV finds nothing to take over.
        /// </summary>
        private void SetFromPlainBytes(IEnumerable<byte> pBytes)
        {
            PlainBytes = new ByteList(pBytes);
            FromTLV(PlainBytes);
        }

        /// <summary>
        /// Hashes the signed content with SHA-256 and checks the stored signature value with
        /// VerifyHash, which on .NET takes the signature as r followed by s. A certificate without
        /// an ECDSA key, missing signed data or a missing signature value gives false.
        /// NotImplementedException or PlatformNotSupportedException sends the check to
        /// VerifyPlainEcdsa; any other exception gives false.
        /// </summary>
        public bool Verify(X509Certificate2 pCert)
        {
            try
            {
                using (ECDsa publicKey = pCert.GetECDsaPublicKey())
                {
                    if (publicKey == null)
                    {
                        return false;
                    }
                    var sha256 = new SHA256Managed();
                    var signedData = GetSignedData();
                    if (signedData == null)
                    {
                        return false;
                    }
                    var hash = sha256.ComputeHash(signedData);
                    if (Signature?.SignatureValue == null)
                    {
                        return false;
                    }
                    var signature = Signature.SignatureValue.ToArray();
                    return publicKey.VerifyHash(hash, signature);
                }
            }
            catch (Exception lEx) when (lEx is NotImplementedException || lEx is PlatformNotSupportedException)
            {
                return VerifyPlainEcdsa(pCert);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The same check for a runtime without ECDSA (mono): the plain signature (r || s) over the
        /// SHA-256 hash, verified through BouncyCastle. Any failure returns false.
        /// </summary>
        private bool VerifyPlainEcdsa(X509Certificate2 pCert)
        {
            try
            {
                var signedData = GetSignedData();
                var signature = Signature?.SignatureValue?.ToArray();
                if (signedData == null || signature == null || signature.Length % 2 != 0)
                {
                    return false;
                }
                var hash = new SHA256Managed().ComputeHash(signedData);
                var verifier = new Org.BouncyCastle.Crypto.Signers.ECDsaSigner();
                verifier.Init(false, Org.BouncyCastle.Security.DotNetUtilities.FromX509Certificate(pCert).GetPublicKey());
                // Both halves are read as unsigned big-endian integers. For a 64-byte value, r is
                // bytes 0 to 31 and s is bytes 32 to 63, and the odd-length check above makes the
                // split exact.
                int half = signature.Length / 2;
                return verifier.VerifySignature(hash, new Org.BouncyCastle.Math.BigInteger(1, signature, 0, half),
                    new Org.BouncyCastle.Math.BigInteger(1, signature, half, half));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The bytes returned here are what Verify hashes. When Signature is null, every child of
        /// the container is taken.
        /// </summary>
        private byte[] GetSignedData()
        {
            // Signed are the log message's entries from version to log time: the content of the
            // container without the signature value that closes it.
            var entries = TLVData[0].SubTlv;
            var signed = new ByteList();
            foreach (var entry in entries.Take(Signature != null ? entries.Count - 1 : entries.Count))
            {
                signed.AddRange(entry.ToPlainBytes());
            }
            return signed.ToArray();
        }

        /// <summary>
        /// Reads byte 1 as a long-form BER length byte (0x80 plus the count of length bytes) and
        /// returns where the content begins. For 30 82 01 2C that is 0x82 - 0x80 + 2 = 4. Null
        /// input or fewer than two bytes gives 0.
        /// </summary>
        public Int64 GetLogMessageStartOffset(ByteList pLogMessage)
        {
            if (pLogMessage == null || pLogMessage.Count < 2)
            {
                return 0;
            }
            return pLogMessage[1] - 0x80 + 2;
        }

        /// <summary>
        /// Byte 1 gives the count of length bytes. The bytes GetBytesByOffset returns for that
        /// count set how many bytes from index 2 GetRangeAsInt combines, so for 30 82 01 2C the
        /// bytes 01 2C are read. Short input, or a null result from GetBytesByOffset, gives 0.
        /// </summary>
        public Int64 GetLogMessageLength(ByteList pLogMessage)
        {
            if (pLogMessage == null || pLogMessage.Count < 2)
            {
                return 0;
            }

            var lengthBytes = pLogMessage[1] - 0x80;

            var bytes = pLogMessage.GetBytesByOffset(1, lengthBytes);
            if (bytes != null)
            {
                return pLogMessage.GetRangeAsInt(2, bytes.Count);
            }

            return 0;
        }

        /// <summary>
        /// True only for a LogTra record whose operation is FinishTransaction. IsStartTransaction
        /// and IsTransaction use the same lookup through GetTransactionData.
        /// </summary>
        public bool IsFinishTransaction()
        {
            CertifiedDataTransaction transactionMessage = GetTransactionData();
            if (transactionMessage == null)
            {
                return false;
            }

            return transactionMessage.OperationType == OperationType.FinishTransaction;
        }

        public bool IsStartTransaction()
        {
            CertifiedDataTransaction transactionMessage = GetTransactionData();
            if (transactionMessage == null)
            {
                return false;
            }

            return transactionMessage.OperationType == OperationType.StartTransaction;
        }

        public bool IsTransaction()
        {
            CertifiedDataTransaction transactionMessage = GetTransactionData();
            if (transactionMessage == null)
            {
                return false;
            }

            return transactionMessage.OperationType == OperationType.FinishTransaction || transactionMessage.OperationType == OperationType.StartTransaction;
        }

        /// <summary>
        /// Returns the certified data only when the type is LogTra and the object really is a
        /// CertifiedDataTransaction; every other case gives null.
        /// </summary>
        public CertifiedDataTransaction GetTransactionData()
        {
            if (ApplicationData == null)
            {
                return null;
            }

            if (ApplicationData.CertifiedDataType == CertifiedDataType.LogTra)
            {
                return ApplicationData.CertifiedData as CertifiedDataTransaction;
            }

            return null;
        }
    }
}
