/*
 * Compares two log messages field by field, treating the first as the expected message and the
 * second as the actual one. It records an error for each field that differs and an info for each
 * field that matches, all against the same origin info. CompareLogMessages starts the chain: it
 * checks the protocol data, then the signature, then the application data. The application data
 * leads on to the certified transaction data and finally to the process data, where invoice and
 * order-receipt data get their own field comparisons.
 */
using System;
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData;
using CytaNex.LogMessages.ApplicationData.General;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;
using CytaNex.LogMessages.ProtocolData;
using CytaNex.LogMessages.Sig;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.SigVerification
{
    public class VerificationByComparisonTest : ADSFinVKTest
    {
        public VerificationByComparisonTest(DSFinVK pModel)
            : base(
                "VerificationByComparisonTest",
                "Checks if the LogMessage is equal to the DSFinV-K-Value-generated logMessage", pModel)
        {
        }
        public override void DoValidation()
        {
        }

        /// <summary>
        /// Does nothing when either message is null. Otherwise the three comparisons run in turn
        /// and each records its own results. A return inside one of them ends only that comparison,
        /// so a signature mismatch still lets the application data be compared.
        /// </summary>
        private void CompareLogMessages(LogMessage pLogMessageA, LogMessage pLogMessageB, DataOriginInfo pNfo)
        {
            if (pLogMessageA == null || pLogMessageB == null)
            {
                return;
            }

            CompareProtocolData(pLogMessageA.ProtocolData, pLogMessageB.ProtocolData, pNfo);
            CompareSignature(pLogMessageA.Signature, pLogMessageB.Signature, pNfo);
            CompareApplicationData(pLogMessageA.ApplicationData, pLogMessageB.ApplicationData, pNfo);

        }

        /// <summary>
        /// The certified-data types are compared by their string forms. The certified data itself
        /// is compared whether or not the types matched, so one run can record both a type error
        /// and field-level results.
        /// </summary>
        private void CompareApplicationData(ApplicationData pApplicationDataA, ApplicationData pApplicationDataB, DataOriginInfo pNfo)
        {

            ValidationDetails tValue = new ValidationDetails(
                pApplicationDataA.CertifiedDataType.ToString(),
                pApplicationDataB.CertifiedDataType.ToString());
            if (tValue.HasValueMissmatch())
            {
                AddValidationError("Certified data type not match", tValue, pNfo);
            }
            else
            {
                AddValidationInfo("Certified data type match", tValue, pNfo);
            }

            CompareCertifiedData(pApplicationDataA.CertifiedData, pApplicationDataB.CertifiedData, pNfo);

        }

        /// <summary>
        /// Both sides are read as transaction data. ClientID, the process-data type (through its
        /// AsString text) and TransactionID are each checked and recorded on their own, so a
        /// message with three differing fields yields three errors.
        /// </summary>
        private void CompareCertifiedData(ACertifiedData pCertifiedDataA, ACertifiedData pCertifiedDataB, DataOriginInfo pNfo)
        {
            CertifiedDataTransaction tA = pCertifiedDataA as CertifiedDataTransaction;
            CertifiedDataTransaction tB = pCertifiedDataB as CertifiedDataTransaction;
    

            ValidationDetails tClientIdDetails = new ValidationDetails(
                tA.ClientID,
                tB.ClientID);
            if (tClientIdDetails.HasValueMissmatch())
            {
                AddValidationError(
                    "ClientID not match",
                    tClientIdDetails,
                    pNfo);
            }
            else
            {
                AddValidationInfo(
                    "ClientID match",
                    tClientIdDetails,
                    pNfo);
            }
            ValidationDetails tProcessTypeDetails = new ValidationDetails(
                tA.ProcessDataType.AsString,
                tB.ProcessDataType.AsString);
            if (tProcessTypeDetails.HasValueMissmatch())
            {
                AddValidationError(
                    "ProcessdataType not match",
                    tProcessTypeDetails,
                    pNfo);
            }
            else
            {
                AddValidationInfo(
                    "ProcessdataType match",
                    tProcessTypeDetails,
                    pNfo);
            }


            ValidationDetails TransactionIdDetails = new ValidationDetails(
                tA.TransactionID,
                tB.TransactionID);


            if (TransactionIdDetails.HasValueMissmatch())
            {
                AddValidationError(
                    "TransactionID not match",
                    TransactionIdDetails,
                    pNfo);
            }
            else
            {
                AddValidationInfo(
                    "TransactionID match",
                    TransactionIdDetails,
                    pNfo);
            }

            // The process data is compared after the transaction fields, whatever their results
            // were.
            CompareProcessData(tA.ProcessData, tB.ProcessData, pNfo);

        }

        /// <summary>
        /// Unlike the other comparers, null process data on either side throws
        /// ArgumentNullException instead of being skipped or recorded, and the exception leaves the
        /// whole comparison chain.
        /// </summary>
        private void CompareProcessData(AProcessData pProcessDataA, AProcessData pProcessdataB, DataOriginInfo pNfo)
        {
            #region argument-checks
            if (pProcessDataA == null)
            {
                throw new ArgumentNullException("pProcessDataA");
            }
            if (pProcessdataB == null)
            {
                throw new ArgumentNullException("pProcessdataB");
            }
            #endregion
            // Only the runtime class names are compared, not their namespaces. If they differ, for
            // example InvoiceProcessData against ProcessDataOrderReceipt, one error is recorded
            // and no field of either object is compared, because the field comparisons need both
            // sides to be of the same kind.
            ValidationDetails tProcessDataTypeDetails =
                new ValidationDetails(pProcessDataA.GetType().Name,
                    pProcessdataB.GetType().Name);
            if (tProcessDataTypeDetails.HasValueMissmatch())
            {
                AddValidationError(
                    "processData has wrong type",
                    tProcessDataTypeDetails,
                    pNfo);
                return;

            }
            else
            {
                AddValidationInfo(
                   "processData has correct type",
                   tProcessDataTypeDetails,
                   pNfo);

            }

            // With equal class names, B is cast to A's kind. The two checks are separate ifs, so
            // process data of any other kind ends here with only the type result recorded.
            if (pProcessDataA is InvoiceProcessData)
            {
                InvoiceProcessData a = pProcessDataA as InvoiceProcessData;
                InvoiceProcessData b = pProcessdataB as InvoiceProcessData;
                CompareInvoiceProcessData(a, b, pNfo);

            }

            if (pProcessDataA is ProcessDataOrderReceipt)
            {
                ProcessDataOrderReceipt a = pProcessDataA as ProcessDataOrderReceipt;
                ProcessDataOrderReceipt b = pProcessdataB as ProcessDataOrderReceipt;
                CompareOrderingProcessData(a, b, pNfo);

            }





        }

        /// <summary>
        /// A null side counts as zero positions with an empty list, so a null side against data
        /// that has positions yields a count error. The count comes from GetNumberPositions, while
        /// the items compared below come from Positions.
        /// </summary>
        private void CompareOrderingProcessData(ProcessDataOrderReceipt pInvoicePda, ProcessDataOrderReceipt pInvoicePdb, DataOriginInfo pNfo)
        {

            int numberPositionsA = 0;
            int numberPositionB = 0;

            PositionList listA = new PositionList();
            PositionList listB = new PositionList();

            if (pInvoicePda != null)
            {
                numberPositionsA = pInvoicePda.GetNumberPositions();
                listA = pInvoicePda.Positions;
            }

            if (pInvoicePdb != null)
            {
                numberPositionB = pInvoicePdb.GetNumberPositions();
                listB = pInvoicePdb.Positions;
            }


            ValidationDetails tMonthDetails = new ValidationDetails(numberPositionsA, numberPositionB);

            // A count difference ends the method. For example, 3 positions against 2 records one
            // error and no per-position results.
            if (tMonthDetails.HasValueMissmatch())
            {
                AddValidationError(
                    "Number of positions does not match",
                    tMonthDetails,
                    pNfo);
                return;
            }
            else
            {
                AddValidationInfo(
                   "Number of position match",
                   tMonthDetails,
                   pNfo);

            }

            if (listA != null && listB != null)
            {
                // Positions are paired by index and compared through their string forms, with a
                // null position read as an empty string. The same items in a different order
                // therefore give one error for each shifted index. The loop runs over A's list and
                // reads B's list at the same index, relying on the count check above.
                for (int i = 0; i < listA.Count; i++)
                {

                    Position tPositionInA = listA[i];
                    Position tPositionInB = listB[i];
                    string a = "";
                    if (tPositionInA != null)
                    {
                        a = tPositionInA.ToString();
                    }
                    string b = "";
                    if (tPositionInB != null)
                    {
                        b = tPositionInB.ToString();
                    }
                    ValidationDetails tPositionDetails = new ValidationDetails(a, b);
                    if (tPositionDetails.HasValueMissmatch())
                    {
                        AddValidationError(
                            "A positions do not match",
                            tPositionDetails,
                            pNfo);

                    }
                    else
                    {
                        AddValidationInfo(
                            "a position matches",
                            tPositionDetails,
                            pNfo);
                    }

                }
            }

        }

        private void CompareInvoiceProcessData(InvoiceProcessData invoicePDA, InvoiceProcessData invoicePDB, DataOriginInfo pNfo)
        {

            // The process types are compared as strings and recorded either way. The amount
            // comparisons below run whether or not they matched.
            ValidationDetails tDSFinVKProcessTypeDetails =
                 new ValidationDetails(invoicePDA.DSFinVKProcessType.ToString(),
                     invoicePDB.DSFinVKProcessType.ToString());


            if (tDSFinVKProcessTypeDetails.HasValueMissmatch())
            {
                AddValidationError("Processdata-type does not match", tDSFinVKProcessTypeDetails, pNfo);

            }

            else
            {
                AddValidationInfo("Processdata-type  match", tDSFinVKProcessTypeDetails, pNfo);
            }

            // Payment amounts, and below them taxes, are compared through their string forms only
            // when A has them. When A's value is null, nothing is recorded for that field,
            // whatever B holds.
            if (invoicePDA.PaymentAmounts != null)
            {
                ValidationDetails tPaymentDetails = new ValidationDetails(invoicePDA.PaymentAmounts.ToString(),
                    invoicePDB.PaymentAmounts.ToString());
                if (tPaymentDetails.HasValueMissmatch())
                {
                    AddValidationError("Payment-amounts are not equal",
                        tPaymentDetails,
                        pNfo);

                }
                else
                {
                    AddValidationInfo("Payment-amounts are equal",
                        tPaymentDetails,
                        pNfo);
                }
            }

            if (invoicePDA.Taxes != null)
            {
                ValidationDetails tTaxationDetails = new ValidationDetails(invoicePDA.Taxes.ToString(), invoicePDB.Taxes.ToString());
                if (tTaxationDetails.HasValueMissmatch())
                {
                    AddValidationError("Tax-amounts does not match",
                        tTaxationDetails,
                        pNfo);
                    return;
                }
                else
                {
                    AddValidationInfo("Tax-amounts match",
                        tTaxationDetails,
                        pNfo);
                }
            }
        }




        /// <summary>
        /// Signatures are compared by their SignatureValue alone, and exactly one result is
        /// recorded either way.
        /// </summary>
        private void CompareSignature(Signature pSignatureA, Signature pSignatureB, DataOriginInfo pNfo)
        {
            ValidationDetails tSignatureDetails = new ValidationDetails(pSignatureA.SignatureValue,
                pSignatureB.SignatureValue);
            if (tSignatureDetails.HasValueMissmatch())
            {
                AddValidationError("Signature not match", tSignatureDetails, pNfo);
                return;
            }
            else
            {
                AddValidationInfo("Signature matches", tSignatureDetails, pNfo);
            }
        }

        /// <summary>
        /// Both sides missing counts as agreement and records nothing. Only one side missing
        /// records a single error without details and skips the field checks; A is reported as the
        /// expected side and B as the actual side.
        /// </summary>
        private void CompareProtocolData(ProtocolData pProtocolDataA, ProtocolData pProtocolDataB, DataOriginInfo pNfo)
        {
            if (pProtocolDataA == null && pProtocolDataB == null)
            {
                return;
            }

            if (pProtocolDataA == null)
            {
                AddValidationError("Expected protocol-data is not set", null, pNfo);
                return;
            }

            if (pProtocolDataB == null)
            {
                AddValidationError("Actual protocol-data is not set", null, pNfo);
                return;
            }

            // LogTime, SerialNumber and the signature algorithm (by its string form) are each
            // compared and recorded in turn, so differences in several fields produce several
            // errors.
            ValidationDetails tLogTimeWarning = new ValidationDetails(pProtocolDataA.LogTime, pProtocolDataB.LogTime);
            if (tLogTimeWarning.HasValueMissmatch())
            {
                AddValidationError("LogTime is not as expected", tLogTimeWarning, pNfo);
            }
            else
            {
                AddValidationInfo("LogTime is as expected", tLogTimeWarning, pNfo);
            }




            ValidationDetails tSerialNumberWarning = new ValidationDetails(pProtocolDataA.SerialNumber, pProtocolDataB.SerialNumber);
            if (tSerialNumberWarning.HasValueMissmatch())
            {
                AddValidationError("SerialNumber not match", tSerialNumberWarning, pNfo);
            }
            else
            {
                AddValidationInfo("SerialNumber matching", tSerialNumberWarning, pNfo);
            }

            ValidationDetails tSignatureAlgoDetails = new ValidationDetails(pProtocolDataA.SignatureAlgorithm.ToString(), pProtocolDataB.SignatureAlgorithm.ToString());
            if (tSignatureAlgoDetails.HasValueMissmatch())
            {
                AddValidationError("Signature Algorithm do not match", tSignatureAlgoDetails, pNfo);
                return;
            }
            else
            {
                AddValidationInfo("Signature Algorithm match", tSignatureAlgoDetails, pNfo);
            }

        }
    }
}
