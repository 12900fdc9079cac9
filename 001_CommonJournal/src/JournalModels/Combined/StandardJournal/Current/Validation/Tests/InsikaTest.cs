/*
 * Walks every financial report that IsZ1Report accepts, in journal order, and checks the Insika
 * security data on the report and on each taxable receipt it contains. DoValidation keeps the last
 * transaction number, the last report number and the last report's security element in locals
 * across reports. Each receipt is checked against the previous transaction, and each report
 * against the previous report and the last transaction. The helpers check signature and
 * certificate presence, taxpayer data, TIM counters and the position hash, but not the signature's
 * content. For reports with a known direct predecessor, MatchTaxes compares the per-rate VAT
 * difference with the taxes aggregated from the report's receipts.
 */
using System.Linq;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.VatContainer;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.Taxpayer;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Signature;
using Common_Journal.JournalModels.General.Validation.Details;
using AStandardJournalValidationTest = Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests.AStandardJournalValidationTest;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    public class InsikaTest : AStandardJournalValidationTest
    {
        public InsikaTest(StandardJournal pStandardJournal) : base(pStandardJournal, "Insika-Test", "Warning: This tests is not checking the signature, yet") { }

        public override void DoValidation()
        {
            var receiptsOfType = Model.Receipts.GetByType(typeof(FinancialReport), false);

            InitMainProcess(receiptsOfType.Count);

            // The counters start at 0, which the number checks read as nothing seen yet, so a
            // mismatch against an expected 1 then gives a warning instead of an error. They are
            // never reset between reports, so the transaction chain runs across report boundaries.
            long lastReportID = 0;
            long lastTransactionID = 0;
            InsikaReportData lastReportSecurity = null;

            foreach (var receiptAbstract in receiptsOfType)
            {
                ReportMainProgress(1);
                var financialReport = receiptAbstract as FinancialReport;
                // The null-conditional with == true skips both entries that are not a
                // FinancialReport and reports that are not Z1.
                if (financialReport?.IsZ1Report() == true)
                {
                    foreach (var receipt in financialReport.ContainingReceipts)
                    {
                        if (receipt is TaxableReceipt)
                        {
                            var taxableReceipt = receipt as TaxableReceipt;
                            var transactionSecurity = receipt.Security as InsikaTransactionSecurityElement;
                            // Runs even when the element is null so the missing element is
                            // reported; the last number then stays as it was, and the next receipt
                            // is checked against the last one that had security data.
                            ValidateTransactionSecurity(transactionSecurity, taxableReceipt, lastTransactionID);
                            if (transactionSecurity != null)
                            {
                                lastTransactionID = transactionSecurity.SequenceNumber;
                            }
                        }
                    }

                    InsikaReportData reportSecurity = financialReport.Security as InsikaReportData;
                    // Called after the receipts, so lastTransactionID now holds the last
                    // transaction of this report and can be compared with its
                    // EndTransactionNumber.
                    ValidateReportSecurity(reportSecurity, lastReportSecurity, financialReport, lastReportID, lastTransactionID);
                    if (reportSecurity != null)
                    {
                        // Only a report with security data moves these on; after a report without
                        // it, the next report is compared with an older one and MatchTaxes then
                        // sees a gap.
                        lastReportID = reportSecurity.ReportSequenceNumber;
                        lastReportSecurity = reportSecurity;
                    }
                }
            }
            ReportProcessEnded();
        }

        /// <summary>
        /// Checks one Z1 report's security element against the running counters;
        /// pLastReportSecurity stays null until a report with security data has been seen.
        /// </summary>
        private void ValidateReportSecurity(InsikaReportData reportSecurity, InsikaReportData pLastReportSecurity, FinancialReport pReport, long lastReportID, long pLastTransactionID)
        {
            DataOriginInfo nfo = new DataOriginInfo
            {
                ReceiptReference = new Common_Journal.JournalModels.General.OriginInfo.ReceiptReference {ReceiptNumber = pReport.Header.ReceiptNumber, ReceiptDate = pReport.Header.DateTime}
            };

            if (reportSecurity == null)
            {
                AddValidationInfo("No Insika-Security-element found in report", null, nfo);
                return;
            }

            // Intervals are expected to count transactions from 1; a different start is only
            // recorded as info.
            if (reportSecurity.StartTransactionNumber != 1)
            {
                ValidationDetails details = new ValidationDetails();
                details.AddExpectedAndCurrentValue(1, reportSecurity.StartTransactionNumber);
                if (details.HasValueMissmatch())
                {
                    AddValidationInfo("Insika report interval does not start on report 1", details, nfo);
                }
            }
            ValidationDetails detailsToLastTransactionNumber = new ValidationDetails();
            // Example: the receipts in this report ended with transaction 120, so
            // EndTransactionNumber must be 120; anything else is an error.
            detailsToLastTransactionNumber.AddExpectedAndCurrentValue(pLastTransactionID, reportSecurity.EndTransactionNumber);
            if (detailsToLastTransactionNumber.HasValueMissmatch())
            {
                AddValidationError("unexpected transactionID end", detailsToLastTransactionNumber, nfo);
            }

            var reportNumberDetails = new ValidationDetails();
            // Example: previous report 7, this one 9, so 8 is expected and an error is added. With
            // lastReportID 0 the first report is expected to be 1, and any other number only
            // warns.
            reportNumberDetails.AddExpectedAndCurrentValue(lastReportID + 1, reportSecurity.ReportSequenceNumber);
            if (reportNumberDetails.HasValueMissmatch())
            {
                if (lastReportID == 0)
                {
                    AddValidationWarning("ReportSequenceNumber does not start on 1", reportNumberDetails, nfo);
                }
                else
                {
                    AddValidationError("unexpected reportSequenceNumber", reportNumberDetails, nfo);
                }
            }

            ValidateSignature(reportSecurity.Signature, nfo);
            // A null TIMInformation passes a null taxpayer on, and ValidateTimInformation then
            // reports the missing TIM info.
            ValidateTaxPayer(reportSecurity.TIMInformation?.TaxpayerInformation, nfo);
            // true selects the TIM report counter for comparison with ReportSequenceNumber.
            ValidateTimInformation(reportSecurity.TIMInformation, nfo, reportSecurity.ReportSequenceNumber, true);

            MatchTaxes(reportSecurity, pLastReportSecurity, pReport, nfo);
        }

        /// <summary>
        /// The interval's turnover comes from the difference between this report's and the
        /// predecessor's VAT containers, so both reports' data are needed.
        /// </summary>
        private void MatchTaxes(InsikaReportData reportSecurity, InsikaReportData pLastReportSecurity, FinancialReport pReport, DataOriginInfo nfo)
        {
            if (pLastReportSecurity == null)
            {
                AddValidationInfo("cannot calculate turnover in this reportInterval, because predecessor timReport is unknown", null, nfo);
                return;
            }

            // Example: predecessor 5, current 7; the difference would span two intervals, so only
            // an info is added and no taxes are compared.
            if (pLastReportSecurity.ReportSequenceNumber != reportSecurity.ReportSequenceNumber - 1)
            {
                var details = new ValidationDetails();
                details.AddExpectedAndCurrentValue(pLastReportSecurity.ReportSequenceNumber, reportSecurity.ReportSequenceNumber - 1);
                AddValidationInfo("cannot calculate turnover in this reportInterval, because predecessor timReport is unknown (unexpected reportID of predecessor)", details, nfo);
                return;
            }

            // Argument order matters: the current containers go first, the predecessor's second.
            VatContainerList vatContainerList = DifferenciateVatContainer(reportSecurity.Vats, pLastReportSecurity.Vats);
            var expectedTaxesFromReceipts = pReport.ContainingReceipts.GetAggregatedTaxesByReceipts(false, false);

            if (expectedTaxesFromReceipts == null)
            {
                AddValidationInfo("there are no expected taxes", null, nfo);
            }
            if (expectedTaxesFromReceipts != null)
            {
                // Only rates found in the receipts are checked; a container rate without receipt
                // taxes is not looked at.
                foreach (var taxRate in expectedTaxesFromReceipts)
                {
                    var vatContainer = vatContainerList.GetVatContainerByRate(taxRate.Rate);
                    // new decimal() is 0, so a rate missing from the containers is compared as
                    // zero turnover and fails unless the receipts' gross amount is also 0.
                    decimal turnover = new decimal();
                    if (vatContainer != null)
                    {
                        turnover = vatContainer.tim_turnover;
                    }
                    
                    ValidationDetails containerValuesDetails = new ValidationDetails();
                    containerValuesDetails.AddExpectedAndCurrentValue(taxRate.GrossAmount, turnover);
                    if (containerValuesDetails.HasValueMissmatch())
                    {
                        AddValidationError("tim vatContainer does not match with expected turnover", containerValuesDetails, nfo);
                    }
                    else
                    {
                        AddValidationInfo("tim vatConatiner "+vatContainer + "% matches expected values", containerValuesDetails, nfo);
                    }

                }
            }
        }

        /// <summary>
        /// Builds a new list from the predecessor's containers (second parameter), calls
        /// ReverseValues on it and then AddValues with the current report's containers (first
        /// parameter). MatchTaxes treats the result as this interval's turnover per rate.
        /// </summary>
        private static VatContainerList DifferenciateVatContainer(VatContainerList vats, VatContainerList vatContainerList)
        {
            VatContainerList differenceVatContainerList=new VatContainerList(vatContainerList);
            differenceVatContainerList.ReverseValues();
            differenceVatContainerList.AddValues(vats);
            return differenceVatContainerList;
        }

        /// <summary>
        /// Checks one taxable receipt's Insika element; for a null element only an info is added
        /// and none of the other checks run.
        /// </summary>
        private void ValidateTransactionSecurity(InsikaTransactionSecurityElement transactionSecurity, TaxableReceipt pReceipt, long pLastTransactionNumber)
        {
            DataOriginInfo nfo = new DataOriginInfo
            {
                ReceiptReference = new Common_Journal.JournalModels.General.OriginInfo.ReceiptReference()
                {
                    ReceiptDate = pReceipt.Header.DateTime,
                    ReceiptNumber = pReceipt.Header.ReceiptNumber
                }
            };

            if (transactionSecurity == null)
            {
                AddValidationInfo("no insika-security-element found on receipt", null, nfo);
                return;
            }
            
            // Only the presence of the position hash is checked; its value is not recomputed.
            var string64= transactionSecurity.InsikaDebugInformation.GetInfoByType(InsikaDebugInfoType.PositionHash);
            ValidateHash(string64, nfo);
            ValidateTransactionNumber(transactionSecurity.SequenceNumber, pLastTransactionNumber, nfo);
            // A null TIMInformation passes a null taxpayer on, and ValidateTimInformation then
            // reports the missing TIM info.
            ValidateTaxPayer(transactionSecurity.TIMInformation?.TaxpayerInformation, nfo);
            // Without the report flag, the TIM transaction counter is compared with the receipt's
            // SequenceNumber.
            ValidateTimInformation(transactionSecurity.TIMInformation, nfo, transactionSecurity.SequenceNumber);
            ValidateSignature(transactionSecurity.Signature, nfo);
            
        }


        private void ValidateSignature(InsikaSignature signature, DataOriginInfo nfoReceipt)
        {
            // An element that exists but whose IsSet returns false counts as missing too.
            if (signature == null || signature.IsSet() == false)
            {
                AddValidationError("Signature is missing", null, nfoReceipt);
            }
        }

        /// <summary>
        /// pExpectedSequenceNumber comes from the security element, while the TIM counter is
        /// recorded as the expected value; a mismatch is only a warning.
        /// </summary>
        private void ValidateTimInformation(TIMInformation timInformation, DataOriginInfo nfoReceipt, long pExpectedSequenceNumber, bool pReport = false)
        {
            if (timInformation == null)
            {
                AddValidationError("TImInfo is missing", null, nfoReceipt);
                return;
            }

            TIMInformation timInfo = timInformation;

            // Certificate and expiry are checked independently, so one element can get both an
            // error and a warning.
            if (timInfo.Certificate == null || (timInfo.Certificate.IsSet() == false))
            {
                AddValidationError("Certificate is missing", null, nfoReceipt);
            }

            if (timInfo.Expired)
            {
                AddValidationWarning("TIM is expired on " + timInfo.ExpireDate, null, nfoReceipt);
            }

            ValidationDetails details = new ValidationDetails();
            if (pReport)
            {
                details.AddExpectedAndCurrentValue(timInformation.CurrentReportNumberSequence, pExpectedSequenceNumber);
            }
            else
            {
                details.AddExpectedAndCurrentValue(timInformation.CurrentTransactionNumberSequenze, pExpectedSequenceNumber);
            }

            if (details.HasValueMissmatch())
            {
                AddValidationWarning("SequeuceNumber of transaction does not match wih sequenceNumber in TimInfo", details, nfoReceipt);
            }
        }

        private void ValidateTaxPayer(TimTaxpayerInformation timTaxpayerInformation, DataOriginInfo nfoReceipt)
        {
            if (timTaxpayerInformation == null)
            {
                AddValidationError("TimTaxPayerInfo is missing", null, nfoReceipt);
                return;
            }

            TimTaxpayerInformation timTaxPayer = timTaxpayerInformation;

            // Both checks run, so an element lacking both identifiers gets two errors.
            if (string.IsNullOrEmpty(timTaxpayerInformation.TIMTpID))
            {
                AddValidationError("TIMTPID is missing", null, nfoReceipt);
            }
            if (timTaxPayer.TIMIdentificationNumber == 0)
            {
                AddValidationError("TIM identificationnunmber is missing", null, nfoReceipt);
            }
        }

        private void ValidateTransactionNumber(long pCurrenctSequenceNumber, long pLastTransactionNumber, DataOriginInfo nfoReceipt)
        {
            // 0 means unset. The caller still stores this 0 as the last number, so the next
            // receipt is then checked as if it were the first.
            if (pCurrenctSequenceNumber == 0)
            {
                AddValidationError("SequenceNumber is not set", null, nfoReceipt);
                return;
            }
            var details = new ValidationDetails();
            // Example: last 41, current 43, so 42 is expected and an error is added; with a last
            // number of 0, any current number other than 1 only warns.
            details.AddExpectedAndCurrentValue(pLastTransactionNumber + 1, pCurrenctSequenceNumber);

            if (details.HasValueMissmatch())
            {
                if (pLastTransactionNumber == 0)
                {
                    AddValidationWarning("sequenceNumber does not start on 1", details, nfoReceipt);
                }
                else
                {
                    AddValidationError("SequenceNumber increasing unexpected", details, nfoReceipt);
                }
            }
        }

        private void ValidateHash(string pPositionHashAsBase64, DataOriginInfo nfoReceipt)
        {
            if (string.IsNullOrEmpty(pPositionHashAsBase64))
            {
                AddValidationWarning("PositionHash is missing", null, nfoReceipt);
            }
        }
    }
}
