using System;
using System.Security.Cryptography;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.ProtocolData;
using CytaNex.LogMessages.Sig;

namespace CytaNex.IF
{
    /// <summary>
    /// Allows to create a verifiable representation of a finished log Message
    /// and provides tool to restore a log message from such a representation.
    /// The verification process is described in TAR-Document Chapter 4.6.1.6
    /// </summary>
    public static class VerificationTextConverter
    {
        #region Methods (3)

        /// <summary>
        /// Converts a string representation back to a user message which is then 
        /// able to be verified. Also used to read vertified Messages
        /// </summary>
        /// <param name="pAsString"></param>
        /// <returns></returns>
        public static LogMessage Convert(string pAsString)
        {
            // This parses the text into verification data and then rebuilds the log message from
            // it.
            return Convert(VerifyableData2StringConverter.Convert(pAsString));
        }

        /// <summary>
        /// Converts a usermessage, that was created by creating a usermessage from a security elements'
        /// raw response object back to the security elements' raw response which is then able to be verified.
        /// Shoul only be used for testing purposes
        /// </summary>
        /// <param values="pData"></param>
        /// <returns></returns>
        public static LogMessage Convert(DirectlyVerifyableSecurityData pData)
        {
            if (pData == null)
            {
                throw new ArgumentNullException();
            }

            var logMessage = new LogMessage
                {
                    ApplicationData =
                        new LogMessages.ApplicationData.ApplicationData
                            {
                                CertifiedDataType = LogMessages.Meta.CertifiedDataType.LogTra
                            }
                };

            var certifiedData = new CertifiedDataTransaction();

            var processData = new InvoiceProcessData
                {
                    Taxes = pData.TaxesList,
                    PaymentAmounts = pData.PaymentAmounts,
                    DSFinVKProcessType = pData.DSFinVKProcessType
                };

            certifiedData.ProcessData = processData;
            certifiedData.ClientID = pData.ClientID;

            // The empty strings and fixed values here must match what the module signed, or the
            // rebuilt bytes will not verify.
            certifiedData.AdditionalExternalData = "";
            certifiedData.AdditionalInternalData = "";
            certifiedData.TransactionID = pData.TransactionID;
            // The process type is always Kassenbeleg version 1, so only invoice transactions can
            // be rebuilt this way.
            certifiedData.ProcessDataType = new ProcessDataDataType
                {
                    AsEnum = AoProcessDataType.Kassenbeleg
                };
            certifiedData.OperationType = OperationType.FinishTransaction;

            certifiedData.ProcessDataType.Version = 1;

            logMessage.ApplicationData.CertifiedData = certifiedData;

            //Creating protocol data
            var sha256 = SHA256.Create();
            if (sha256 == null)
            {
                throw new Exception();
            }

            ByteList signatureSerial = null;
            if (pData.PublicKey != null)
            {
                // The serial number is the SHA-256 hash of the public key. With no key,
                // SerialNumber stays null.
                signatureSerial = new ByteList(sha256.ComputeHash(pData.PublicKey.ToArray()));
            }

            logMessage.ProtocolData = new ProtocolData
                {
                    LogTime = pData.EndTime,
                    SignatureCounter = pData.SignatureCounter,
                    OptionalProtocolData = "",
                    SerialNumber = signatureSerial,
                    SignatureAlgorithm = pData.SignatureAlgorithm
                };

            var signature = new Signature
                {
                    SignatureValue = pData.Signature
                };

            logMessage.Signature = signature;
            logMessage.Version = 2;
            var tlvData = logMessage.ToTLV();

            if (tlvData != null)
            {
                logMessage.PlainBytes = tlvData.ToPlainBytes();
                if (logMessage.PlainBytes != null)
                {
                    // Pads the plain bytes to the next multiple of 512. A full block still gets
                    // another one, so 512 bytes become 1024 and 100 bytes become 512.
                    var targetLength = ((logMessage.PlainBytes.Count/512) + 1)*512;
                    logMessage.PlainBytes.FillWithZeroBytes(targetLength);
                }
            }
            return logMessage;
        }

        // No Documentation
        public static ByteList Convert(LogMessage pData)
        {
            if (pData == null)
            {
                throw new ArgumentNullException();
            }

            var tlvData = pData.ToTLV();
            // Unlike the other Convert, this gives the unpadded TLV bytes, or null if ToTLV
            // returned null.
            return tlvData?.ToPlainBytes();
        }

        // No Documentation
        public static string ConvertToHexString(LogMessage pData)
        {
            if (pData == null)
            {
                throw new ArgumentNullException();
            }

            var plainBytes = Convert(pData);
            if (plainBytes == null)
            {
                // Null bytes are turned into an exception here, so callers never get a null
                // string.
                throw new Exception();
            }

            return plainBytes.ToHexadecimalString();
        }

        #endregion Methods
    } // end of VerificationTextConverter
} // end of namespace CytaNex.IF
