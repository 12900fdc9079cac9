/*
 * Builds chart-style analyses of a standard cash-register journal. Most overrides read the
 * receipts of the journal model and keep those whose header time passes the optional date filter.
 * For each kept receipt, payment, tax line, position, log link or clerk they add a value into a
 * DataPointList, keyed by a value ID and by an interval key built from the receipt time. All
 * overrides that read data get the journal through GetModel, which unwraps a security-wrapped
 * journal and throws for any other model type. Two overrides pass named validation test types to
 * RunValidationTestList instead of counting, and the info overrides record state values with
 * AddOrUpdateValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Common_Journal.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Department;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.CashregisterInfo;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.TSE;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests;
using Common_Journal.JournalModels.General.Analysis;
using Common_Journal.JournalModels.General.Analysis.AnalysisResult;
using Common_Journal.JournalModels.General.Security.BsiLog;
using Common_Journal.JournalModels.SecurityData.StandardJournalSec;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using AnalysisParameter = Common_Journal.JournalModels.General.Analysis.AnalysisParameter;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Analysis
{
    /// <summary>
    /// Analyzer for the standard journal format. It overrides the per-analysis hooks of
    /// ACashregisterJournalAnalyzer and reaches the receipts only through GetModel, so an
    /// unsupported model makes every data-reading hook throw NotSupportedException.
    /// </summary>
    public class StandardJournalAnalysis : ACashregisterJournalAnalyzer
    {
        /// <summary>
        /// Counts receipts per runtime class name and interval, adding one per receipt. Subclasses
        /// appear as their own value IDs, so a derived receipt type is never folded into its base
        /// type's count.
        /// </summary>
        protected override DataPointList<string, string> GetCountByReceiptType(AnalysisParameter.AnalyzeParameter pPara)
        {
            // A null parameter is rejected before any work; the methods below dereference
            // pPara.InterpretationParameter without a further check.
            if (pPara == null) throw new ArgumentNullException();

            var result = new DataPointList<string, string>();

            // GetModel throws when Model is neither journal kind; it returns null only when a
            // security wrapper holds no journal, which is the case the following check guards.
            var model = GetModel();
            if (model != null && model.Receipts != null)
            {
                // A null filter lets every receipt through; otherwise only receipts whose header
                // DateTime the filter contains are counted.
                var dateFilter = pPara.InterpretationParameter.DateFilter; 

                foreach (var receipt in model.Receipts)
                {
                    if (receipt != null && receipt.Header != null)
                    {
                        var receiptHeader = receipt.Header;
                        if (dateFilter == null || dateFilter.Contains(receiptHeader.DateTime))
                        {
                            // The value ID is the class name alone, with no namespace, so two
                            // receipt classes with the same name in different namespaces would
                            // share one bucket.
                            var valueID = receipt.GetType().Name;
                            // The interval key groups all receipts of the same interval together,
                            // whatever their exact time, so the result has one point per class and
                            // interval.
                            var dateByInterval = CreateDateByInterval(receiptHeader.DateTime, pPara.AnalysisInterval);

                            result.AddOrAggregateByValueID(valueID, dateByInterval, Decimal.One);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sums payment amounts per cashflow type and interval, over payable receipts only.
        /// </summary>
        protected override DataPointList<string, string> GetPaymentTypes(AnalysisParameter.AnalyzeParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            var result = new DataPointList<string, string>();

            var model = GetModel();
            if (model != null && model.Receipts != null)
            {
                var dateFilter = pPara.InterpretationParameter.DateFilter;

                foreach (var receipt in model.Receipts)
                {
                    // The type test also rejects a null receipt, so no separate null check is
                    // needed here.
                    if (receipt is PayableReceipt)
                    {
                        var payableReceipt = receipt as PayableReceipt;
                        var receiptHeader = receipt.Header;
                        if (receiptHeader != null)
                        {
                            if (dateFilter == null || dateFilter.Contains(receiptHeader.DateTime))
                            {
                                var dateByInterval = CreateDateByInterval(receiptHeader.DateTime, pPara.AnalysisInterval);

                                // A payable receipt without a payment or without elements adds
                                // nothing, not even a zero entry.
                                if (payableReceipt.ReceiptPayment != null && payableReceipt.ReceiptPayment.Elements != null)
                                {
                                    foreach (var paymentElement in payableReceipt.ReceiptPayment.Elements)
                                    {
                                        if (paymentElement != null)
                                        {
                                            // The enum name of the cashflow type is the value ID;
                                            // for example, two elements of the same type with
                                            // amounts 10 and 5.50 in one interval are aggregated
                                            // under that one ID.
                                            var valueID = paymentElement.CashflowType.ToString();
                                            var val = paymentElement.Amount;

                                            result.AddOrAggregateByValueID(valueID, dateByInterval, val);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sums tax gross amounts per tax rate classification and interval, over taxable receipts
        /// only.
        /// </summary>
        protected override DataPointList<string, string> GetTaxesByClassification(AnalysisParameter.AnalyzeParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            var result = new DataPointList<string, string>();

            var model = GetModel();
            if (model != null && model.Receipts != null)
            {
                var dateFilter = pPara.InterpretationParameter.DateFilter;

                foreach (var receipt in model.Receipts)
                {
                    if (receipt is TaxableReceipt)
                    {
                        var taxableReceipt = receipt as TaxableReceipt;
                        var receiptHeader = receipt.Header;
                        if (receiptHeader != null)
                        {
                            // Unlike the other methods, a filter object that is present but not
                            // set also lets every receipt through, besides the null filter and a
                            // matching date.
                            if (dateFilter == null || dateFilter.Contains(receiptHeader.DateTime) || dateFilter.IsSet() == false)
                            {
                                var dateByInterval = CreateDateByInterval(receiptHeader.DateTime, pPara.AnalysisInterval);

                                if (taxableReceipt.Taxes != null)
                                {
                                    foreach (var taxRate in taxableReceipt.Taxes)
                                    {
                                        if (taxRate != null)
                                        {
                                            var valueID = taxRate.TaxrateClassification.ToString();
                                            // Each tax entry contributes its gross amount, not its
                                            // net or tax part; a receipt with two entries of the
                                            // same classification adds both to one bucket.
                                            var val = taxRate.GrossAmount;

                                            result.AddOrAggregateByValueID(valueID, dateByInterval, val);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Counts receipts per process type from ReceiptTypeToDSFinVKProcessType, one per receipt,
        /// so canceled receipts form their own group regardless of class.
        /// </summary>
        protected override DataPointList<string, string> GetByProcessType(AnalysisParameter.AnalyzeParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            var result = new DataPointList<string, string>();

            var model = GetModel();
            if (model != null && model.Receipts != null)
            {
                var dateFilter = pPara.InterpretationParameter.DateFilter;
                foreach (var receipt in model.Receipts)
                {
                    // A null receipt, a null header and a non-matching date are all skipped
                    // without being counted. A missing filter means all dates.
                    if (receipt != null && receipt.Header != null && (dateFilter == null || dateFilter.Contains(receipt.Header.DateTime)))
                    {
                        // Receipts of any other class still count, under the Unknown process type.
                        var type = ReceiptTypeToDSFinVKProcessType(receipt);
                        var dateByInterval = CreateDateByInterval(receipt.Header.DateTime, pPara.AnalysisInterval);

                        result.AddOrAggregateByValueID(type.ToString(), dateByInterval, Decimal.One);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Counts receipts per process data type from ReceiptTypeToProcessDataType, one per
        /// receipt, into a captioned list.
        /// </summary>
        protected override DataPointList<string, string> GetByProcessDataType(AnalysisParameter.AnalyzeParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            var result = new DataPointList<string, string>("Anzahl nach Zeit und Vorgangsdatentyp");

            var model = GetModel();
            if (model != null && model.Receipts != null)
            {
                var dateFilter = pPara.InterpretationParameter.DateFilter;

                foreach (var receipt in model.Receipts)
                {
                    if (receipt != null && receipt.Header != null)
                    {
                        if (dateFilter == null || dateFilter.Contains(receipt.Header.DateTime))
                        {
                            // Unlike the process type mapping, cancellation is not checked here,
                            // so a canceled direct registration still counts as Kassenbeleg.
                            var type = ReceiptTypeToProcessDataType(receipt);
                            var dateByInterval = CreateDateByInterval(receipt.Header.DateTime, pPara.AnalysisInterval);

                            result.AddOrAggregateByValueID(type.ToString(), dateByInterval, Decimal.One);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Counts BSI log message links per TSE serial and interval, one per link, over receipts
        /// whose security object is a BsiLog.
        /// </summary>
        protected override DataPointList<string, string> TSETransactionUsage(AnalysisParameter.AnalyzeParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            var result = new DataPointList<string, string>();

            var model = GetModel();
            if (model != null && model.Receipts != null)
            {
                var dateFilter = pPara.InterpretationParameter.DateFilter;

                foreach (var receipt in model.Receipts)
                {
                    if (receipt != null)
                    {
                        var receiptHeader = receipt.Header;
                        if (receiptHeader != null)
                        {
                            if (dateFilter == null || dateFilter.Contains(receiptHeader.DateTime))
                            {
                                var dateByInterval = CreateDateByInterval(receiptHeader.DateTime, pPara.AnalysisInterval);

                                // The as-cast yields null for any other security type, which skips
                                // the receipt.
                                var bsiSec = receipt.Security as BsiLog;
                                if (bsiSec != null && bsiSec.LogMessageLinkList != null)
                                {
                                    foreach (var logItem in bsiSec.LogMessageLinkList)
                                    {
                                        if (logItem != null && logItem.TSESerial != null)
                                        {
                                            // Spaces are stripped from the serial text, so serials
                                            // written with and without spaces land in the same
                                            // bucket.
                                            var valueID = logItem.TSESerial.ToString().Replace(" ", "");

                                            // The integer 1 is passed here, where the receipt
                                            // counts above use Decimal.One.
                                            result.AddOrAggregateByValueID(valueID, dateByInterval, 1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Counts TSE error texts per interval from the BSI log links of each receipt.
        /// </summary>
        protected override DataPointList<string, string> GetTSEError(AnalysisParameter.AnalyzeParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            var result = new DataPointList<string, string>();

            var model = GetModel();
            if (model != null && model.Receipts != null)
            {
                var dateFilter = pPara.InterpretationParameter.DateFilter;

                foreach (var receipt in model.Receipts)
                {
                    if (receipt != null)
                    {
                        var receiptHeader = receipt.Header;
                        if (receiptHeader != null)
                        {
                            if (dateFilter == null || dateFilter.Contains(receiptHeader.DateTime))
                            {
                                var dateByInterval = CreateDateByInterval(receiptHeader.DateTime, pPara.AnalysisInterval);

                                var bsiSec = receipt.Security as BsiLog;
                                if (bsiSec != null && bsiSec.LogMessageLinkList != null)
                                {
                                    foreach (var logItem in bsiSec.LogMessageLinkList)
                                    {
                                        // A link needs a serial as well as an error to count, even
                                        // though only the error text is used.
                                        if (logItem != null && logItem.TSESerial != null && logItem.Error != null)
                                        {
                                            // Spaces are removed before grouping; an error made
                                            // only of spaces becomes empty and is skipped by the
                                            // next check.
                                            var valueID = logItem.Error.Replace(" ", "");

                                            if (!string.IsNullOrEmpty(valueID))
                                            {
                                                result.AddOrAggregateByValueID(valueID, dateByInterval, 1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// Counts PLU positions per position text and interval, one per position, over receipts
        /// that carry positions.
        /// </summary>
        protected override DataPointList<string, string> GetCountPlu(AnalysisParameter.AnalyzeParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            var result = new DataPointList<string, string>();

            var model = GetModel();
            if (model != null && model.Receipts != null)
            {
                var dateFilter = pPara.InterpretationParameter.DateFilter;

                foreach (var receipt in model.Receipts)
                {
                    if (receipt is RegistrationReceiptWithPositions)
                    {
                        var receiptHeader = receipt.Header;
                        if (receiptHeader != null)
                        {
                            if (dateFilter == null || dateFilter.Contains(receiptHeader.DateTime))
                            {
                                var registrationReceiptWithPositions = receipt as RegistrationReceiptWithPositions;
                                if (registrationReceiptWithPositions.Positions != null)
                                {
                                    var dateByInterval = CreateDateByInterval(receiptHeader.DateTime, pPara.AnalysisInterval);

                                    // Only positions requested as PluPosition are taken; the
                                    // second argument is passed as false here and in the other
                                    // position queries.
                                    var pluPositions = registrationReceiptWithPositions.Positions.GetPositionsByType(typeof(PluPosition), false);
                                    if(pluPositions != null)
                                    {
                                        foreach (var position in pluPositions)
                                        {
                                            // The cast is repeated per item, and null items or
                                            // items of another type are skipped.
                                            var pluPosition = position as PluPosition;
                                            if (pluPosition != null)
                                            {
                                                // The position text is the grouping key, so
                                                // different articles with the same text are counted
                                                // together.
                                                var valueID = pluPosition.PositionText;
                                                var val = 1;

                                                result.AddOrAggregateByValueID(valueID, dateByInterval, val);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sums PLU turnover per position text and interval, using multiplier times unit price for
        /// each position.
        /// </summary>
        protected override DataPointList<string, string> GetAmountPlu(AnalysisParameter.AnalyzeParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            var result = new DataPointList<string, string>();

            var model = GetModel();
            if (model != null && model.Receipts != null)
            {
                var dateFilter = pPara.InterpretationParameter.DateFilter;

                foreach (var receipt in model.Receipts)
                {
                    if (receipt is RegistrationReceiptWithPositions)
                    {
                        var receiptHeader = receipt.Header;
                        if (receiptHeader != null)
                        {
                            if (dateFilter == null || dateFilter.Contains(receiptHeader.DateTime))
                            {
                                var registrationReceiptWithPositions = receipt as RegistrationReceiptWithPositions;
                                if (registrationReceiptWithPositions.Positions != null)
                                {
                                    var dateByInterval = CreateDateByInterval(receiptHeader.DateTime, pPara.AnalysisInterval);

                                    var pluPositions = registrationReceiptWithPositions.Positions.GetPositionsByType(typeof (PluPosition), false);
                                    if(pluPositions != null)
                                    {
                                        foreach (var position in pluPositions)
                                        {
                                            var pluPosition = position as PluPosition;
                                            if (pluPosition != null)
                                            {
                                                var valueID = pluPosition.PositionText;
                                                // For example, a multiplier of 3 and a unit price of
                                                // 2.50 add 7.50 under that position's text; a
                                                // negative multiplier lowers the sum.
                                                var val = pluPosition.Multiplier * pluPosition.UnitPrice;

                                                result.AddOrAggregateByValueID(valueID, dateByInterval, val);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sums department position turnover per position text and interval, the department
        /// counterpart of GetAmountPlu.
        /// </summary>
        protected override DataPointList<string, string> GetAmountDirectDepartment(AnalysisParameter.AnalyzeParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            var result = new DataPointList<string, string>();

            var model = GetModel();
            if (model != null && model.Receipts != null)
            {
                var dateFilter = pPara.InterpretationParameter.DateFilter;

                foreach (var receipt in model.Receipts)
                {
                    if (receipt is RegistrationReceiptWithPositions)
                    {
                        var receiptHeader = receipt.Header;
                        if (receiptHeader != null)
                        {
                            if (dateFilter == null || dateFilter.Contains(receiptHeader.DateTime))
                            {
                                var registrationReceiptWithPositions = receipt as RegistrationReceiptWithPositions;
                                if (registrationReceiptWithPositions.Positions != null)
                                {
                                    var dateByInterval = CreateDateByInterval(receiptHeader.DateTime, pPara.AnalysisInterval);

                                    var departmentPositions = registrationReceiptWithPositions.Positions.GetPositionsByType(typeof(DepartmentPosition), false);
                                    if (departmentPositions != null)
                                    {
                                        foreach (var position in departmentPositions)
                                        {
                                            var departmentPosition = position as DepartmentPosition;
                                            if (departmentPosition != null)
                                            {
                                                var valueID = departmentPosition.PositionText;
                                                // The value is built the same way as for PLU
                                                // positions: multiplier times unit price, aggregated
                                                // per text and interval.
                                                var val = departmentPosition.Multiplier * departmentPosition.UnitPrice;

                                                result.AddOrAggregateByValueID(valueID, dateByInterval, val);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Counts department positions per position text and interval, one per position, the
        /// department counterpart of GetCountPlu.
        /// </summary>
        protected override DataPointList<string, string> GetCountDirectDepartment(AnalysisParameter.AnalyzeParameter pPara) 
        {
            if (pPara == null) throw new ArgumentNullException();

            var result = new DataPointList<string, string>();

            var model = GetModel();
            if (model != null && model.Receipts != null)
            {
                var dateFilter = pPara.InterpretationParameter.DateFilter;

                foreach (var receipt in model.Receipts)
                {
                    if (receipt is RegistrationReceiptWithPositions)
                    {
                        var receiptHeader = receipt.Header;
                        if (receiptHeader != null)
                        {
                            if (dateFilter == null || dateFilter.Contains(receiptHeader.DateTime))
                            {
                                var registrationReceiptWithPositions = receipt as RegistrationReceiptWithPositions;
                                if (registrationReceiptWithPositions.Positions != null)
                                {
                                    var dateByInterval = CreateDateByInterval(receiptHeader.DateTime, pPara.AnalysisInterval);

                                    var departmentPositions = registrationReceiptWithPositions.Positions.GetPositionsByType(typeof(DepartmentPosition), false);
                                    if (departmentPositions != null)
                                    {
                                        foreach (var position in departmentPositions)
                                        {
                                            var departmentPosition = position as DepartmentPosition;
                                            if (departmentPosition != null)
                                            {
                                                var valueID = departmentPosition.PositionText;
                                                // Each position counts once whatever its multiplier,
                                                // so a line with multiplier 5 still adds one.
                                                var val = 1;

                                                result.AddOrAggregateByValueID(valueID, dateByInterval, val);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Runs the receipt-number and report-number progression tests over the journal and returns
        /// their result list.
        /// </summary>
        protected override DataPointList<string, string> CompletenessCheck(AnalysisParameter.AnalyzeParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            var result = new DataPointList<string, string>();

            var model = GetModel();
            // Without a validator no test runs and an empty list is returned.
            if (model == null || model.Validator == null)
            {
                return result;
            }
            // The validator is given the same model this analyzer reads before the listed test
            // types are run.
            model.Validator.InitTests(model);

            // The test types are passed as Type objects; RunValidationTestList uses them together
            // with pPara to produce the result.
            var testIDs = new List<Type>
            {
                typeof (ReceiptNumberProgressionTest),
                typeof (ReportNumberProgressionTest)
            };
            return RunValidationTestList(testIDs, pPara);
        }

        /// <summary>
        /// Counts the logins of each clerk per interval, keyed "ID: Name" (the ID alone when the
        /// name is empty), as the cash-register journal analyzer does.
        /// </summary>
        protected override DataPointList<string, string> GetLoginInfo(AnalysisParameter.AnalyzeParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            var result = new DataPointList<string, string>();
            var model = GetModel();
            // A missing model or receipt list gives an empty result instead of an exception.
            if (model == null || model.Receipts == null)
            {
                return result;
            }
            var dateFilter = pPara.InterpretationParameter.DateFilter;
            foreach (var receipt in model.Receipts)
            {
                // Only clerk-change receipts count; every other receipt, and a null one, gives
                // null here and is skipped.
                var clerkChange = receipt as Receipt.Registration.ClerkChange.ClerkChangeReceipt;
                if (clerkChange == null || clerkChange.Header == null || clerkChange.LoggedInClerks == null) continue;
                // A receipt outside the filter is skipped; a null filter keeps all receipts.
                if (dateFilter != null && !dateFilter.Contains(clerkChange.Header.DateTime)) continue;
                foreach (var clerk in clerkChange.LoggedInClerks)
                {
                    if (clerk == null) continue;
                    // For example, ID 7 with an empty name gives the key "7", and ID 7 with name
                    // "Counter" gives "7: Counter", so the same ID with different names forms
                    // separate buckets.
                    string name = string.IsNullOrEmpty(clerk.ClerkName) ? clerk.ClerkID.ToString() : clerk.ClerkID + ": " + clerk.ClerkName;
                    result.AddOrAggregateByValueID(name, CreateDateByInterval(clerkChange.Header.DateTime, pPara.AnalysisInterval), Decimal.One);
                }
            }
            return result;
        }

        /// <summary>
        /// Runs the tests on the content of the receipts: positions, payments and taxes.
        /// </summary>
        protected override DataPointList<string, string> DataQualityCheck(AnalysisParameter.AnalyzeParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            var model = GetModel();
            if (model == null || model.Validator == null)
            {
                return new DataPointList<string, string>();
            }
            // The validator is given this model first, as in CompletenessCheck, so the content
            // tests work on the same journal.
            model.Validator.InitTests(model);
            // The three types cover positions, payments and taxes.
            var testIDs = new List<Type>
            {
                typeof (PositionValidationTest),
                typeof (ReceiptPaymentValidationTest),
                typeof (ReceiptTaxesValidationTest)
            };
            return RunValidationTestList(testIDs, pPara);
        }

        /// <summary>
        /// Returns an empty list for any non-null parameter; the model is not read.
        /// </summary>
        protected override DataPointList<string, string> SecureState(AnalysisParameter.AnalyzeParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            var result = new DataPointList<string, string>();

            return result;
        }

        /// <summary>
        /// Records the software version and the fiscal recording mode per interval from
        /// cash-register info receipts.
        /// </summary>
        protected override DataPointList<string, string> GetCashregisterInfo(AnalysisParameter.AnalyzeParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException("pPara");

            var result = new DataPointList<string, string>();

            var model = GetModel();
            if (model != null && model.Receipts != null)
            {
                var dateFilter = pPara.InterpretationParameter.DateFilter;

                foreach (var receipt in model.Receipts)
                {
                    if (receipt != null && receipt is CashregisterInfoReceipt && receipt.Header != null)
                    {
                        // A null filter keeps all info receipts; the other receipt kinds were
                        // already rejected by the type test.
                        if (dateFilter == null || dateFilter.Contains(receipt.Header.DateTime))
                        {
                            var dateByInterval = CreateDateByInterval(receipt.Header.DateTime, pPara.AnalysisInterval);
                            var cashregReceipt = receipt as CashregisterInfoReceipt;

                            // Software version
                            if (!string.IsNullOrEmpty(cashregReceipt.SoftwareVersion))
                            {
                                // The version is parsed with the invariant culture. Text that is
                                // not a single number is skipped for this receipt.
                                decimal numericValueOfVersion;
                                if (decimal.TryParse(cashregReceipt.SoftwareVersion, NumberStyles.Number, CultureInfo.InvariantCulture, out numericValueOfVersion))
                                {
                                    // The version is stored with AddOrUpdateValue rather than the
                                    // aggregating call used for counts, so versions of several
                                    // receipts in one interval are not added together.
                                    result.AddOrUpdateValue("firmware", dateByInterval, numericValueOfVersion);
                                }
                            }

                            // recording mode
                            var activeRecordingMode = cashregReceipt.ActiveFiscalRecordingMode;
                            // An empty or null mode writes no point for this receipt.
                            if (!string.IsNullOrEmpty(activeRecordingMode))
                            {
                                // "TSEMode" maps to 2. "SDMode", and any other non-empty text,
                                // maps to 0.
                                decimal numericValueOfMode = 0;
                                if (activeRecordingMode == "TSEMode")
                                {
                                    numericValueOfMode = 2;
                                }
                                else if (activeRecordingMode == "SDMode")
                                {
                                    numericValueOfMode = 0;
                                }

                                // The mode value goes under the "recordingMode" key with
                                // AddOrUpdateValue, like the version.
                                result.AddOrUpdateValue("recordingMode", dateByInterval, numericValueOfMode);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Records TSE capacity figures per interval from TSE info receipts, one value series per
        /// capacity kind.
        /// </summary>
        protected override DataPointList<string, string> GetTSEInfo(AnalysisParameter.AnalyzeParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException("pPara");

            var result = new DataPointList<string, string>();

            var model = GetModel();
            if (model != null && model.Receipts != null)
            {
                var dateFilter = pPara.InterpretationParameter.DateFilter;

                foreach (var receipt in model.Receipts)
                {
                    if (receipt != null && receipt.Header != null && receipt is TSEInfoReceipt)
                    {
                        // The receipt time drives both the filter and, below, the remaining
                        // certificate lifetime.
                        if (dateFilter == null || dateFilter.Contains(receipt.Header.DateTime))
                        {
                            var dt = receipt.Header.DateTime;

                            var dateByInterval = CreateDateByInterval(dt, pPara.AnalysisInterval);
                            var tseReceipt = receipt as TSEInfoReceipt;
                            
                            // free space filesystem %
                            if (tseReceipt.FreeSpaceFileSystem != null)
                            {
                                // Each available-capacity value is computed by Ratio from the
                                // current and maximum counters; a missing counter object writes no
                                // point for that series.
                                result.AddOrUpdateValue("DiscSpace avail. %", dateByInterval, new Ratio(tseReceipt.FreeSpaceFileSystem.Current, tseReceipt.FreeSpaceFileSystem.Max).GetPercentualDifference());
                            }

                            // Signature-creations %
                            if (tseReceipt.Signatures != null)
                            {
                                result.AddOrUpdateValue("Signature creations avail. %", dateByInterval, new Ratio(tseReceipt.Signatures.Current, tseReceipt.Signatures.Max).GetPercentualDifference());
                            }

                            // certificate usage %
                            var duration = tseReceipt.CertificateExpirationDate - dt;
                            var certRatio = new Ratio(duration.Days, 2007); // Absolute maximum lifetime in days; it is wrong to assume, that each TSE has 'used up' its lifetime to 100%!
                            // This series uses GetPercentualValue of remaining days over the fixed
                            // divisor, not GetPercentualDifference as the other series do. It is
                            // written for every TSE info receipt, with no null check.
                            result.AddOrUpdateValue("Certificate usage avail. %", dateByInterval, certRatio.GetPercentualValue());

                            // registered client %
                            if (tseReceipt.Clients != null)
                            {
                                // The registered-clients figure uses the same current/max Ratio as
                                // the disc space and signature figures.
                                result.AddOrUpdateValue("Registered clients avail. %", dateByInterval, new Ratio(tseReceipt.Clients.Current, tseReceipt.Clients.Max).GetPercentualDifference());
                            }

                            // open transactions
                            if (tseReceipt.OpenTransactions != null)
                            {
                                // Open transactions follow the same pattern and are skipped when
                                // the receipt has no counter.
                                result.AddOrUpdateValue("Open transactions avail. %", dateByInterval, new Ratio(tseReceipt.OpenTransactions.Current, tseReceipt.OpenTransactions.Max).GetPercentualDifference());
                            }
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Maps a receipt class to a process data type. Direct registrations and table invoices are
        /// Kassenbeleg, the two table balance receipts are Bestellung, and anything else, including
        /// null, is Unknown.
        /// </summary>
        private static AoProcessDataType ReceiptTypeToProcessDataType(AReceipt pReceipt)
        {
            if (pReceipt is DirectRegistrationReceipt || pReceipt is TableInvoice)
            {
                return AoProcessDataType.Kassenbeleg;
            }

            if (pReceipt is TableBalanceChangedReceipt || pReceipt is TableBalanceReceipt)
            {
                return AoProcessDataType.Bestellung;
            }

            return AoProcessDataType.Unknown;
        }


        /// <summary>
        /// Resolves the journal to analyze: a security wrapper yields its inner journal, which may
        /// be null. A plain standard journal is returned as is, and any other model, or a null
        /// Model, throws NotSupportedException.
        /// </summary>
        private StandardJournal GetModel()
        {
            if (Model is SecurityStandardJournal)
            {
                var sec = Model as SecurityStandardJournal;
                if (sec != null)
                {
                    return sec.StandardJournal;
                }
            }
            // Reached when Model is not a security wrapper; the order of the two checks decides
            // which branch handles each model.
            if (Model is StandardJournal) return Model as StandardJournal;

            throw new NotSupportedException();
        }

        /// <summary>
        /// Maps a receipt to a process type for GetByProcessType. The cancellation test comes
        /// first, so a canceled receipt of any cancelable class is AVBelegabbruch even if it is a
        /// direct registration or table invoice.
        /// </summary>
        private static DSFinVKProcessType ReceiptTypeToDSFinVKProcessType(AReceipt pReceipt) 
        {
            if (pReceipt is CancelableReceipt)
            {
                if ((pReceipt as CancelableReceipt).Canceled)
                {
                    return DSFinVKProcessType.AVBelegabbruch;
                }
            }
            // Non-canceled direct registrations and table invoices are Beleg. The table balance
            // receipts below are AVBestellung, and every other class, including null, is Unknown.
            if (pReceipt is DirectRegistrationReceipt || pReceipt is TableInvoice)
            {
                return DSFinVKProcessType.Beleg;
            }

            if (pReceipt is TableBalanceChangedReceipt || pReceipt is TableBalanceReceipt)
            {
                return DSFinVKProcessType.AVBestellung;
            }

            return DSFinVKProcessType.Unknown;
        }

    }
}
