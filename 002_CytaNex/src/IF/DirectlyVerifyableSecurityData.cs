/*
 * Carries the verifiable outcome of one finished transaction (start and end time, taxes, payments,
 * signature, public key and client) and turns it into log messages or a verifiable string.
 * ToFinishLogMessage hands the whole object to VerificationTextConverter.Convert. That call builds
 * a finish-transaction LogMessage whose log time is EndTime and whose serial number is the SHA-256
 * hash of PublicKey. ToStartLogMessage builds that same finish message first and then rewrites it
 * into the start message, so both come from one set of field values.
 */
using CytaNex.Helper;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.Meta;

namespace CytaNex.IF
{
    // No Documentation
    public class DirectlyVerifyableSecurityData : LogMessageLink.LogMessageLink
    {
        #region Properties (13)

        // No Documentation
        public System.DateTime StartTime { get; set; }

        // No Documentation
        public System.DateTime EndTime { get; set; }

        // No Documentation
        public ProcessDataDataType ProcessType { get; set; }
        //as defined in DSFinV-K

        // No Documentation
        public DSFinVKProcessType DSFinVKProcessType { get; set; }

        // No Documentation
        public TaxesList TaxesList { get; set; }

        // No Documentation
        public ByteList Signature { get; set; }

        // No Documentation
        public PaymentAmounts PaymentAmounts { get; set; }

        // No Documentation
        public long TransactionID { get; set; }

        // No Documentation
        public SignatureAlgorithm SignatureAlgorithm { get; set; }

        // No Documentation
        public TimeFormat LogTimeFormat { get; set; }

        // No Documentation
        public ByteList PublicKey { get; set; }

        // No Documentation
        public string ClientID { get; set; }

        // No Documentation
        public int Version { get; set; }

        #endregion Properties

        #region Methods (6)

        // No Documentation
        public override string ToString()
        {
            // Each field goes on its own line after a label; a null reference field concatenates
            // as empty text.
            return "" +
                   "StartTime: " + StartTime +
                   "\nEndTime: " + EndTime +
                   "\nProcessType: " + ProcessType +
                   "\nDSFinVK-ProcessType: " + DSFinVKProcessType +
                   "\nTaxes: " + TaxesList +
                   "\nPayments: " + PaymentAmounts +
                   "\nTransactionID: " + TransactionID +
                   "\nSignatureAlgorithm: " + SignatureAlgorithm +
                   "\nLogTimeFormat" + LogTimeFormat +
                   "\nPublicKey: " + PublicKey +
                   "\nClientID: " + ClientID +
                   "\nSignatureCounter: " + SignatureCounter +
                   "\nSignature: " + Signature +
                   "\nTSESerial: " + TSESerial;
        }

        // No Documentation
        public bool Equals(DirectlyVerifyableSecurityData pOther)
        {
            // This overload takes the concrete type and does not override object.Equals. Only
            // ClientID, LogTimeFormat, PublicKey, TSESerial, TaxesList and PaymentAmounts take
            // part, so times, process types, transaction ID, signature, signature counter,
            // algorithm and version do not affect the result.
            if (pOther == null)
            {
                return false;
            }

            //comparing the simple properties
            if (ClientID != pOther.ClientID)
            {
                return false;
            }

            if (LogTimeFormat != pOther.LogTimeFormat)
            {
                return false;
            }

            //comparing byte lists
            if (PublicKey != null)
            {
                // Each reference field follows one pattern: two nulls count as equal, null against
                // non-null is unequal, and otherwise the field's own Equals decides.
                if (!PublicKey.Equals(pOther.PublicKey))
                {
                    return false;
                }
            }
            else if (pOther.PublicKey != null)
            {
                return false;
            }

            if (TSESerial != null)
            {
                if (!TSESerial.Equals(pOther.TSESerial))
                {
                    return false;
                }
            }
            else if (pOther.TSESerial != null)
            {
                return false;
            }

            //comparing taxes
            if (TaxesList != null)
            {
                if (!TaxesList.Equals(pOther.TaxesList))
                {
                    return false;
                }
            }
            else if (pOther.TaxesList != null)
            {
                return false;
            }

            //comparing payment amounts
            if (PaymentAmounts != null)
            {
                if (!PaymentAmounts.Equals(pOther.PaymentAmounts))
                {
                    return false;
                }
            }
            else if (pOther.PaymentAmounts != null)
            {
                return false;
            }

            return true;
        }

        // No Documentation
        public LogMessage ToFinishLogMessage()
        {
            // Convert also writes PlainBytes and calls FillWithZeroBytes with the next multiple of
            // 512 above their count, so 700 bytes give a target of 1024, and exactly 512 also
            // gives 1024.
            return VerificationTextConverter.Convert(this);
        }

        // No Documentation
        public LogMessage ToStartLogMessage()
        {
            //This is extremely stupid, but we dont have a better method to do it
            var startLm = ToFinishLogMessage();

            // Convert set LogTime to EndTime; the start message takes StartTime instead.
            startLm.ProtocolData.LogTime = StartTime;

            var td = startLm.GetTransactionData();

            // quasi das original 
            td.ProcessData = null;
            // The start message keeps no process data or external data and is marked
            // StartTransaction. Everything else, including the signature and signature counter,
            // stays as built for the finish message, and the PlainBytes computed inside Convert
            // are not recalculated after these changes.
            td.AdditionalExternalData = null;

            td.OperationType = OperationType.StartTransaction;

            return startLm;
        }

        // No Documentation
        public string ToVerifiableString()
        {
            // The string form comes entirely from VerifyableData2StringConverter;
            // VerificationTextConverter.Convert(string) passes such a string back through that
            // converter to rebuild a LogMessage.
            return VerifyableData2StringConverter.Convert(this);
        }

        #endregion Methods
    } // end of VerifyableData
}
