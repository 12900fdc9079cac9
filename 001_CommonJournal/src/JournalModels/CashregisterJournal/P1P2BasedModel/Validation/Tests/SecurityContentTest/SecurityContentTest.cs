/*
 * Compares the process data carried in the certified data of each receipt's finishing transaction
 * log message with that receipt's journal records, and writes errors, warnings and infos to the
 * grouped message list. DoValidation groups the model's records by header, resolves each receipt's
 * linked log messages, and picks the first start and finish transaction messages. It then routes
 * the receipt by its classification to at most one branch. Each branch first confirms the declared
 * process data type and the runtime process data class, and only then runs the content check for
 * pay-in/pay-out, invoice, ordering, cash declaration or misc receipts. The payment and tax
 * comparisons share helpers that turn journal aggregation keys into payment classes, currencies
 * and tax IDs, and the messages carry a DataOriginInfo pointing at the receipt header's index in
 * the record list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Messages;
using CytaNex.IF.LogMessageLink;
using CytaNex.LogMessages;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.ApplicationData;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.MiscData;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.SecurityContentTest
{
    /// <summary>
    /// Tests if the Data that has been secured in TSE is the same as the
    /// Data that has been transmitted to the TSE
    /// </summary>
    public partial class SecurityContentTest : AP1P2BasedModelTest
    {
        /// <summary>
        /// Aliases for the three P2 content types that hold cash, foreign-currency and change-money
        /// payment records. The payment conversion helper further down queries these same content
        /// types directly.
        /// </summary>
        private const P2ContentType CashPaymentType = P2ContentType.CashPayment;
        private const P2ContentType ForeignCurrencyType = P2ContentType.ForeignCurrencyPayment;
        private const P2ContentType ReturnMoneyType = P2ContentType.ChangeMoney;

        /// <summary>
        /// Constructor
        /// </summary>
        public SecurityContentTest(P1P2BasedModel pModel)
            : base(pModel, "Security-Data payload correct", "Tests if the correct values were transmitted to the TSE")
        {
        }

        /// <summary>
        /// Method to start the Test
        /// </summary>
        public override void DoValidation()
        {
            // Returning here happens before Messages is replaced, so the message list is not reset
            // and no progress is reported for this call.
            if (P1P2BasedModel == null)
                return;

            // Each run starts with a fresh message list, so messages from an earlier call to
            // DoValidation do not accumulate with the new ones.
            Messages = new GroupedValidationMessageList(null);

            if (P1P2BasedModel == null)
                return;
            if (P1P2BasedModel.RecordList == null)
                return;

            // GroupByHeader maps each receipt header record to the records of that receipt, and
            // from here on a receipt is validated as one unit.
            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> receipts = P1P2BasedModel.RecordList.GroupByHeader();
            if (receipts != null)
            {
                // The main progress range is the number of grouped receipts.
                InitMainProcess("Testing", receipts.Count);
                foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> receipt in receipts)
                {
                    // One step is reported per dictionary entry before any skip test, so receipts
                    // skipped below still advance the progress.
                    ReportMainProgress(1);

                    P1P2BasedRecord tHeaderRecord = receipt.Key;
                    P1P2BasedRecordList tRecords = receipt.Value;

                    // Receipts without a header, a record list or a classification cannot be
                    // routed to a branch and are skipped without a message.
                    if (tHeaderRecord == null ||
                        tRecords == null)
                        continue;

                    if (tHeaderRecord.Classification == null)
                        continue;

                    P1ContentType tReceiptType = tHeaderRecord.Classification.RecordType;
                    // The links tie journal records to TSE log messages. A receipt with no links
                    // has nothing to compare and produces no message.
                    LogMessageLinkList tLinkList = tRecords.GetLogMessageLinks();
                    if (tLinkList == null ||
                        tLinkList.Count < 1)
                        continue;

                    LogMessages tLogMsgs = ResolveLogMessagesByLinks(tLinkList);
                    if (tLogMsgs == null)
                        return;

                    // Only the first start and the first finish message among the receipt's log
                    // messages are used. The start message may be absent, which ProcessTypeEqual
                    // treats as equal. A missing finish message, or one without certified data,
                    // skips the receipt without a message.
                    LogMessage tTransFinishMessage = tLogMsgs.GetFirstLogMessageByOperationType(OperationType.FinishTransaction);
                    LogMessage tTransStartMessage = tLogMsgs.GetFirstLogMessageByOperationType(OperationType.StartTransaction);
                    if (tTransFinishMessage == null ||
                        tTransFinishMessage.ApplicationData == null ||
                        tTransFinishMessage.ApplicationData.CertifiedData == null)
                        continue;

                    // The cast with as yields null when the certified data is not a transaction,
                    // and that case is reported below as missing finish data.
                    CertifiedDataTransaction tTransFinish =
                            tTransFinishMessage.ApplicationData.CertifiedData as CertifiedDataTransaction;

                    // IndexReference is the header's position in the model's full record list, so
                    // every message about this receipt points at the same header row.
                    DataOriginInfo tNfo = new DataOriginInfo(this)
                    {
                        IndexReference = P1P2BasedModel.RecordList.IndexOf(tHeaderRecord)
                    };

                    if (tTransFinish == null)
                    {
                        AddValidationError("TransactionFinishData not found", null, tNfo);
                        continue;
                    }

                    // A missing process data type is reported, but the receipt is not skipped, and
                    // processing continues into the branch selection below.
                    if (tTransFinish.ProcessDataType == null)
                    {
                        AddValidationError("ProcessdataType not set", null, tNfo);
                    }

                    // A different process type between start and finish is only a warning. The
                    // content comparison still runs against the finish message.
                    if (!ProcessTypeEqual(tTransStartMessage, tTransFinishMessage))
                    {
                        AddValidationWarning("The ProcessType the process started is not equal to the processType the process has finished",null,tNfo);
                    }

                    // When the finish transaction has no process data, no branch runs and the
                    // receipt gets no content messages beyond those written above.
                    if (tTransFinish.ProcessData != null)
                    {
                        // The order of the branches decides the check. Pay-in/pay-out is tested
                        // first, both by receipt type and by inspecting the records themselves, so
                        // a receipt matching that test never reaches the invoice branch even if
                        // its type is also an invoice type. Receipt types that match no branch get
                        // no content check.
                        if (ReceiptHasToBeSecuredDeterminationHelper.IsAnyPayinPayoutType(tReceiptType) ||
                            ReceiptHasToBeSecuredDeterminationHelper.IsAnyPayinPayoutTypeEJALL(tRecords))
                        {
                            // The two checks are joined by &&, so the runtime class check runs
                            // only after the declared process data type matched, and the as-cast
                            // to InvoiceProcessData happens only after both passed.
                            if (CheckProcessDataTypeDeclaration(tReceiptType, tTransFinish, tNfo, tRecords) &&
                                CheckProcessDataType(typeof(InvoiceProcessData), tTransFinish, tNfo))
                            {
                                CheckPayInPayout(tTransFinish.ProcessData as InvoiceProcessData, tRecords, tNfo);
                            }

                        }
                        else if (ReceiptHasToBeSecuredDeterminationHelper.IsAnyInvoiceType(tReceiptType))
                        {
                            if (CheckProcessDataTypeDeclaration(tReceiptType, tTransFinish, tNfo, tRecords) &&
                                CheckProcessDataType(typeof(InvoiceProcessData), tTransFinish, tNfo))
                            {
                                // Journal payments and taxes are pre-aggregated into sums keyed by
                                // text. These keys are later parsed by ParsePaymentClassByString,
                                // ParseCurrencyByString and GetTaxIDByTypeString.
                                Dictionary<string, decimal> tPaymentTypes = tRecords.GetPaymentSumAggregatedByPaymentType();
                                Dictionary<string, decimal> tTaxes = tRecords.GetTaxesAggregatedByType();
                                CheckInvoiceData(tTransFinish.ProcessData as InvoiceProcessData,
                                             tTaxes,
                                             tPaymentTypes,
                                             tNfo);
                            }
                        }
                        else if (ReceiptHasToBeSecuredDeterminationHelper.IsAnyOrderingType(tReceiptType))
                        {
                            if (CheckProcessDataTypeDeclaration(tReceiptType, tTransFinish, tNfo, tRecords) &&
                                CheckProcessDataType(typeof(ProcessDataOrderReceipt), tTransFinish, tNfo))
                            {
                                // Ordering receipts compare only the accountable positions, not
                                // the whole record list, so the count check in CheckOrderingData
                                // counts positions only.
                                P1P2BasedRecordList tAccountablePositions = tRecords.GetAccountablePositions();
                                CheckOrderingData(tTransFinish.ProcessData as ProcessDataOrderReceipt,
                                              tAccountablePositions,
                                              tNfo);
                            }
                        }
                        else if (ReceiptHasToBeSecuredDeterminationHelper.IsCashDeclaration(tReceiptType))
                        {
                            if (CheckProcessDataTypeDeclaration(tReceiptType, tTransFinish, tNfo, tRecords) &&
                                CheckProcessDataType(typeof(InvoiceProcessData), tTransFinish, tNfo))
                            {
                                // Cash declarations get the full record list, because the drawer
                                // differences are read record by record in their journal order.
                                CheckCashDeclaration(tTransFinish.ProcessData as InvoiceProcessData,
                                                 tRecords,
                                                 tNfo);
                            }
                        }
                        else if (ReceiptHasToBeSecuredDeterminationHelper.IsAnySecureableMiscProcessType(tReceiptType))
                        {
                            if (CheckProcessDataTypeDeclaration(tReceiptType, tTransFinish, tNfo, tRecords) &&
                                CheckProcessDataType(typeof(ProcessDataMiscReceipt), tTransFinish, tNfo))
                            {
                                // The receipt type is passed along because the expected misc text
                                // depends on it.
                                CheckOtherProcess(tTransFinish.ProcessData as ProcessDataMiscReceipt,
                                             tRecords,
                                             tNfo,
                                             tReceiptType);
                            }
                        }
                        else if (ReceiptHasToBeSecuredDeterminationHelper.IsTrainingReceipt(tReceiptType))
                        {
                            // Training receipts get only this warning; no content comparison is
                            // made for them.
                            AddValidationWarning("TrainingReceipts are not implemented yet",null,tNfo);
                        }
                    }
                }
            }

            // Reached after the receipt loop ends, so the progress display is closed once per
            // completed run.
            ReportProcessEnded();
        }

        /// <summary>
        /// Compares the simple class name of the finish transaction's process data with the
        /// expected type's name, and returns true only when the names match. For example, expecting
        /// InvoiceProcessData while the finish message holds a ProcessDataOrderReceipt gives an
        /// error showing both names, and false. A missing transaction or missing process data gives
        /// an error and false.
        /// </summary>
        private bool CheckProcessDataType(Type pExpectedType,
                                          CertifiedDataTransaction pTransFinish,
                                          DataOriginInfo pNfo)
        {
            if (pExpectedType == null)
                AddValidationError("no expected type", null, pNfo);

            if (pTransFinish == null ||
                pTransFinish.ProcessData == null)
            {
                AddValidationError("no processData found", null, pNfo);
                return false;
            }


            ValidationDetails tMissmatch = new ValidationDetails
            {
                Missmatch = new StringMissmatch(pExpectedType.Name, pTransFinish.ProcessData.GetType().Name)
            };

            if (tMissmatch.HasValueMissmatch())
            {
                AddValidationError("Wrong processData", tMissmatch, pNfo);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the process data type declared inside the finish transaction, as opposed to the
        /// runtime class checked by CheckProcessDataType. The analyzer maps the journal receipt
        /// type to the expected AoProcessDataType. On a mismatch, the details hold the expected
        /// enum name and the declared type's string form, and the method returns false, which stops
        /// the branch in DoValidation.
        /// </summary>
        private bool CheckProcessDataTypeDeclaration(
            P1ContentType pReceiptType,
            CertifiedDataTransaction pTransFinish,
            DataOriginInfo pNfo,
            P1P2BasedRecordList pList = null)
        {
            AoProcessDataType tExpectedType = Analysis.P1P2ModelAnalyzer.ReceiptTypeToProcessDataType(pReceiptType);
            if (pTransFinish.ProcessDataType.AsEnum != tExpectedType)
            {
                ValidationDetails tMissmatch = new ValidationDetails
                {
                    Missmatch = new StringMissmatch(tExpectedType.ToString(), pTransFinish.ProcessDataType.AsString)
                };
                AddValidationError("Wrong processType for journal-type: " + pReceiptType, tMissmatch, pNfo);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds drawer differences per payment class from the journal, then compares them first
        /// with the TSE payment amounts and then with the TSE tax containers. Records are read in
        /// order: a counted payment type record sets the class, and each following drawer
        /// difference record is booked under the class last set.
        /// </summary>
        private void CheckCashDeclaration(InvoiceProcessData pInvoiceData,
                                      P1P2BasedRecordList pContent,
                                      DataOriginInfo pNfo)
        {
            if (pInvoiceData == null && pContent != null)
            {
                AddValidationError("No data in TSE for cashDeclaration", null, pNfo);
            }
            if (pInvoiceData != null && pContent == null)
            {
                AddValidationError("No data for cashDeclaration in journal", null, pNfo);
            }

            Dictionary<string, decimal> tContent = new Dictionary<string, decimal>();
            // tType carries over between records, so a difference that appears before any counted
            // payment type record is booked under Keine, which CheckPaymentValues reports as an
            // undeterminable class. Example: Bar with difference 5.00, then EC with difference
            // -2.00, gives Bar -5.00 and Unbar 2.00.
            DSFinVKPaymentType tType = DSFinVKPaymentType.Keine;
            foreach (P1P2BasedRecord tRecord in pContent)
            {
                if (tRecord == null ||
                    tRecord.Content == null)
                    continue;

                if (tRecord.IsContentType(P2ContentType.CountedPaymentType))
                {
                    string tTypeAsString = tRecord.Content.GetContentAsString(1);
                    tType = String2DSFinVKPaymentType(tTypeAsString);
                }

                if (tRecord.IsContentType(P2ContentType.DrawerDifferrence))
                {
                    string tDifferenceAsString = tRecord.Content.GetContentAsString(1);
                    decimal tDifference = new decimal();
                    // An empty difference field leaves the difference at zero, which still creates
                    // or keeps an entry for the current class.
                    if (!String.IsNullOrEmpty(tDifferenceAsString))
                        tDifference = tRecord.Content.GetContentAsDecimal(1);
                    // The journal difference is stored with its sign inverted, so a drawer
                    // difference of 5.00 is compared as -5.00. Differences of the same type, such
                    // as two unbar payment types, are added up.
                    if (tContent.ContainsKey(tType.ToString()))
                        tContent[tType.ToString()] += (tDifference * Decimal.MinusOne);
                    else
                        tContent.Add(tType.ToString(), (tDifference * Decimal.MinusOne));
                }
            }

            // The keys here are Keine, Bar or Unbar without a colon part, so ParseCurrencyByString
            // yields CurrencyCodes.Unknown as the currency for each of them.
            CheckPaymentValues(pInvoiceData.PaymentAmounts,
                               tContent,
                               pNfo);

            // tJournalValue is the sum over all classes. With the example above it is -5.00 + 2.00
            // = -3.00.
            decimal tJournalValue = new decimal();
            foreach (KeyValuePair<string, decimal> tKVP in tContent)
            {
                tJournalValue = tJournalValue + tKVP.Value;
            }

            if (pInvoiceData.Taxes != null)
            {
                foreach (TaxAmount tTax in pInvoiceData.Taxes)
                {
                    // The Unknown tax container must carry the whole journal sum, and every other
                    // container must be zero. A gross amount equal to the negated sum, 3.00 in the
                    // example, is reported as a sign error instead of a plain mismatch.
                    if (tTax.TaxClassification == TaxClassification.Unknown)
                    {
                        ValidationDetails tCheckDetails = new ValidationDetails();
                        tCheckDetails.AddExpectedAndCurrentValue(tJournalValue, tTax.GrossAmount);
                        if (tCheckDetails.HasValueMissmatch())
                        {
                            if (((tJournalValue * Decimal.MinusOne) == tTax.GrossAmount))
                            {
                                AddValidationError("Sum of the journal has the wrong preSign", tCheckDetails, pNfo);
                            }
                            else
                            {
                                AddValidationError("taxSums are not equal as the ones in the journal", tCheckDetails, pNfo);
                            }
                        }
                        else
                        {
                            AddValidationInfo("taxSums ok", tCheckDetails, pNfo);
                        }
                    }
                    else
                    {
                        ValidationDetails tCheckDetails = new ValidationDetails();
                        tCheckDetails.AddExpectedAndCurrentValue(Decimal.Zero, tTax.GrossAmount);
                        if (tCheckDetails.HasValueMissmatch())
                        {
                            AddValidationError("In this case, the taxContainer: "
                                               + tTax.TaxClassification +
                                               " should not been used", tCheckDetails, pNfo);
                        }
                        else
                        {
                            AddValidationInfo("taxSums ok", tCheckDetails, pNfo);
                        }
                    }
                }
            } else if (tJournalValue != Decimal.Zero)
            {
                // With no TSE taxes, only a non-zero journal sum is an error; a zero total
                // difference needs no tax entry.
                ValidationDetails tCheckDetails = new ValidationDetails();
                tCheckDetails.AddExpectedAndCurrentValue(tJournalValue, Decimal.Zero);
                AddValidationError("no TSE-taxes found", tCheckDetails, pNfo);
            }
        }

        /// <summary>
        /// Maps a counted payment type text to a payment class. Null or empty gives Keine, bar in
        /// any letter case gives Bar, and any other text, such as EC, gives Unbar.
        /// </summary>
        private DSFinVKPaymentType String2DSFinVKPaymentType(string pPaymentTypeAsString)
        {
            if (String.IsNullOrEmpty(pPaymentTypeAsString))
                return DSFinVKPaymentType.Keine;

            if (pPaymentTypeAsString.ToLower() == "bar")
                return DSFinVKPaymentType.Bar;

            return DSFinVKPaymentType.Unbar;
        }

        /// <summary>
        /// Checks a misc process by comparing the process data bytes, read as ASCII text, with a
        /// fixed word chosen by receipt type. Only RamClear and SalesClear have an expected word;
        /// other misc types get a warning and no comparison.
        /// </summary>
        private void CheckOtherProcess(ProcessDataMiscReceipt pMiscData,
                                      P1P2BasedRecordList pContent,
                                      DataOriginInfo pNfo,
                                      P1ContentType pType)
        {
            if (pMiscData == null ||
                pMiscData.Data == null)
            {
                AddValidationError("ProcessData is empty", null, pNfo);
                return;
            }

            string tExpectedString = "";
            if (pType == P1ContentType.RamClear)
                tExpectedString = "RamClear";
            else if (pType == P1ContentType.SalesClear)
                tExpectedString = "SalesClear";
            else
            {
                AddValidationWarning("This is not a defined type for miscProcess. Cannot check",null,pNfo);
                return;
            }

            // ToAsciiString turns the secured bytes into text. Whether that text counts as equal
            // to the word chosen above is left to StringMissmatch.
            string tMiscAscii = pMiscData.Data.ToAsciiString();
            if (String.IsNullOrEmpty(tMiscAscii))
            {
                AddValidationError("ProcessData of misc-data is empty", null, pNfo);
                return;
            }

            ValidationDetails tMissmatch = new ValidationDetails
            {
                Missmatch = new StringMissmatch(tExpectedString, tMiscAscii)
            };

            if (tMissmatch.HasValueMissmatch())
            {
                AddValidationError("ProcessData does not match with receiptType: " +
                                   pType, tMissmatch, pNfo);
            }
            else
            {
                AddValidationInfo("ProcessData of misc. Process is matching with expectation", tMissmatch, pNfo);
            }
        }

        /// <summary>
        /// Check if the pay in - pay out data in tse is equal to the data in the journal
        /// </summary>
        /// <param name="pInvoiceData"></param>
        /// <param name="pContent"></param>
        /// <param name="pNfo"></param>
        private void CheckPayInPayout(InvoiceProcessData pInvoiceData,
                                      P1P2BasedRecordList pContent,
                                      DataOriginInfo pNfo)
        {
            // These guards handle the cases where one side is missing. Journal records without TSE
            // data is an error and ends the check, and so is TSE data holding taxes and payments
            // without journal records.
            if (pInvoiceData == null &&
                pContent != null &&
                pContent.Count > 0)
            {
                AddValidationError("No data was transmitted to TSE", null, pNfo);
                return;
            }

            if (pContent == null &&
                pInvoiceData != null &&
                pInvoiceData.Taxes != null &&
                pInvoiceData.PaymentAmounts != null)
            {
                AddValidationError("Data was transmitted to TSE that was not in the journal", null, pNfo);
                return;
            }

            // When both sides are null, an info is written, and the null-content guard right after
            // still adds a warning and returns.
            if (pContent == null && pInvoiceData == null)
            {
                AddValidationInfo("Journaldata and TSE-Data is empty", null, pNfo);
            }

            if (pContent == null)
            {
                AddValidationWarning("No Records to check",null,pNfo);
                return;
            }

            // Journal payment sums keyed by payment class text. The keys are lowered before being
            // compared with unknown, bar and unbar, so a key like Bar or BAR is handled the same
            // way.
            Dictionary<string, decimal> tPaymentTypes = pContent.GetPaymentSumAggregatedByPaymentType();
            // Journal payments with no payment amounts in the TSE data are reported as in
            // CheckPaymentValues; the taxes are still checked below.
            if (tPaymentTypes != null &&
                tPaymentTypes.Count > 0 &&
                pInvoiceData.PaymentAmounts == null)
            {
                AddValidationError("Payments are in the journal that were not transmitted to TSE", null, pNfo);
            }
            else if (tPaymentTypes != null)
            {
                foreach (KeyValuePair<string, decimal> tKVP in tPaymentTypes)
                {
                    if (tKVP.Key != null)
                    {
                        string paymentType = tKVP.Key.ToLower();
                        if (paymentType == "unknown")
                        {
                            AddValidationError("The paymentClass could not be determined", null, pNfo);
                        }
                        else if (paymentType == "bar")
                        {
                            // The TSE amounts of the matching class are aggregated and summed,
                            // then compared with the journal sum for this key. Example: a journal
                            // Bar sum of 20.00 against aggregated TSE Bar amounts that sum to
                            // 20.00 gives the info rather than the error.
                            PaymentAmounts tCashSums = pInvoiceData.PaymentAmounts.GetAggregatedValuesByType(DSFinVKPaymentType.Bar);
                            ValidationDetails tCheckDetails = new ValidationDetails
                            {
                                Missmatch = new ValueMissmatch(tKVP.Value, tCashSums.GetSum())
                            };

                            if (tCheckDetails.HasValueMissmatch())
                            {
                                AddValidationError("JournalPaymentamounts do not match the amounts transmitted to TSE",
                                                   tCheckDetails, pNfo);
                            }
                            else
                            {
                                AddValidationInfo("JournalPaymentamounts of " +
                                                  tKVP.Key + "match the amounts transmitted to TSE", tCheckDetails, pNfo);
                            }

                        }
                        else if (paymentType == "unbar")
                        {
                            PaymentAmounts tUnCashSums = pInvoiceData.PaymentAmounts.GetAggregatedValuesByType(DSFinVKPaymentType.Unbar);
                            ValidationDetails tCheckDetails = new ValidationDetails
                            {
                                Missmatch = new ValueMissmatch(tKVP.Value, tUnCashSums.GetSum())
                            };

                            if (tCheckDetails.HasValueMissmatch())
                            {
                                AddValidationError("JournalPaymentamounts do not match the amounts transmitted to TSE",
                                                   tCheckDetails, pNfo);
                            }
                            else
                            {
                                AddValidationInfo("JournalPaymentamounts of " +
                                                  tKVP.Key + "match the amounts transmitted to TSE", tCheckDetails, pNfo);
                            }
                        }
                        else
                        {
                            AddValidationError(paymentType + " Payment not implemented", null, pNfo);
                        }
                    }
                }
            }

            // tettSum adds all journal payment sums regardless of class. With bar 20.00 and unbar
            // 5.00 it is 25.00, and the Unknown tax container must hold that value.
            decimal tettSum = new decimal();
            if (tPaymentTypes != null)
            {
                foreach (KeyValuePair<string, decimal> tKVP in tPaymentTypes)
                {
                    tettSum = tettSum + tKVP.Value;
                }
            }

            // Pay-in and pay-out amounts are expected only in the Unknown tax container. Any other
            // container must hold zero, and a non-zero one is reported with its classification
            // name.
            if (pInvoiceData == null ||
                pInvoiceData.Taxes == null)
            {
                AddValidationError("No taxes found in TSE-Data", null, pNfo);
                return;
            }

            foreach (TaxAmount tTax in pInvoiceData.Taxes)
            {
                if (tTax.TaxClassification == TaxClassification.Unknown)
                {
                    ValidationDetails tCheckDetails = new ValidationDetails();
                    tCheckDetails.AddExpectedAndCurrentValue(tettSum, tTax.GrossAmount);
                    if (tCheckDetails.HasValueMissmatch())
                    {
                        AddValidationError("Wrong value in: " + tTax.TaxClassification, tCheckDetails, pNfo);
                    }
                }
                else
                {
                    ValidationDetails tCheckDetails = new ValidationDetails();
                    tCheckDetails.AddExpectedAndCurrentValue(Decimal.Zero, tTax.GrossAmount);
                    if (tCheckDetails.HasValueMissmatch())
                    {
                        AddValidationError("Wrong taxContainer has been used for payIn / payOut: " + tTax.TaxClassification, tCheckDetails, pNfo);
                    }
                    else
                    {
                        AddValidationInfo("taxContainer has not been used: " + tTax.TaxClassification, tCheckDetails, pNfo);
                    }
                }
            }
        }

        /// <summary>
        /// Compares the accountable journal positions one by one with the positions secured for an
        /// ordering receipt. A null ordering data object is an error only when positions exist. The
        /// counts are compared first, as decimals, and a different count stops the check, so
        /// per-position messages appear only when both lists have the same length.
        /// </summary>
        private void CheckOrderingData(ProcessDataOrderReceipt pOrderingData,
                                       P1P2BasedRecordList pRecords,
                                       DataOriginInfo pNfo)
        {
            if (pOrderingData == null)
            {
                if (pRecords != null && pRecords.Count > 0)
                {
                    AddValidationError("Positions were not transmitted to TSE", null, pNfo);
                }

                return;
            }

            if (pRecords != null)
            {
                int tRecordCountReceipt = pRecords.Count;
                int tRecordCountSigning = 0;
                // Missing TSE positions count as zero, so any journal positions against a null
                // position list give a count mismatch.
                if (pOrderingData.Positions != null)
                    tRecordCountSigning = pOrderingData.Positions.Count;

                ValidationDetails tCountMissmatch = new ValidationDetails();
                tCountMissmatch.AddExpectedAndCurrentValue((decimal)tRecordCountReceipt, (decimal)tRecordCountSigning);

                if (tCountMissmatch.HasValueMissmatch())
                {
                    AddValidationError("Incorrect count of accountable positions was transmitted to TSE", tCountMissmatch, pNfo);
                    return;
                }

                // Positions are paired by index: the i-th journal record is compared with the
                // position GetPositionByIndex returns for i. A null record or null position skips
                // that pair without a message.
                for (int i = 0; i < pRecords.Count; i++)
                {
                    P1P2BasedRecord tRecord = pRecords[i];
                    if (tRecord == null)
                        continue;

                    Position tPosition = pOrderingData.GetPositionByIndex(i);

                    if (tPosition == null)
                        continue;


                    string tExpected = tRecord.GetLineText();
                    // The journal line text is wrapped in single quotes before the caption
                    // comparison, so a line text Cola is expected as 'Cola' in the position
                    // caption.
                    tExpected = "'" + tExpected + "'";
                    decimal tExpectedQty = tRecord.GetMultiplier();
                    decimal tExpectedPricePerUnit = tRecord.GetItemPrice();

                    ValidationDetails tMismatch = new ValidationDetails
                    {
                        Missmatch = new StringMissmatch(tExpected, tPosition.Caption)
                    };

                    if (tMismatch.HasValueMissmatch())
                    {
                        AddValidationError("Caption of position do not match with tse-ordering-receipt",
                                           tMismatch, pNfo);
                    }
                    else
                    {
                        AddValidationInfo("Caption of position matches with tse-ordering-receipt",
                            tMismatch, pNfo);
                    }

                    // Quantity and price per unit are compared as invariant-culture strings rather
                    // than as numbers, so the text forms of both values must agree. The invariant
                    // culture keeps the decimal separator a dot whatever the machine locale is.
                    ValidationDetails tMismatchQty = new ValidationDetails
                    {
                        Missmatch = new StringMissmatch(tExpectedQty.ToString(CultureInfo.InvariantCulture), tPosition.Quantity.ToString(CultureInfo.InvariantCulture))
                    };

                    if (tMismatchQty.HasValueMissmatch())
                    {
                        AddValidationError("Multiplier of position do not match with tse-ordering-receipt",
                                           tMismatchQty, pNfo);
                    }
                    else
                    {
                        AddValidationInfo("Multiplier of position matches with tse-ordering-receipt",
                                           tMismatchQty, pNfo);
                    }

                    ValidationDetails tMismatchPpu = new ValidationDetails
                    {
                        Missmatch = new StringMissmatch(tExpectedPricePerUnit.ToString(CultureInfo.InvariantCulture), tPosition.PricePerUnit.ToString(CultureInfo.InvariantCulture))
                    };

                    if (tMismatchPpu.HasValueMissmatch())
                    {
                        AddValidationError("PricePerUnit of position do not match with tse-ordering-receipt",
                                           tMismatchPpu, pNfo);
                    }
                    else
                    {
                        AddValidationInfo("PricePerUnit of position matches with tse-ordering-receipt",
                                           tMismatchPpu, pNfo);
                    }
                }
            }
        }

        /// <summary>
        /// Checks the of the aggregation of taxes and paymentTypes with the secured Invoice Data
        /// </summary>
        /// <param name="pInvoiceData"></param>
        /// <param name="pTaxes"></param>
        /// <param name="pPaymentTypes"></param>
        private void CheckInvoiceData(InvoiceProcessData pInvoiceData,
                                      Dictionary<string, decimal> pTaxes,
                                      Dictionary<string, decimal> pPaymentTypes,
                                      DataOriginInfo pNfo)
        {
            //1. Check tax amounts
            CheckTaxes(pInvoiceData, pTaxes, pNfo);

            //2. Check PaymentAmountsByPaymentType
            CheckPaymentValues(pInvoiceData.PaymentAmounts, pPaymentTypes, pNfo);
        }

        /// <summary>
        /// Compares journal payment sums with the TSE payment amounts. Each key is a class name,
        /// optionally followed by a colon and a currency code. A null on one side with content on
        /// the other is an error, and both null is an info. A key parsed as Keine gives an error
        /// listing the possible enum values, and a Bar key is compared with the TSE Bar sum for its
        /// currency. Example: key Bar:EUR with 12.50 is checked against the TSE Bar amounts in EUR.
        /// </summary>
        private void CheckPaymentValues(PaymentAmounts pTseAmounts,
                                        Dictionary<string, decimal> pJournalAmounts,
                                        DataOriginInfo pNfo)
        {

            if (pJournalAmounts == null &&
                pTseAmounts != null &&
                pTseAmounts.Count > 0)
            {
                AddValidationError("Payments were transmitted to TsE that arent exist in journal", null, pNfo);
                return;
            }

            if (pTseAmounts == null &&
                pJournalAmounts != null &&
                pJournalAmounts.Count > 0)
            {
                AddValidationError("Payments are in the journal that were not transmitted to TSE", null, pNfo);
                return;
            }

            if (pJournalAmounts == null &&
                pTseAmounts == null)
            {
                AddValidationInfo("Paymentamounts in journal and in TSE are empty", null, pNfo);
                return;
            }

            if (pJournalAmounts != null)
            {
                foreach (KeyValuePair<string, decimal> tKvp in pJournalAmounts)
                {
                    DSFinVKPaymentType tPaymentType = ParsePaymentClassByString(tKvp.Key);
                    CurrencyCodes tNeededCurrency = ParseCurrencyByString(tKvp.Key);

                    if (tPaymentType == DSFinVKPaymentType.Keine)
                    {
                        string tPossibles = EnumHelper.GetPossibleValues(typeof(DSFinVKPaymentType));
                        ValidationDetails tDetails = new ValidationDetails("Possible values: " + tPossibles, tKvp.Key);
                        AddValidationError("standard-paymentClass can not be determined", tDetails, pNfo);
                    }
                    else if (tPaymentType == DSFinVKPaymentType.Bar)
                    {
                        decimal tTseSum = pTseAmounts.GetPaymentAmountByPaymentType(DSFinVKPaymentType.Bar, tNeededCurrency).GetSum();
                        ValidationDetails tDiffs = new ValidationDetails
                        {
                            Missmatch = new ValueMissmatch(tTseSum, tKvp.Value)
                        };

                        if (tDiffs.HasValueMissmatch())
                        {
                            String tError = "paymentType " + tPaymentType + " (currency: " + tNeededCurrency +
                                            ") do not match with TSE-Data-PaymentTypes";
                            AddValidationError(tError, tDiffs, pNfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the part after the first colon of a payment key as a CurrencyCodes name. A key
        /// without a colon, such as Bar, or an empty key gives Unknown. Enum.Parse is called
        /// without ignoreCase, so the text must match a member name's letter case.
        /// </summary>
        private static CurrencyCodes ParseCurrencyByString(string pPaymentTypeKey)
        {
            CurrencyCodes tCC = CurrencyCodes.Unknown;
            if (String.IsNullOrEmpty(pPaymentTypeKey))
            {
                return tCC;
            }

            string[] tParts = pPaymentTypeKey.Split(':');

            string tCCString = "";

            if (tParts.Length > 1)
                tCCString = tParts[1];

            if (!String.IsNullOrEmpty(tCCString))
                tCC = (CurrencyCodes)System.Enum.Parse(typeof(CurrencyCodes), tCCString);

            return tCC;
        }

        /// <summary>
        /// Takes the text before the first colon as a DSFinVKPaymentType name, so Bar:EUR gives
        /// Bar. Parsing is case-sensitive, and any failure returns Keine through the catch, for
        /// instance bar in lower case or an unknown word.
        /// </summary>
        private DSFinVKPaymentType ParsePaymentClassByString(string pPaymentClassString)
        {
            if (String.IsNullOrEmpty(pPaymentClassString))
                return DSFinVKPaymentType.Keine;

            try
            {
                string[] tParts = pPaymentClassString.Split(':');
                if (tParts.Length > 0)
                    pPaymentClassString = tParts[0];

                return (DSFinVKPaymentType)System.Enum.Parse(typeof(DSFinVKPaymentType), pPaymentClassString);
            }
            catch (Exception)
            {
                return DSFinVKPaymentType.Keine;
            }
        }

        /// <summary>
        /// Compares journal tax sums, keyed by tax type text, with the TSE tax container of the
        /// matching ID. The guards run in order. TSE taxes missing while the journal has some is an
        /// error. A TSE list that is null or has fewer than five entries is an error, or only a
        /// warning for AVBelegabbruch. Missing journal taxes are accepted only if every TSE amount
        /// is zero.
        /// </summary>
        private void CheckTaxes(InvoiceProcessData pInvoiceProcessData,
                                      Dictionary<string, decimal> pTaxes,
                                      DataOriginInfo pNfo)

        {
            if (pInvoiceProcessData == null)
                return;
            //1. Check TaxesList Count
            TaxesList tTseTaxes = pInvoiceProcessData.Taxes;
            if (tTseTaxes == null &&
                pTaxes != null)
            {
                AddValidationError("no taxes are found in TSE-data", null, pNfo);
                return;
            }
            else if (tTseTaxes == null ||
                    tTseTaxes.Count < 5)
            {
                if (pInvoiceProcessData.DSFinVKProcessType == DSFinVKProcessType.AVBelegabbruch)
                {
                    AddValidationWarning("taxes in TSE-data are empty or have an unusual count (allowed for AVBelegabbruch)", null, pNfo);
                    return;
                }
                AddValidationError("taxes in TSE-data are empty or have an unusual count", null, pNfo);
                return;
            }
            else if (pTaxes == null)
            {
                if (!tTseTaxes.IsAllZero())
                {
                    AddValidationError("no taxes in journal but in security-data", null, pNfo);
                }
                else
                {
                    AddValidationInfo("taxes in journal and in security-data are all zero", null, pNfo);
                }
                return;
            }

            foreach (KeyValuePair<string, decimal> tKVP in pTaxes)
            {
                String tTypeString = tKVP.Key;
                decimal tTaxValueJournal = tKVP.Value;
                // Keys are mapped to IDs by GetTaxIDByTypeString, for example standard to 1, and
                // an unmapped key gets 0. When GetTaxByID returns null for the ID, that key
                // produces no message.
                int tTaxClassificationAsInt = GetTaxIDByTypeString(tTypeString);
                TaxAmount tTaxAmountTseByType = tTseTaxes.GetTaxByID(tTaxClassificationAsInt);

                if (tTaxAmountTseByType != null)
                {
                    ValidationDetails tDetails = new ValidationDetails
                    {
                        Missmatch = new ValueMissmatch(tTaxValueJournal, tTaxAmountTseByType.GrossAmount)
                    };

                    if (tDetails.HasValueMissmatch())
                    {
                        AddValidationError("TaxAmount in TSE-Data does not match with the journal", tDetails, pNfo);
                    }
                    else
                    {
                        AddValidationInfo("taxamount in TSE-Data matches with the journal", tDetails, pNfo);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a tax type text, compared in lower case, to a tax ID. Standard gives 1, lowered
        /// gives 2, and null, empty or any other text gives 0. The lookup table is rebuilt on each
        /// call.
        /// </summary>
        private static int GetTaxIDByTypeString(String pType)
        {
            Dictionary<string, int> tTaxTypes = new Dictionary<string, int>
            {
                {"standard", 1},
                {"lowered", 2}
            };
            if (String.IsNullOrEmpty(pType))
            {
                return 0;
            }

            string tTypeLowerCase = pType.ToLower();

            foreach (var tKVP in tTaxTypes)
            {
                if (tKVP.Key == tTypeLowerCase)
                    return tKVP.Value;
            }

            return 0;
        }

        /// <summary>
        /// Compares the declared process data types of two transaction messages. It returns true
        /// whenever either message, its application data, its transaction cast or its process data
        /// type is missing, so incomplete data never raises the start/finish warning in
        /// DoValidation. Only two present types that differ give false.
        /// </summary>
        private static bool ProcessTypeEqual(LogMessage pMessageA, LogMessage pMessageB)
        {
            if (pMessageA == null || pMessageB == null)
                return true;

            if (pMessageA.ApplicationData == null || pMessageB.ApplicationData == null)
                return true;

            CertifiedDataTransaction tA = pMessageA.ApplicationData.CertifiedData as
                CertifiedDataTransaction;

            CertifiedDataTransaction tB = pMessageB.ApplicationData.CertifiedData as
                CertifiedDataTransaction;

            if (tB == null || tA == null)
                return true;

            if (tB.ProcessDataType == null || tA.ProcessDataType == null)
                return true;

            return tA.ProcessDataType.AsEnum == tB.ProcessDataType.AsEnum;
        }

        /// <summary>
        /// Takes the Bar amounts from the journal payments and, for each one, compares it with the
        /// first TSE amount returned for the same currency code. A journal Bar amount with no TSE
        /// amount in its currency is an error. pIsCash only changes the wording of the messages,
        /// cash or nonCash.
        /// </summary>
        private void CheckPaymentAmountByType(PaymentAmounts pJournalPayment,
                                              PaymentAmounts pTSEPayment,
                                              bool pIsCash,
                                              DataOriginInfo pNfo)
        {
            string tCashNonCashOut = pIsCash ? "cash" : "nonCash";
            PaymentAmounts tCashJournal = pJournalPayment.GetAggregatedValuesByType(DSFinVKPaymentType.Bar);
            if (tCashJournal != null && pTSEPayment != null)
            {
                foreach (var tCashAmount in tCashJournal)
                {
                    PaymentAmount tCashAmountTSE = pTSEPayment.GetByCurrency(tCashAmount.CurrencyCode).FirstOrDefault();
                    if (tCashAmountTSE == null)
                    {
                        AddValidationError("There is an cashAmount in journal that has not been transmitted to TSE: " + tCashAmount, null, pNfo);
                        continue;
                    }

                    ValidationDetails tMismatch = new ValidationDetails
                    {
                        Missmatch = new ValueMissmatch(tCashAmount.Amount, tCashAmountTSE.Amount)
                    };

                    if (tMismatch.HasValueMissmatch())
                    {
                        AddValidationError("Paymentamounts (" + tCashNonCashOut + ") are not matching with the submitted ones", tMismatch, pNfo);
                    }
                    else
                    {
                        AddValidationInfo("Paymentamounts (" + tCashNonCashOut + ") are matching with the submitted ones", tMismatch, pNfo);
                    }
                }
            }
        }


        /// <summary>
        /// Builds TSE-style payment amounts from a receipt's cash, change-money and
        /// foreign-currency records, collected in that order into a new list with the same owner.
        /// Every resulting amount is classed Bar. A null receipt list gives an empty collection.
        /// </summary>
        private static PaymentAmounts P1P2PaymentToTSEPaymentAmounts(P1P2BasedRecordList pReceiptContent)
        {
            PaymentAmounts tPayments = new PaymentAmounts();

            if (pReceiptContent == null)
                return tPayments;

            P1P2BasedRecordList tContent = new P1P2BasedRecordList(pReceiptContent.Owner);

            P1P2BasedRecordList tCashContent = pReceiptContent.GetRecordsByContentType(P2ContentType.CashPayment);
            if (tCashContent != null)
                tContent.AddRange(tCashContent);

            P1P2BasedRecordList tReturnMoney = pReceiptContent.GetRecordsByContentType(P2ContentType.ChangeMoney);
            if (tReturnMoney != null)
                tContent.AddRange(tReturnMoney);

            P1P2BasedRecordList tForeignCurrency = pReceiptContent.GetRecordsByContentType(P2ContentType.ForeignCurrencyPayment);
            if (tForeignCurrency != null)
                tContent.AddRange(tForeignCurrency);

            foreach (P1P2BasedRecord tContentRecord in tContent)
            {
                if (tContentRecord == null)
                    continue;

                if (tContentRecord.Content == null)
                    continue;

                PaymentAmount tStandardPayment = new PaymentAmount();

                // Change money reads its amount from field 1, and other payments read theirs from
                // field 2. Foreign-currency records then overwrite the amount with field 3 and
                // take the currency text from field 1, while other records get currency Unknown.
                if (tContentRecord.IsChangeMoney())
                {
                    tStandardPayment.Amount = tContentRecord.Content.GetContentAsDecimal(1);
                }
                else
                {
                    tStandardPayment.Amount = tContentRecord.Content.GetContentAsDecimal(2);
                }


                if (tContentRecord.IsForeignCurrencyPayment())
                {
                    string tCurrencyAsString = tContentRecord.Content.GetContentAsString(1);
                    tStandardPayment.Amount = tContentRecord.Content.GetContentAsDecimal(3);
                    tStandardPayment.CurrencyCode = String2CurrencyCode(tCurrencyAsString);
                }
                else
                {
                    tStandardPayment.CurrencyCode = CurrencyCodes.Unknown;
                }

                tStandardPayment.PaymentType = DSFinVKPaymentType.Bar;

                tPayments.Add(tStandardPayment);
            }

            return tPayments;
        }

        /// <summary>
        /// Parses a currency text as a CurrencyCodes name. An empty text, or any text that
        /// Enum.Parse rejects, falls back to EUR rather than Unknown.
        /// </summary>
        private static CurrencyCodes String2CurrencyCode(string pCurrencyAsString)
        {
            try
            {
                if (!String.IsNullOrEmpty(pCurrencyAsString))
                    return (CurrencyCodes)System.Enum.Parse(typeof(CurrencyCodes), pCurrencyAsString);
            }
            catch (Exception)
            {

            }

            return CurrencyCodes.EUR;
        }

    }
}
