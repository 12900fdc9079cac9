/*
 * Turns a parsed IXNOVIK cash-register model into a StandardJournal by converting each header-led
 * group of records into one receipt. The public Convert checks its parameter and hands the source
 * model to the instance Convert, which sets up the main progress report and calls the static
 * Convert; the finished journal is then post-processed and wrapped in a ConversionResult. The
 * static Convert groups the record list by header, skips null and checksum headers, builds a
 * receipt header, and lets Convert2ConcreteReceipt pick a converter by record type. Each receipt
 * then has its position tax rates aligned by SetPositionTaxes, gets the header, and is added to
 * the journal in group order.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General.Attributes;
using Common_Journal.General.Enumerals;
using Common_Journal.General.Extensions.DateTimeExtensions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Programming;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Report;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.ServiceReceipt;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Registration;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Registration.Table;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Unknown;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Classification;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.MetaInfo;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Position.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Position.Items;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Tax.Taxes;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.ServiceReceipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.ServiceReceipt.ApplicationMemory;
using Common_Journal.JournalModels.DataModel;
using Common_Journal.JournalModels.DataModel.General;
using Common_Journal.General.Versioning;

#endregion

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal
{
    using StandardJournal = global::Common_Journal.JournalModels.Combined.StandardJournal.Current.StandardJournal;

    /// <summary>
    /// class to converting a <see cref="IXNOVIK"/> model to  <see cref="StandardJournal"/>
    /// </summary>
    public class IXNOVIKToStandardJournalConverter : AJournalConverter
    {
        #region constructor
        /// <summary>
        /// The base converter receives two metadata lookups from DatamodelFactory: first the
        /// StandardJournal model pinned at version 0.9.0, then the IXNOVIK model. Changing the
        /// target version string changes which StandardJournal metadata the base class is given.
        /// </summary>
        public IXNOVIKToStandardJournalConverter() : base(DatamodelFactory.GetMetadataByType(FiscalDataModel.StandardJournal, "0.9.0"),
                                                       DatamodelFactory.GetMetadataByType(FiscalDataModel.IXNOVIK, ""))
        {
        }
        #endregion
        #region override methods
        /// <summary>
        /// converting a <see cref="IXNOVIK"/> model to  <see cref="StandardJournal"/>
        /// </summary>
        /// <param name="pPara">Conversion parameter</param>
        /// <returns>Conversion result</returns>
        public override ConversionResult Convert(ConversionParameter pPara)
        {
            // A null parameter is rejected before anything else, because every later step reads
            // the source model from it.
            if (pPara == null)
                throw new ArgumentNullException("pPara");
            // The as cast yields null when SourceModel is missing or is not an IXNOVIK. The
            // instance Convert then returns an empty StandardJournal instead of throwing, so a
            // wrong source type shows up as a journal with no receipts.
            var ixnovik = pPara.SourceModel as IXNOVIK;
            var standardjournal = Convert(ixnovik, pPara);
            // Post-processing runs once on the complete journal, after every receipt has been
            // added. The null-conditional call skips it if no journal came back.
            standardjournal?.DoPostProcessing();
            // The result carries the original parameter along with the converted journal, which is
            // the same object that was just post-processed.
            return new ConversionResult(pPara) { ConvertedData = standardjournal };
        }

        /// <summary>
        /// Does the actual conversion without the main progress channel, producing one receipt per
        /// header group and reporting through the model's ConvertWorker. Only exceptions raised
        /// inside Convert2ConcreteReceipt are caught. Failures in grouping, header conversion,
        /// SetPositionTaxes or progress reporting propagate to the caller.
        /// </summary>
        private static StandardJournal Convert(P1P2BasedModel pIxnovik)
        {
            // The instance Convert has already filtered out a null model, so this throw is not
            // reached through that path.
            if (pIxnovik == null)
                throw new ArgumentNullException("pIxnovik");

            var standardjournal = new StandardJournal();
            // With no record list the empty journal returns early, before AvailableSecurity is
            // assigned at the end, so that property is not taken from the model on this path.
            if (pIxnovik.RecordList == null)
                return standardjournal;
            // Each dictionary entry pairs a header record with the records that belong to it, and
            // receipts are added to the journal in the order this grouping enumerates them. A null
            // result leaves the journal empty but still assigns AvailableSecurity.
            var headerContentDictionary = pIxnovik.RecordList.GroupByHeaderOrCheckSum();
            if (headerContentDictionary != null)
            {
                // The total counts every group, including those later skipped as null or checksum
                // headers. Progress therefore reflects groups visited, not receipts produced.
                var iTotalReceipts = headerContentDictionary.Count;
                var iReceiptCnt = 0;
                // Each entry is one header plus its records, and the loop turns it into at most
                // one receipt.
                foreach (var headerContentPair in headerContentDictionary)
                {
                    // The post-increment uses the count before this group for the percentage and
                    // the count after it for the text. With 4 groups the reports are 0%, 25%, 50%
                    // and 75%, labelled receipt 1 / 4 to receipt 4 / 4, so this loop never reports
                    // 100%. The body only runs when the total is above zero, so the division is
                    // never by zero.
                    var progress = (decimal)iReceiptCnt++ / (decimal)iTotalReceipts * 100M;
                    var progressText = @"receipt " + iReceiptCnt + @" / " + iTotalReceipts;
                    // Progress is reported before the skip checks, so skipped groups still advance
                    // the counter. The int cast truncates the decimal percentage: group 2 of 3
                    // gives 66.66… and reports 66.
                    pIxnovik.ConvertWorker.ReportProgress((int)progress, progressText);
                    var headerRecord = headerContentPair.Key;
                    // A group without a header record cannot be classified and produces no
                    // receipt.
                    if (headerRecord == null)
                        continue;
                    var classification = headerRecord.Classification;
                    // Checksum groups and unclassified headers are dropped here, so the CheckSum
                    // case in Convert2ConcreteReceipt is not reached from this loop.
                    if (classification == null || classification.RecordType == P1ContentType.CheckSum)
                        continue;
                    // The header is built from the group's key before the concrete converter runs.
                    // Several converters take it as an argument, and several cases set
                    // IsTrainingReceipt or IsCopy on it.
                    var receiptHeader = HeaderConverter.Convert(headerContentPair.Key, false, false);
                    AReceipt receipt;
                    // Any exception from a single receipt converter, including the
                    // ArgumentOutOfRangeException for an unmapped record type, is logged and skips
                    // only that receipt. The rest of the journal is still converted.
                    try
                    {
                        // The header is passed in so that the per-type flags set inside the switch
                        // land on the same object that is attached to the receipt below.
                        receipt = Convert2ConcreteReceipt(classification, headerContentPair, receiptHeader);
                    }
                    catch (Exception e)
                    {
                        // Logging and continuing means the failed group leaves no receipt in the
                        // journal. The progress report for that group has already been sent.
                        Log.Error(e);
                        continue;
                    }
                    // A null receipt comes from the CheckSum case or from a converter that returns
                    // nothing, and it is skipped without logging.
                    if (receipt == null)
                        continue;
                    //bad workaround
                    SetPositionTaxes(receipt);
                    // The header is attached after the switch and after SetPositionTaxes, so the
                    // flags set in the switch are carried into the journal. Any Header a converter
                    // may have set on the receipt is replaced by this one.
                    receipt.Header = receiptHeader;
                    // Receipts are appended in loop order. Post-processing of the whole journal
                    // happens later, in the public Convert.
                    standardjournal.Add(receipt);
                }
            }
            // The security information is assigned from the model once, after the loop, however
            // many receipts were converted.
            standardjournal.AvailableSecurity = pIxnovik.AvailableSecurity;
            return standardjournal;
        }

        /// <summary>
        /// Maps one header group to a concrete receipt by its record type. Report types pass a
        /// ReportMode and a number to a report converter, and programming settings go to
        /// ProgrammingReceiptConverter. Most service types go to ServiceReceiptConverter, while
        /// sales, table and training types use their own converters, and training types also mark
        /// the shared header. CheckSum yields null, and any type without a case throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static AReceipt Convert2ConcreteReceipt(RecordClassification pClassification,
                                                        KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> headerContentPair,
                                                        ReceiptHeader receiptHeader)
        {
            // Stays null for the CheckSum case. Every other case assigns whatever its converter
            // returns, which may also be null.
            AReceipt receipt = null;
            // A null classification gives no receipt rather than an exception. The loop in Convert
            // has already filtered this case.
            if (pClassification == null)
                return null;
            switch (pClassification.RecordType)
            {

                //Registration
                case P1ContentType.PayinPayoutReceipt:
                    // The TrainingPayin case uses the same converter with the same header; only
                    // the training case marks it as training.
                    receipt = PayinPayoutConverter.ToPayinReceipt(headerContentPair, receiptHeader);
                    break;
                case P1ContentType.PayoutReceipt:
                    receipt = PayinPayoutConverter.ToPayoutReceipt(headerContentPair, receiptHeader);
                    break;
                case P1ContentType.LoanReceipt:
                    receipt = PayinPayoutConverter.ToLoanReceipt(headerContentPair, receiptHeader);
                    break;
                case P1ContentType.PickupReceipt:
                    receipt = PayinPayoutConverter.ToPickupReceipt(headerContentPair, receiptHeader);
                    break;
                case P1ContentType.FinancialX1Report:
                    // Report converters receive the group plus a ReportMode and a number. The same
                    // converter serves several record types, so the mode and number are what set
                    // them apart: FinancialX1Report passes X and 1, while FinancialZ2Report passes
                    // Z and 2.
                    receipt = FinancialReportConverter.Convert(headerContentPair, ReportMode.X, 1);
                    break;
                case P1ContentType.AllClerkX1Report:
                    receipt = AllClerkReportConverter.Convert(headerContentPair, ReportMode.X, 1);
                    break;
                case P1ContentType.PluMaintenance:
                    receipt = PluMaintananceReportConverter.Convert(headerContentPair, ReportMode.X, 1);
                    break;
                case P1ContentType.AllPluReportX1:
                    receipt = AllPluReportConverter.Convert(headerContentPair, ReportMode.X, 1);
                    break;
                case P1ContentType.HourlyReportX1:
                    receipt = HourlyReportConverter.Convert(headerContentPair,ReportMode.X, 1);
                    break;
                // The one-clerk open-table report below is converted exactly like
                // OpenTableReportX1, with X and 1. Only OpenTableReportAllClerksZ1 passes Z to
                // this converter.
                case P1ContentType.OpenTableReportX1:
                    receipt = OpenTableReportConverter.Convert(headerContentPair, ReportMode.X, 1);
                    break;
                case P1ContentType.OpenTableOneClerkReport:
                    receipt = OpenTableReportConverter.Convert(headerContentPair, ReportMode.X, 1);
                    break;
                case P1ContentType.FullEJReportX1:
                    // EjReportConverter is the only report converter that is also given the record
                    // type. All seven EJ cases pass X and 1, so the forwarded record type is the
                    // only thing that tells them apart inside the converter.
                    receipt = EjReportConverter.Convert(headerContentPair, ReportMode.X, 1, pClassification.RecordType);
                    break;
                case P1ContentType.LatestEJREport:
                    receipt = EjReportConverter.Convert(headerContentPair, ReportMode.X, 1, pClassification.RecordType);
                    break;
                case P1ContentType.OldestEJReport:
                    receipt = EjReportConverter.Convert(headerContentPair, ReportMode.X, 1, pClassification.RecordType);
                    break;
                case P1ContentType.DailyEJReport:
                    receipt = EjReportConverter.Convert(headerContentPair, ReportMode.X, 1, pClassification.RecordType);
                    break;


                // The grand-total department report and AllDepartmentReportZ2 call the department
                // converter with identical arguments, Z and 2.
                case P1ContentType.AllDepartmentGTReport:
                    receipt = DepartmentReportConverter.Convert(headerContentPair, ReportMode.Z, 2);
                    break;
                case P1ContentType.AllDepartmentReportZ2:
                    receipt = DepartmentReportConverter.Convert(headerContentPair, ReportMode.Z, 2);
                    break;
                case P1ContentType.Z1AllPluReport:
                    receipt = AllPluReportConverter.Convert(headerContentPair, ReportMode.Z, 2);
                    break;
                // The zone reports reuse the clerk, department and PLU converters with Z and 1.
                // These are the same arguments as their AllClerkZ1Report, AllDepartmentReportZ1
                // and AllPluReportZ1 counterparts.
                case P1ContentType.ZoneClerkReport:
                    receipt = AllClerkReportConverter.Convert(headerContentPair, ReportMode.Z, 1);
                    break;
                case P1ContentType.ZoneDepartmentReport:
                    receipt = DepartmentReportConverter.Convert(headerContentPair, ReportMode.Z, 1);
                    break;
                case P1ContentType.ZonePluReport:
                    receipt = AllPluReportConverter.Convert(headerContentPair, ReportMode.Z, 1);
                    break;
                case P1ContentType.MoneyDeclarationReport:
                    receipt = MoneyDeclarationReportConveter.Convert(headerContentPair, ReportMode.Z, 1);
                    break;
                case P1ContentType.FinancialZ1Report:
                    receipt = FinancialReportConverter.Convert(headerContentPair, ReportMode.Z, 1);
                    break;
                case P1ContentType.FinancialX2Report:
                    receipt = FinancialReportConverter.Convert(headerContentPair, ReportMode.X, 2);
                    break;
                case P1ContentType.CombinationReport:
                    receipt = CombinationReportConverter.Convert(headerContentPair, ReportMode.Z, 1);
                    break;
                case P1ContentType.AllClerkZ1Report:
                    receipt = AllClerkReportConverter.Convert(headerContentPair, ReportMode.Z, 1);
                    break;
                case P1ContentType.AllDepartmentReportZ1:
                    receipt = DepartmentReportConverter.Convert(headerContentPair, ReportMode.Z, 1);
                    break;
                case P1ContentType.AllPluReportZ1:
                    receipt = AllPluReportConverter.Convert(headerContentPair, ReportMode.Z, 1);
                    break;
                case P1ContentType.UrgentPluZ1Report: //Urgent PLU Report
                    receipt = UrgentPluReportConverter.Convert(headerContentPair, ReportMode.Z, 1);
                    break;
                case P1ContentType.HourlyReportZ1:
                    receipt = HourlyReportConverter.Convert(headerContentPair, ReportMode.Z, 1);
                    break;
                case P1ContentType.AllTrainingClerkReportZ2:
                    receipt = AllClerkReportConverter.Convert(headerContentPair, ReportMode.Z, 2);
                    // The training flag is set on the header after the converter has run. It
                    // reaches the receipt only because Convert attaches this same header object
                    // afterwards.
                    receiptHeader.IsTrainingReceipt = true;
                    break;
                case P1ContentType.AllTrainingClerkReportZ1:
                    // The Z1 training clerk report is converted with level 1, the same as the
                    // other Z1 reports.
                    receipt = AllClerkReportConverter.Convert(headerContentPair, ReportMode.Z, 1);
                    receiptHeader.IsTrainingReceipt = true;
                    break;
                case P1ContentType.AllPluReportZ2:
                    receipt = AllPluReportConverter.Convert(headerContentPair, ReportMode.Z, 2);
                    break;
                case P1ContentType.AllClerkZ2Report:
                    receipt = AllClerkReportConverter.Convert(headerContentPair, ReportMode.Z, 2);
                    break;
                case P1ContentType.DailyEJReportZ1:
                    receipt = EjReportConverter.Convert(headerContentPair, ReportMode.X, 1, pClassification.RecordType);
                    break;
                case P1ContentType.LatestEJReportZ1:
                    receipt = EjReportConverter.Convert(headerContentPair, ReportMode.X, 1, pClassification.RecordType);
                    break;
                case P1ContentType.FullEJReportZ1:
                    receipt = EjReportConverter.Convert(headerContentPair, ReportMode.X, 1, pClassification.RecordType);
                    break;
                case P1ContentType.OpenTableReportAllClerksZ1:
                    receipt = OpenTableReportConverter.Convert(headerContentPair, ReportMode.Z, 1);
                    break;
                case P1ContentType.AllDepartmentZ1:
                    receipt = DepartmentReportConverter.Convert(headerContentPair, ReportMode.Z, 1);
                    break;
                    
                //Progamming
                case P1ContentType.ClerkSystemSetting:
                    // Every programming-setting type from here to SystemSetting calls the same
                    // converter with the group alone. No record type is passed, so any difference
                    // between setting kinds has to come from the records themselves.
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.ClerkSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.DepartmentGroupSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.DepartmentSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.PluGroupSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.PluSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.HalfPintSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.LinkPluSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.PluClerkReportSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.InStoreMarketingSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.GeneralUnitWeightSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.TaxrateSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.TaxSystemSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.PaymentFunctionSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.ForeignCurrencySetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.ChargeDiscountSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.NoSaleKeySetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.StoreMessageSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.TareKeySetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.AdvertisingMessageSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.EqualPaymentMessageSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.CookingMessageSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.RegisterNumberSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.DateTimeFormatSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.DateSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.TimeSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.BottleReturnSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.CombinationReportSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.DrawerSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.KitchenPrinterSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.InvoiceNumberSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.Programm2IXNOVIK:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.ProgrammingDump:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.ReceiptPrintSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.InvoicePrintSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.OrderReceiptPrintSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.FinancialReportPrintSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.ReceiptStyleSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.GeneralSystemSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.TrackingSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.ReportSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.SystemSetting:
                    receipt = ProgrammingReceiptConverter.Convert(headerContentPair);
                    break;

                case P1ContentType.RAMAllocation:
                    // Service and key-mapping types go to ServiceReceiptConverter with only the
                    // group. In this block, SalesClear has its own converter, and
                    // ComportCommunication further down also uses ServiceReceiptConverter.
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.SDMaintenance:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.SecurityPasscodeZModeSetting:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.SecurityPasscodePRGModeSetting:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.NumberhandlingSetting:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.ConditionClear:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.MemoryInitialize:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.SalesClear:
                    receipt = SalesClearReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.KeyboardMapping:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.DepartmentKeyMapping:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.PopUpPluKeyMapping:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.PluKeyMappingLevel2:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.PluKeyMappingLevel3:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.FunctionKeyMapping:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.PopUpMapping:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.ComportSetting:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.ShortCaptionSetting:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.LongCaptionSetting:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.CalculationModePassCodeSetting:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.TrainingModePassCodeSetting:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.LanguageSelection:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.MemoryInitializeWithoutLanguage:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;

                case P1ContentType.CancelReceipt:
                    // InvoiceConverter's boolean is true only for CancelReceipt and
                    // TrainingCancelReceipt, and false for registration, training and copy
                    // receipts. The header is passed for every type except ReceiptCopy.
                    receipt = InvoiceConverter.Convert(headerContentPair, true, receiptHeader);
                    break;
                case P1ContentType.TableBalanceChangedReceipt:
                    receipt = TableBalanceChangedConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.ProformaInvoice: 
                    // Proforma invoices and table invoices are converted identically, with the
                    // group and the shared header.
                    receipt = TableInvoiceConverter.Convert(headerContentPair, receiptHeader);
                    break;
                case P1ContentType.TableInvoice:
                    receipt = TableInvoiceConverter.Convert(headerContentPair, receiptHeader);
                    break;
                case P1ContentType.TableChangeReceipt:
                    receipt = TableChangeConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.TableMergeReceipt:
                    receipt = TableMergeConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.TableSplitReceipt:
                    receipt = TableSplitConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.NoSaleReceipt:
                    // NoSalesReceiptConverter takes no input, so the group's records are not read
                    // for these receipts. The only data taken from the group is the header built
                    // in Convert.
                    receipt = NoSalesReceiptConverter.Convert();
                    break;
                case P1ContentType.ReceiptCopy:
                    // The copy gets null instead of the header. IsCopy is still set on the header
                    // object that Convert attaches to the receipt afterwards.
                    receipt = InvoiceConverter.Convert(headerContentPair, false ,null);
                    receiptHeader.IsCopy = true;
                    break;
                case P1ContentType.ClerkReportX1:
                    receipt = AllClerkReportConverter.Convert(headerContentPair, ReportMode.X, 1);
                    break;
                case P1ContentType.ClerkSignInSignOut:
                    receipt = ClerkSignInSignOutConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.TrainingReceipt:
                    receipt = InvoiceConverter.Convert(headerContentPair, false, receiptHeader);
                    // Training receipts use the same InvoiceConverter call as RegistrationReceipt
                    // and differ only in the training flag set on the header afterwards.
                    receiptHeader.IsTrainingReceipt = true;
                    break;
                case P1ContentType.TrainingCancelReceipt:
                    receipt = InvoiceConverter.Convert(headerContentPair, true, receiptHeader);
                    receiptHeader.IsTrainingReceipt = true;
                    break;
                case P1ContentType.TrainingPayin:
                    // Training payins and payouts reuse the regular payin and payout converters
                    // with the same header; only the training flag differs.
                    receipt = PayinPayoutConverter.ToPayinReceipt(headerContentPair, receiptHeader);
                    receiptHeader.IsTrainingReceipt = true;
                    break;
                case P1ContentType.TrainingPayout:
                    receipt = PayinPayoutConverter.ToPayoutReceipt(headerContentPair, receiptHeader);
                    receiptHeader.IsTrainingReceipt = true;
                    break;
                case P1ContentType.TrainingNoSale:
                    receipt = NoSalesReceiptConverter.Convert();
                    receiptHeader.IsTrainingReceipt = true;
                    break;
                case P1ContentType.RegistrationReceipt:
                    receipt = InvoiceConverter.Convert(headerContentPair, false, receiptHeader);
                    break;
                case P1ContentType.AllDepartmentX1:
                    receipt = DepartmentReportConverter.Convert(headerContentPair, ReportMode.X, 1);
                    break;
                case P1ContentType.AllTrainingClerkReportX1:
                    receipt = AllClerkReportConverter.Convert(headerContentPair, ReportMode.X, 1);
                    break;
                case P1ContentType.ComportCommunication:
                    receipt = ServiceReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.FinancialZ2Report:
                    receipt = FinancialReportConverter.Convert(headerContentPair, ReportMode.Z, 2);
                    break;
                case P1ContentType.MoneyDeclarationReportX1:
                    receipt = MoneyDeclarationReportConveter.Convert(headerContentPair, ReportMode.X, 1);
                    break;
                case P1ContentType.TSEInfo:
                    // TSEInfo and CashregisterInfo each have a dedicated converter that takes only
                    // the group.
                    receipt = TSEInfoReceiptConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.CashregisterInfo:
                    receipt = CashregisterInfoConverter.Convert(headerContentPair);
                    break;
                case P1ContentType.Unknown:
                    // Unknown is an explicit type with its own converter and yields a receipt. A
                    // record type without a case is different: it falls to default and is dropped.
                    receipt = UnknownReceiptConverter.Convert(headerContentPair);
                    break;
                // CheckSum breaks with a null receipt, which Convert skips. The loop already
                // filters checksum headers before calling this method.
                case P1ContentType.CheckSum:
                    break;
                default:
                    // Record types without a case throw here. Convert catches this, logs it and
                    // skips the receipt, so an unmapped type is dropped instead of stopping the
                    // conversion.
                    throw new ArgumentOutOfRangeException();
            }
            // Returns the converter's result unchanged. Tax alignment and header assignment happen
            // in the caller.
            return receipt;
        }

        /// <summary>
        /// Wraps the static conversion in the base class's main progress reporting: it initialises
        /// the process, reports one step, converts, and then reports the end.
        /// </summary>
        private StandardJournal Convert(P1P2BasedModel pIXNOVIK, ConversionParameter pPara)
        {
            if (pPara == null)
                throw new ArgumentNullException();
            var standardjournal = new StandardJournal();
            // A missing model, or a model without FileInfo, returns the empty journal before any
            // progress is initialised. No main progress or end event is reported in that case.
            if (pIXNOVIK == null || pIXNOVIK.FileInfo == null)
                return standardjournal;
            var csvModel = pIXNOVIK.RecordList;
            // The main process is sized by the record count, while the static conversion reports
            // per header group through the model's worker. The two progress channels are
            // independent, and a null RecordList is sized as zero records.
            InitMainProcess(@"Converting IXNOVIK to Standard-journal", csvModel == null ? 0 : csvModel.Count);
            // A single step of 1 is reported before the work starts. The main channel gets no
            // further step reports during the conversion.
            ReportMainProgress(1);
            // Replaces the empty journal created above with the one built from the record groups.
            standardjournal = Convert(pIXNOVIK);
            // The end is reported only after a normal return. There is no try/finally, so an
            // exception escaping the static conversion skips this call.
            ReportProcessEnded();
            return standardjournal;
        }
        #endregion

        /// <summary>
        /// Aligns position-level tax rates with the receipt-level tax table. For each tax rate on a
        /// taxable position, the receipt's Taxes are looked up by the same TaxID, and a positive
        /// receipt rate overwrites the position's Rate. For example, a position rate with TaxID 2
        /// and Rate 0 becomes 19 when the receipt lists TaxID 2 at 19. If the receipt lists it at 0
        /// or not at all, the position keeps its own value. Convert calls this for each receipt
        /// before the header is attached.
        /// </summary>
        private static void SetPositionTaxes(AReceipt pReceipt)
        {
            // Receipts that are not TaxableReceipt are left unchanged.
            if (pReceipt is TaxableReceipt)
            {
                var taxableReceipt = pReceipt as TaxableReceipt;
                // Without positions or a tax table there is nothing to align, and the receipt
                // passes through untouched.
                if(taxableReceipt.Positions != null && taxableReceipt.Taxes != null)
                    foreach (var posi in taxableReceipt.Positions)
                    {
                        
                        // Only ATaxablePosition entries carry tax rates; other position types are
                        // skipped.
                        if (posi is ATaxablePosition)
                        {
                            var tpos = posi as ATaxablePosition;
                            if(tpos.Taxrates != null)
                                foreach (var taxrate in tpos.Taxrates)
                                {
                                    // Null entries in a position's rate list are skipped rather
                                    // than dereferenced.
                                    if (taxrate != null)
                                    {
                                        var numID = taxrate.TaxID;
                                        // The lookup by TaxID ties each position rate to the
                                        // receipt entry with the same ID. A null result means
                                        // there is no matching receipt tax, and the rate is left
                                        // alone.
                                        var realTax = taxableReceipt.Taxes.GetRateByID(numID);
                                        if (realTax != null)
                                        {
                                            // Only a positive receipt rate is applied, so a zero
                                            // or negative receipt entry never clears a rate
                                            // already on the position.
                                            if (realTax.Rate > 0)
                                                taxrate.Rate = realTax.Rate;
                                        }
                                            
                                    }
                                }
                        }
                    }
            }
        }

    }
}
