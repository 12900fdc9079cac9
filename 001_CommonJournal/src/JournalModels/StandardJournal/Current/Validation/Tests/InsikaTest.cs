/*
 * Checks the INSIKA security data of Z1 financial reports and of the taxable receipts that each
 * one contains. DoValidation carries three values from one report to the next: the last
 * transaction sequence number, the last report sequence number and the last report's security
 * data. Each contained receipt's transaction security is checked against the running transaction
 * number. The report's own security is then checked against the running report number and the
 * transaction number reached. Its VAT containers, taken as a difference to the predecessor, are
 * compared with taxes aggregated from its receipts. Signatures are checked only for presence.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.VatContainer;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.Taxpayer;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Signature;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.StandardJournal.Current.Validation.AppliedTests;

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests
{
    public class InsikaTest : AStandardJournalValidationTest
    {
        public InsikaTest(StandardJournal pStandardJournal) : base(pStandardJournal, "Insika-Test", "Warning: This tests is not checking the signature, yet") { }

        public override void DoValidation()
        {
            ReceiptList finRs = this.Model.Receipts.GetByType(typeof(FinancialReport), false);

            this.InitMainProcess(finRs.Count);

            long lastFinRId = 0;

            // The running values are never reset between reports, so transaction numbering is
            // expected to continue across consecutive Z1 reports rather than restart in each one.
            long lastTransactionId = 0;
            InsikaReportData lastInsikaReportData = null;

            foreach (AReceipt r in finRs)
            {
                this.ReportMainProgress(1);
                FinancialReport finR = r as FinancialReport;
                // Reports that are not Z1 reports still advance the progress counter but leave the
                // running state unchanged.
                if (finR != null && finR.IsZ1Report())
                {
                    foreach (AReceipt containerReceipt in finR.ContainingReceipts)
                    {
                        if (containerReceipt is TaxableReceipt)
                        {
                            TaxableReceipt taxRec = containerReceipt as TaxableReceipt;
                            InsikaTransactionSecurityElement transactionSecurity = containerReceipt.Security as InsikaTransactionSecurityElement;

                            this.ValidateTransactionSecurity(transactionSecurity, taxRec, lastTransactionId);

                            // A receipt without security gets only an info entry and does not
                            // advance the running number, so the next receipt is compared with the
                            // last one that had security.
                            if (transactionSecurity != null)
                            {
                                lastTransactionId = transactionSecurity.SequenceNumber;
                            }
                        }
                    }

                    InsikaReportData reportSecurity = finR.Security as InsikaReportData;
                    // The transaction number passed here is the one reached after this report's
                    // receipts, and the report's EndTransactionNumber must equal it.
                    this.ValidateReportSecurity(reportSecurity, lastInsikaReportData, finR, lastFinRId, lastTransactionId);

                    // Only a report that has security replaces the predecessor data, so a later
                    // MatchTaxes compares against the most recent report that carried it.
                    if (reportSecurity != null)
                    {
                        lastFinRId = reportSecurity.ReportSequenceNumber;
                        lastInsikaReportData = reportSecurity;
                    }
                }
            }

            this.ReportProcessEnded();
        }

        /// <summary>
        /// Runs the report-level checks in order: interval start, interval end, report sequence,
        /// signature, taxpayer, TIM information and then the VAT turnover comparison. Without
        /// security data only an info entry is recorded and none of these checks run.
        /// </summary>
        private void ValidateReportSecurity(InsikaReportData reportSecurity, InsikaReportData pLastReportSecurity, FinancialReport pReport, long lastReportID, long pLastTransactionID)
        {
            DataOriginInfo nfo = new DataOriginInfo() { ReceiptReference = new ReceiptReference() {ReceiptNumber = pReport.Header.ReceiptNumber, ReceiptDate = pReport.Header.EndDateTime}};

            if (reportSecurity == null)
            {
                this.AddValidationInfo("No Insika-Security-element found in report", null, nfo);
                return;
            }

            // An interval that starts anywhere but transaction 1 is recorded as info, not as an
            // error.
            if (reportSecurity.StartTransactionNumber != 1)
            {
                ValidationDetails vdStartRec = new ValidationDetails();
                vdStartRec.AddExpectedAndCurrentValue(1, reportSecurity.StartTransactionNumber);

                if (vdStartRec.HasValueMissmatch())
                {
                    this.AddValidationInfo("Insika report interval does not start on report 1", vdStartRec, nfo);
                }
            }


            ValidationDetails vdEndRec = new ValidationDetails();
            vdEndRec.AddExpectedAndCurrentValue(pLastTransactionID, reportSecurity.EndTransactionNumber);

            if (vdEndRec.HasValueMissmatch())
            {
                this.AddValidationError("unexpected transactionID end", vdEndRec, nfo);
            }

            ValidationDetails vdReport = new ValidationDetails();
            // The report sequence must rise by exactly one. When no earlier report carried
            // security, lastReportID is 0, so any start other than 1 is only a warning. Otherwise
            // it is an error; for example, a predecessor of 4 followed by 6 (expected 5) is an
            // error.
            vdReport.AddExpectedAndCurrentValue(lastReportID + 1, reportSecurity.ReportSequenceNumber);

            if (vdReport.HasValueMissmatch())
            {
                if (lastReportID == 0)
                {
                    this.AddValidationWarning("ReportSequenceNumber does not start on 1", vdReport, nfo);
                }
                else
                {
                    this.AddValidationError("unexpected reportSequenceNumber", vdReport, nfo);
                }
            }

            this.ValidateSignature(reportSecurity.Signature, nfo);
            this.ValidateTaxPayer(reportSecurity.TIMInformation?.TaxpayerInformation, nfo);
            // Passing true makes the TIM check compare the TIM's report counter, rather than its
            // transaction counter, with this report's sequence number.
            this.ValidateTimInformation(reportSecurity.TIMInformation, nfo, reportSecurity.ReportSequenceNumber, true);

            this.MatchTaxes(reportSecurity, pLastReportSecurity, pReport, nfo);
        }

        /// <summary>
        /// Compares the VAT turnover of this report interval with the gross amounts of taxes
        /// aggregated from the report's receipts. The interval can only be derived when the
        /// predecessor's security exists and its sequence number is exactly one lower, for example
        /// 7 before 8. Otherwise an info entry explains why the comparison is skipped.
        /// </summary>
        private void MatchTaxes(InsikaReportData reportSecurity, InsikaReportData pLastReportSecurity, FinancialReport pReport, DataOriginInfo nfo)
        {
            if (pLastReportSecurity == null)
            {
                this.AddValidationInfo("cannot calculate turnover in this reportInterval, because predecessor timReport is unknown", null, nfo);
                return;
            }

            if (pLastReportSecurity.ReportSequenceNumber != (reportSecurity.ReportSequenceNumber - 1))
            {
                ValidationDetails vdReportSeq = new ValidationDetails();
                vdReportSeq.AddExpectedAndCurrentValue(pLastReportSecurity.ReportSequenceNumber, reportSecurity.ReportSequenceNumber - 1);
                this.AddValidationInfo("cannot calculate turnover in this reportInterval, because predecessor timReport is unknown (unexpected reportID of predecessor)", vdReportSeq, nfo);
                return;
            }

            VatContainerList vatsDifferenciated = DifferenciateVatContainer(reportSecurity.Vats, pLastReportSecurity.Vats);

            // When no expected taxes are found, an info entry is recorded and the per-rate
            // comparison does not run.
            TaxrateList expectedTaxes = pReport.ContainingReceipts.GetAggregatedTaxesByReceipts(false, false);

            if (expectedTaxes == null)
            {
                this.AddValidationInfo("there are no expected taxes", null, nfo);
            }


            if (expectedTaxes != null)
            {
                foreach (RegistrationReceiptTaxRate expectedTaxRate in expectedTaxes)
                {
                    // A rate with no VAT container counts as a turnover of 0, so an expected gross
                    // amount of 20 at that rate is an error. Rates that appear only in the TIM
                    // containers are never visited, because the loop runs over the expected taxes.
                    VATContainer vatC = vatsDifferenciated.GetVatContainerByRate(expectedTaxRate.Rate);
                    decimal actualTurnOver = 0;
                    if (vatC != null)
                    {
                        actualTurnOver = vatC.tim_turnover;
                    }

                    ValidationDetails vd = new ValidationDetails();

                    vd.AddExpectedAndCurrentValue(expectedTaxRate.GrossAmount, actualTurnOver);
                    if (vd.HasValueMissmatch())
                    {
                        this.AddValidationError("tim vatContainer does not match with expected turnover", vd, nfo);
                    }
                    else
                    {
                        this.AddValidationInfo("tim vatConatiner " + vatC + "% matches expected values", vd, nfo);
                    }

                }
            }
        }

        /// <summary>
        /// Builds the per-interval VAT containers. A new list is constructed from the predecessor's
        /// containers, ReverseValues is applied to it, and the current report's containers are
        /// added before it is returned.
        /// </summary>
        private static VatContainerList DifferenciateVatContainer(VatContainerList vats, VatContainerList vatContainerList)
        {
            VatContainerList lastVats = new VatContainerList(vatContainerList);
            lastVats.ReverseValues();
            lastVats.AddValues(vats);

            return lastVats;
        }

        /// <summary>
        /// Validates one receipt's transaction security: presence of the position hash, the
        /// sequence number against the running number, the taxpayer, the TIM information against
        /// its transaction counter, and presence of the signature. The origin info carries only the
        /// receipt date and number, not a journal index.
        /// </summary>
        private void ValidateTransactionSecurity(InsikaTransactionSecurityElement transactionSecurity, TaxableReceipt pReceipt, long pLastTransactionNumber)
        {
            DataOriginInfo nfo = new DataOriginInfo() { ReceiptReference = new ReceiptReference() { ReceiptDate = pReceipt.Header.EndDateTime, ReceiptNumber = pReceipt.Header.ReceiptNumber} };


            if (transactionSecurity == null)
            {
                this.AddValidationInfo("no insika-security-element found on receipt", null, nfo);
                return;
            }

            string positionHashAsBase64 = transactionSecurity.InsikaDebugInformation.GetInfoByType(InsikaDebugInfoType.PositionHash); 
            this.ValidateHash(positionHashAsBase64, nfo);

            this.ValidateTransactionNumber(transactionSecurity.SequenceNumber, pLastTransactionNumber, nfo);
            this.ValidateTaxPayer(transactionSecurity.TIMInformation?.TaxpayerInformation, nfo);
            this.ValidateTimInformation(transactionSecurity.TIMInformation, nfo, transactionSecurity.SequenceNumber);

            this.ValidateSignature(transactionSecurity.Signature, nfo);

        }

        private void ValidateSignature(InsikaSignature signature, DataOriginInfo nfoReceipt)
        {
            if (signature == null || !signature.IsSet())
            {
                this.AddValidationError("Signature is missing", null, nfoReceipt);
            }
        }

        /// <summary>
        /// The optional pReport flag selects which TIM counter must equal pExpectedSequenceNumber.
        /// A missing certificate is an error, while an expired TIM and a counter mismatch are only
        /// warnings.
        /// </summary>
        private void ValidateTimInformation(TIMInformation timInformation, DataOriginInfo nfoReceipt, long pExpectedSequenceNumber, bool pReport = false)
        {
            if (timInformation == null)
            {
                this.AddValidationError("TImInfo is missing", null, nfoReceipt);
                return;
            }

            TIMInformation tInfo = timInformation;

            if (tInfo.Certificate == null || !tInfo.Certificate.IsSet())
            {
                this.AddValidationError("Certificate is missing", null, nfoReceipt);
            }

            if (tInfo.Expired)
            {
                this.AddValidationWarning("TIM is expired on " + tInfo.ExpireDate, null, nfoReceipt);
            }

            ValidationDetails vdSequenceNumber = new ValidationDetails();

            if (pReport)
            {
                vdSequenceNumber.AddExpectedAndCurrentValue(timInformation.CurrentReportNumberSequence, pExpectedSequenceNumber);
            }
            else
            {
                vdSequenceNumber.AddExpectedAndCurrentValue(timInformation.CurrentTransactionNumberSequenze, pExpectedSequenceNumber);
            }

            if (vdSequenceNumber.HasValueMissmatch())
            {
                this.AddValidationWarning("SequeuceNumber of transaction does not match wih sequenceNumber in TimInfo", vdSequenceNumber, nfoReceipt);
            }
        }

        private void ValidateTaxPayer(TimTaxpayerInformation timTaxpayerInformation, DataOriginInfo nfoReceipt)
        {
            if (timTaxpayerInformation == null)
            {
                this.AddValidationError("TimTaxPayerInfo is missing", null, nfoReceipt);
                return;
            }

			TimTaxpayerInformation tIfo = timTaxpayerInformation;


            if (string.IsNullOrEmpty(tIfo.TIMTpID))
            {
                this.AddValidationError("TIMTPID is missing", null, nfoReceipt);
            }
            // An identification number of 0 is treated as unset.
            if (tIfo.TIMIdentificationNumber == 0)
            {
                this.AddValidationError("TIM identificationnunmber is missing", null, nfoReceipt);
            }
        }

        /// <summary>
        /// A number of zero counts as unset and ends the check. Otherwise the number must be the
        /// previous one plus 1. With no earlier number (0), a mismatch is a warning, so a first
        /// receipt numbered 5 passes with a warning, while 7 followed by 9 (expected 8) is an
        /// error.
        /// </summary>
        private void ValidateTransactionNumber(long pCurrenctSequenceNumber, long pLastTransactionNumber, DataOriginInfo nfoReceipt)
        {
            if (pCurrenctSequenceNumber == 0)
            {
                this.AddValidationError("SequenceNumber is not set", null, nfoReceipt);
                return;
            }

            ValidationDetails vd = new ValidationDetails();
            vd.AddExpectedAndCurrentValue(pLastTransactionNumber + 1, pCurrenctSequenceNumber);
            if (vd.HasValueMissmatch())
            {
                if (pLastTransactionNumber == 0)
                {
                    this.AddValidationWarning("sequenceNumber does not start on 1", vd, nfoReceipt);
                }
                else
                {
                    this.AddValidationError("SequenceNumber increasing unexpected", vd, nfoReceipt);
                }
            }

        }

        /// <summary>
        /// Only the presence of the Base64 position hash is checked; its content is not decoded or
        /// compared.
        /// </summary>
        private void ValidateHash(string pPositionHashAsBase64, DataOriginInfo nfoReceipt)
        {
            if (string.IsNullOrEmpty(pPositionHashAsBase64))
            {
                this.AddValidationWarning("PositionHash is missing", null, nfoReceipt);
            }
        }
    }
}
