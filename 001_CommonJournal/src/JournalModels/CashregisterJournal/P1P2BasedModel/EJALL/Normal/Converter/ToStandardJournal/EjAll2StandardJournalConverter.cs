/*
 * Converts an EJAll record list into a StandardJournal of receipts. The public Convert checks its
 * parameter, passes the EJAll source to the private Convert, and then lets the base class record
 * after-conversion data. The private Convert groups records under their header records and builds
 * a ReceiptHeader for each group with EjAllHeaderToHeader. It then sends the group to
 * Parse2ConcreteReceipt, which picks one converter by the header's record type. Each resulting
 * receipt goes through partial-receipt and table-receipt handling, whose buffers persist across
 * groups in fields, so the results depend on the order in which the groups arrive.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Programming;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Table;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Report;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Service;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.TSE;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.UnknownReceipt;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PartialReceiptTotal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PartialReceipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.CashregisterInfo;
using Common_Journal.General.Enumerals;
using Common_Journal.General.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.Mapper;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal
{
    /// <summary>
    /// Conversion state lives in instance fields shared by every group of one run, so one instance
    /// should run one conversion at a time. The private Convert resets that state whenever it
    /// starts on a non-null grouped record list.
    /// </summary>
    public class EjAll2StandardJournalConverter : AJournalConverter
    {
        /// <summary>
        /// Partial receipts collected since the last closed sequence. DoPartialReceiptHandling
        /// numbers and clears them once a paid or canceled partial receipt arrives.
        /// Parse2ConcreteReceipt reads the count to decide how a CancelReceipt is converted.
        /// </summary>
        private List<PartialReceipt> partialReceiptBuffer;
        /// <summary>
        /// Table balance receipts and table invoices held until an invoice for the same table, or a
        /// financial report, settles which of them keep their taxes.
        /// </summary>
        private TableReceiptList tableReceiptBuffer;
        /// <summary>
        /// Table number of the most recent TableBalanceChangedReceipt converted in this run, or 0
        /// before any has been seen.
        /// </summary>
        private long lastTableNumberFromTbcChanged;
        /// <summary>
        /// Table number of the most recent TableBalanceReceipt converted in this run. A
        /// TableInvoice that comes out with table number 0 takes this value. For example, a balance
        /// for table 12 followed by an invoice whose number is 0 gives the invoice table 12.
        /// </summary>
        private long lastTableNumberFromTbQuery;

        /// <summary>
        /// Looks up metadata for the StandardJournal model at version 0.9.0 and for the EJALL
        /// model, and hands both to the base converter.
        /// </summary>
        public EjAll2StandardJournalConverter()
            : base(DatamodelFactory.GetMetadataByType(FiscalDataModel.StandardJournal, "0.9.0"), DatamodelFactory.GetMetadataByType(FiscalDataModel.EJALL, ""))
        {
        }

        /// <summary>
        /// Entry point for a conversion run. A null parameter throws ArgumentNullException.
        /// Otherwise the source model is converted and the resulting StandardJournal is wrapped in
        /// a ConversionResult built from the same parameter.
        /// </summary>
        public override ConversionResult Convert(ConversionParameter pPara)
        {
            if (pPara == null)
                throw new ArgumentNullException("pPara");

            // A source model that is not an EJAll becomes null through the as cast, so the private
            // Convert throws ArgumentNullException for pEjAll instead of converting anything.
            var convertedData = Convert(pPara.SourceModel as EJAll, pPara);

            // The base class receives both the converted journal and the original source model
            // after conversion.
            SetAfterConversionData(convertedData, pPara.SourceModel);

            return new ConversionResult(pPara) { ConvertedData = convertedData };
        }

        /// <summary>
        /// Builds the journal group by group. Any group whose header or content fails to convert is
        /// skipped, so one bad receipt does not stop the rest. Every kept receipt gets its header,
        /// then partial-receipt and table handling, before it is added.
        /// </summary>
        private StandardJournal Convert(EJAll pEjAll, ConversionParameter pPara)
        {
            if (pEjAll == null) throw new ArgumentNullException("pEjAll");
            if (pPara == null) throw new ArgumentNullException();

            // The journal starts with the source's taxpayer information. A CashregisterInfo
            // receipt further down can fill in or replace the taxpayer ID.
            var stdJournal = new StandardJournal()
            {
                TaxpayerInfo = pEjAll.TaxpayerInfo
            };

            // With no record list the loop is skipped, but post-processing still runs below, so
            // the caller gets an empty journal rather than null.
            if (pEjAll.RecordList != null)
            {
                // Each pair holds a header record as key and the content records that follow it as
                // value. The key decides the receipt type, and the value is what the single
                // converters read.
                var listWithHeaders = pEjAll.RecordList.GroupByHeader();

                if (listWithHeaders != null)
                {
                    // Buffers and remembered table numbers start fresh for each run, so nothing
                    // from an earlier conversion leaks into this one.
                    partialReceiptBuffer = new List<PartialReceipt>();

                    tableReceiptBuffer = new TableReceiptList();
                    lastTableNumberFromTbcChanged = 0;
                    lastTableNumberFromTbQuery = 0;

                    ReceiptHeader header;

                    // When there are no groups the loop body never runs, so the division below
                    // never sees a zero elementCount.
                    var elementCount = listWithHeaders.Count;
                    var current      = 0;
                    foreach (var recordPair in listWithHeaders)
                    {
                        // The post-increment divides the count taken before this group, while the
                        // text uses the count after it. With 4 groups, the first pass reports 0
                        // percent with "receipt 1 / 4" and the last reports 75 percent with
                        // "receipt 4 / 4".
                        var progressPercent = ((decimal)current++ / (decimal)elementCount) * 100;

                        var progressText = "receipt " + current + " / " + elementCount;

                        if (progressPercent < 0)
                            progressPercent = 1;

                        pEjAll.ConvertWorker.ReportProgress((int)progressPercent, progressText);

                        // The key is the header record whose classification carries the record
                        // type used for dispatch.
                        var headerRecord = recordPair.Key;

                        // Groups whose key is null, or that have no
                        // classification, cannot be dispatched and are skipped without a receipt.
                        if (headerRecord?.Classification == null)
                            continue;

                        // Exceptions from header building, such as a header with no content, are
                        // logged and the group is dropped.
                        try
                        {
                            header = EjAllHeaderToHeader(recordPair.Key, recordPair.Value);
                        }
                        catch (Exception e)
                        {
                            Log.Error(e);
                            continue;
                        }

                        // EjAllHeaderToHeader returns null when reading the date, receipt number,
                        // register or clerk fails, and such groups are dropped as well.
                        if (header == null)
                            continue;

                        AReceipt receipt = null;
                        // An exception that escapes ParseContent drops the group without producing
                        // a receipt. ParseContent itself has already logged the first failure.
                        try
                        {
                            receipt = ParseContent(recordPair, header);
                        }
                        catch(Exception)
                        {
                            continue;
                        }

                        // A null result comes from record types that have no converter, from
                        // proforma invoices, and from some types whose header receipt number is 0.
                        // None of them reach the journal.
                        if (receipt == null)
                            continue;

                        // The header is attached only after parsing, because Parse2ConcreteReceipt
                        // may set training or copy flags on this same header object. The training
                        // check below depends on those flags.
                        receipt.Header = header;

                        // Partial-receipt handling runs before table handling. Both can clear
                        // Taxes on earlier receipts that are already in the journal, because they
                        // change the receipt objects in place.
                        DoPartialReceiptHandling(receipt, partialReceiptBuffer);
                        DoTableReceiptHandling(receipt, tableReceiptBuffer);

                        // Taxes of a training receipt are removed so that tax totals of the
                        // journal count only real sales.
                        if (receipt.Header.IsTrainingReceipt && receipt is TaxableReceipt)
                            (receipt as TaxableReceipt).Taxes = null;

                        // A CashregisterInfo receipt supplies the taxpayer ID. The TaxpayerInfo
                        // object is created if the source had none.
                        if (receipt is CashregisterInfoReceipt)
                        {
                            var cashregisterInfoReceipt = receipt as CashregisterInfoReceipt;

                            if (stdJournal.TaxpayerInfo == null)
                                stdJournal.TaxpayerInfo = new Common_Journal.General.TaxpayerInfo.TaxpayerInfo();

                            // An empty TaxID leaves any existing ID alone. Otherwise the
                            // "USt-IdNr. " label is removed and the ID overwrites the previous
                            // one, so the last such receipt in the journal wins.
                            if(!string.IsNullOrEmpty(cashregisterInfoReceipt.TaxID))
                                stdJournal.TaxpayerInfo.TaxpayerID = cashregisterInfoReceipt.TaxID.Replace("USt-IdNr. ","");
                        }


                        // Receipts are added in group order, including ones whose taxes were
                        // cleared above or are cleared later by buffer handling.
                        stdJournal.Add(receipt);
                    }
                }
            }

            // Post-processing runs once after all groups, whether or not any receipt was added.
            stdJournal.DoPostProcessing();

            return stdJournal;
        }

        /// <summary>
        /// Runs Parse2ConcreteReceipt on the group. A first exception is logged and the same call
        /// is made again with the same inputs. An exception from the second call goes to the
        /// caller, which skips the group.
        /// </summary>
        private AReceipt ParseContent(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, ReceiptHeader pReceiptHeader)
        {
            AReceipt receipt = null;

            var p1 = pHeaderContent.Key;
            try
            {
                receipt = Parse2ConcreteReceipt(pHeaderContent, p1, pReceiptHeader);
            }
            catch (Exception e)
            {
                Log.Error(e);

                receipt = Parse2ConcreteReceipt(pHeaderContent, p1, pReceiptHeader);


            }

            return receipt;
        }

        /// <summary>
        /// Chooses a single converter by the header's record type, passing along the mode (X or Z)
        /// and the level (1 or 2) taken from the report type's name. Some branches also change
        /// state: they flag the header as training or copy, or remember table numbers for later
        /// invoices. It returns null for types that produce no receipt and throws for types not
        /// listed.
        /// </summary>
        private AReceipt Parse2ConcreteReceipt(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, P1P2BasedRecord pHeader, ReceiptHeader pReceiptHeader)
        {
            AReceipt receipt = null;

            // A null header or a header with no classification yields null. The caller already
            // filters these out, so this only guards direct use.
            if (pHeader != null && pHeader.Classification != null)
            {
                switch (pHeader.Classification.RecordType)
                {
                    // This run of types, up to ECRIdentifier, has no converter. Each one leaves
                    // receipt null, so the caller drops these groups.
                    case P1ContentType.AllClerkX1Report:
                        break;
                    case P1ContentType.SingleClerkReport:
                        break;
                    case P1ContentType.ClerkPluReport:
                        break;
                    case P1ContentType.PluMaintenance:
                        break;
                    case P1ContentType.UrgentPluReport:
                        break;
                    case P1ContentType.OpenTableOneClerkReport:
                        break;
                    case P1ContentType.AllDepartmentGTReport:
                        break;
                    case P1ContentType.Z1AllPluReport:
                        break;
                    case P1ContentType.AllTrainingClerkGTReport:
                        break;
                    case P1ContentType.ZoneClerkReport:
                        break;
                    case P1ContentType.ZoneDepartmentReport:
                        break;
                    case P1ContentType.ZonePluReport:
                        break;
                    case P1ContentType.PluGroupGTReport:
                        break;
                    case P1ContentType.CombinationReport:
                        break;
                    case P1ContentType.SingleClerkReportZ1:
                        break;
                    case P1ContentType.ClerkPluReportZ1:
                        break;
                    case P1ContentType.UrgentPluZ1Report:
                        break;
                    case P1ContentType.PluMaintenanceZ1:
                        break;
                    case P1ContentType.AllTrainingClerkReportZ2:
                        break;
                    case P1ContentType.AllTrainingClerkReportZ1:
                        break;
                    case P1ContentType.OpenTableReportAllClerksZ1:
                        break;
                    case P1ContentType.Programm2IXNOVIK:
                        break;
                    case P1ContentType.ProgrammingDump:
                        break;
                    case P1ContentType.PayinPayoutReceipt:
                        break;
                    case P1ContentType.PayoutReceipt:
                        break;
                    case P1ContentType.LoanReceipt:
                        break;
                    case P1ContentType.PickupReceipt:
                        break;
                    case P1ContentType.BottleReturnReceipt:
                        break;
                    case P1ContentType.ReceiptCopy:
                        break;
                    case P1ContentType.EqualPayment:
                        break;
                    case P1ContentType.CookingMessage:
                        break;
                    case P1ContentType.TrainingProforma:
                        break;
                    case P1ContentType.TrainingTableInvoice:
                        break;
                    case P1ContentType.TrainingTableChange:
                        break;
                    case P1ContentType.TrainingTableSplit:
                        break;
                    case P1ContentType.TrainingTableMerge:
                        break;
                    case P1ContentType.TrainingBottleReturn:
                        break;
                    case P1ContentType.TrainingEqualPayment:
                        break;
                    case P1ContentType.TrainingCookingMessage:
                        break;
                    case P1ContentType.AllTrainingClerkReportX1:
                        break;
                    case P1ContentType.CheckSum:
                        break;
                    case P1ContentType.TicketReceipt:
                        break;
                    case P1ContentType.OrderReceipt:
                        break;
                    case P1ContentType.CommandWithoutReceipt:
                        break;
                    case P1ContentType.Initialization:
                        break;
                    case P1ContentType.UnknownAdditionalInfo:
                        break;
                    case P1ContentType.HeaderLineSetting:
                        break;
                    case P1ContentType.DeletePlu:
                        break;
                    case P1ContentType.MemoryAllocationFailed:
                        break;
                    case P1ContentType.ElectronicJournalProgrammingOption:
                        break;
                    case P1ContentType.ECRIdentifier:
                        break;
                    // A cancel receipt is converted like a sale and then flagged canceled. Content
                    // with a pay-in or pay-out record goes to the pay-in/pay-out converter.
                    case P1ContentType.CancelReceipt:

                        CancelableReceipt cancelReceipt;
                       
                        // While earlier partial receipts are still buffered, the registration
                        // converter gets true as its second argument. Otherwise it gets false, the
                        // same as a normal registration receipt.
                        if (ContainsPayinPayout(pHeaderContent))
                            cancelReceipt = PayInPayoutReceiptConverter.Convert(pHeaderContent);
                        else
                            cancelReceipt = partialReceiptBuffer.Count > 0 ? DirectRegistrationReceiptConverter.Converter(pHeaderContent, true) : DirectRegistrationReceiptConverter.Converter(pHeaderContent, false);

                     
                        // If the converted receipt is a PartialReceipt, this flag makes
                        // DoPartialReceiptHandling close the buffered sequence with a total and a
                        // reversing cancel position.
                        cancelReceipt.Canceled = true;

                        receipt = cancelReceipt;
                        break;
                    // A financial report converted here also makes DoTableReceiptHandling settle
                    // and then empty the table buffer, provided the converter returns a
                    // FinancialReport.
                    case P1ContentType.FinancialX1Report:
                        try
                        {
                        receipt = FinancialReportConverter.Convert(pHeaderContent, ReportMode.X, 1);
                        }
                        catch
                        {
                          
                        }
                        break;
                    // Resetting totals is converted the same way as SalesClear further down.
                    case P1ContentType.ResetTotal:
                        receipt = SalesClearReceiptConverter.Convert(pHeaderContent);
                        break;
                    case P1ContentType.RamClear:
                        receipt = RamClearReceiptConverter.Convert(pHeaderContent);

                        break;
                    // Grand total and PLU resets both produce plain service receipts.
                    case P1ContentType.ResetGrand:
                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ResetPlu:
                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    // PLU reports pass ReportMode.X or Z and level 1 or 2 to match the type: X1
                    // here, Z1, Z2 and X2 further down.
                    case P1ContentType.AllPluReportX1:
                        receipt = PluReportConverter.Convert(pHeaderContent, ReportMode.X, 1);

                        break;
                    case P1ContentType.HourlyReportX1:
                        receipt = HourlyReportConverter.Convert(pHeaderContent, ReportMode.X, 1);

                        break;
                    case P1ContentType.OpenTableReportX1:
                        // The X1 open table report is converted with ReportMode.X.
                        receipt = OpenTableReportConverter.Convert(pHeaderContent, ReportMode.X, 1);

                        break;
                    // All four electronic journal report types without a Z in their name use mode
                    // X at level 1.
                    case P1ContentType.FullEJReportX1:

                        receipt = EjReportConverter.Convert(pHeaderContent, ReportMode.X, 1);

                        break;
                    case P1ContentType.LatestEJREport:

                        receipt = EjReportConverter.Convert(pHeaderContent, ReportMode.X, 1);

                        break;
                    case P1ContentType.OldestEJReport:

                        receipt = EjReportConverter.Convert(pHeaderContent, ReportMode.X, 1);

                        break;
                    case P1ContentType.DailyEJReport:

                        receipt = EjReportConverter.Convert(pHeaderContent, ReportMode.X, 1);

                        break;
                    // Both money declaration report types use mode X at level 1.
                    case P1ContentType.MoneyDeclarationReport:

                        receipt = MoneyDeclarationReportConverter.Convert(pHeaderContent, ReportMode.X, 1);

                        break;
                    case P1ContentType.FinancialZ1Report:

                        receipt = FinancialReportConverter.Convert(pHeaderContent, ReportMode.Z, 1);

                        break;
                    // Clerk reports appear as All, single, X and Z variants, and all of them go to
                    // AllClerkReportConverter with the mode and level taken from the type.
                    case P1ContentType.AllClerkZ1Report:

                        receipt = AllClerkReportConverter.Convert(pHeaderContent, ReportMode.Z, 1);

                        break;
                    case P1ContentType.AllDepartmentReportZ1:

                        receipt = DepartmentReportConverter.Convert(pHeaderContent, ReportMode.Z, 1);

                        break;
                    case P1ContentType.AllPluReportZ1:

                        receipt = PluReportConverter.Convert(pHeaderContent, ReportMode.Z, 1);

                        break;
                    case P1ContentType.HourlyReportZ1:

                        receipt = HourlyReportConverter.Convert(pHeaderContent, ReportMode.Z, 1);

                        break;
                    case P1ContentType.AllPluReportZ2:

                        receipt = PluReportConverter.Convert(pHeaderContent, ReportMode.Z, 2);

                        break;
                    case P1ContentType.AllClerkZ2Report:

                        receipt = AllClerkReportConverter.Convert(pHeaderContent, ReportMode.Z, 2);

                        break;
                    // The Z variants of the electronic journal reports all use level 1, including
                    // the full and latest reports.
                    case P1ContentType.DailyEJReportZ1:

                        receipt = EjReportConverter.Convert(pHeaderContent, ReportMode.Z, 1);

                        break;
                    case P1ContentType.LatestEJReportZ1:

                        receipt = EjReportConverter.Convert(pHeaderContent, ReportMode.Z, 1);

                        break;
                    case P1ContentType.FullEJReportZ1:

                        receipt = EjReportConverter.Convert(pHeaderContent, ReportMode.Z, 1);

                        break;
                    case P1ContentType.AllDepartmentZ1:

                        receipt = DepartmentReportConverter.Convert(pHeaderContent, ReportMode.Z, 1);

                        break;
                    // Setting types from here to SystemSetting all produce programming receipts
                    // from the same converter. Only PluSetting adds a check on the receipt number.
                    case P1ContentType.ClerkSystemSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ClerkSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.DepartmentGroupSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.DepartmentSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.PluGroupSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    // A PLU setting group whose header receipt number is 0 produces no receipt.
                    // Such groups are dropped rather than converted.
                    case P1ContentType.PluSetting:
                        if (pReceiptHeader.ReceiptNumber == 0)
                            return null;

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);
                        break;
                    case P1ContentType.HalfPintSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.LinkPluSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.PluClerkReportSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.InStoreMarketingSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.GeneralUnitWeightSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.TaxrateSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.TaxSystemSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.PaymentFunctionSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ForeignCurrencySetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ChargeDiscountSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.NoSaleKeySetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.StoreMessageSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.TareKeySetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.AdvertisingMessageSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.EqualPaymentMessageSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.CookingMessageSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.RegisterNumberSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.DateTimeFormatSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.DateSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.TimeSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.BottleReturnSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.CombinationReportSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.DrawerSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.KitchenPrinterSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.InvoiceNumberSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ReceiptPrintSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.InvoicePrintSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.OrderReceiptPrintSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.FinancialReportPrintSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ReceiptStyleSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.GeneralSystemSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.TrackingSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ReportSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.SystemSetting:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    // RAM, SD, passcode, number handling, clear, initialize and key-mapping types
                    // become service receipts.
                    case P1ContentType.RAMAllocation:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.SDMaintenance:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.SecurityPasscodeZModeSetting:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.SecurityPasscodePRGModeSetting:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.NumberhandlingSetting:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ConditionClear:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.MemoryInitialize:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    // SalesClear uses its own converter, which ResetTotal shares.
                    case P1ContentType.SalesClear:

                        receipt = SalesClearReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.KeyboardMapping:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.DepartmentKeyMapping:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.PopUpPluKeyMapping:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.PluKeyMappingLevel2:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.PluKeyMappingLevel3:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    // As with PluSetting, a function key mapping whose receipt number is 0 is
                    // dropped.
                    case P1ContentType.FunctionKeyMapping:

                        if (pReceiptHeader.ReceiptNumber == 0)
                            return null;

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.PopUpMapping:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ComportSetting:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ShortCaptionSetting:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.LongCaptionSetting:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.CalculationModePassCodeSetting:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.TrainingModePassCodeSetting:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.LanguageSelection:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.MemoryInitializeWithoutLanguage:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    // Besides converting the receipt, this records its table number in
                    // lastTableNumberFromTbcChanged.
                    case P1ContentType.TableBalanceChangedReceipt:

                        var tableBalanceReceipt1 = TableBalanceConverter.Convert(pHeaderContent);
                        lastTableNumberFromTbcChanged = tableBalanceReceipt1.TableNumber;

                        receipt = tableBalanceReceipt1;

                        break;
                    // Records the table number so that a later TableInvoice with table number 0
                    // can take it. The value stays until the next table balance receipt of this
                    // kind.
                    case P1ContentType.TableBalanceReceipt:

                        var tableBalanceReceipt = TableBalanceConverter.Convert(pHeaderContent);
                        lastTableNumberFromTbQuery = tableBalanceReceipt.TableNumber;

                        receipt = tableBalanceReceipt;

                        break;
                    // Proforma invoices always produce no receipt, so they never enter the journal
                    // or the table buffer.
                    case P1ContentType.ProformaInvoice:

                        return null;

                    // An invoice whose table number is 0 gets the number of the last
                    // TableBalanceReceipt. When there was none in this run, it stays 0.
                    case P1ContentType.TableInvoice:

                        var invoice = TableInvoiceConverter.Convert(pHeaderContent);

                        if (invoice.TableNumber == 0)
                            invoice.TableNumber = lastTableNumberFromTbQuery;

                        receipt = invoice;

                        break;
                    // A table change receipt uses the balance-changed converter and does not
                    // update either remembered table number.
                    case P1ContentType.TableChangeReceipt:

                        receipt = TableBalanceChangedConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.NoSaleReceipt:

                        receipt = NoSaleReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ClerkReportX1:
                        receipt = AllClerkReportConverter.Convert(pHeaderContent, ReportMode.X, 1);
                        break;
                    // Sign-in and sign-out receipts are the only ones here whose converter also
                    // receives the already built ReceiptHeader.
                    case P1ContentType.ClerkSignIn:
                        receipt = ClerkSignInSignOutConverter.Convert(pHeaderContent, pReceiptHeader);
                        break;
                    case P1ContentType.ClerkSignOut:
                        receipt = ClerkSignInSignOutConverter.Convert(pHeaderContent, pReceiptHeader);
                        break;
                    // Training sales follow the same routing as RegistrationReceipt, and the
                    // header is then flagged so that the caller removes taxes from taxable
                    // results.
                    case P1ContentType.TrainingReceipt:

                        if (ContainsPayinPayout(pHeaderContent))
                            receipt = PayInPayoutReceiptConverter.Convert(pHeaderContent);
                        else
                            receipt = DirectRegistrationReceiptConverter.Converter(pHeaderContent, false);

                        // This sets the flag on the header object that the caller assigns to the
                        // receipt right after parsing.
                        pReceiptHeader.IsTrainingReceipt = true;

                        break;
                    // Training cancels are flagged as training here, so the caller strips their
                    // taxes.
                    case P1ContentType.TrainingCancelReceipt:
                        
                        // Training cancels are flagged as training here, so the caller strips
                        // their taxes.
                        var trainingCancelReceipt = DirectRegistrationReceiptConverter.Converter(pHeaderContent, false);
                        trainingCancelReceipt.Canceled = true;
                        receipt = trainingCancelReceipt;
                        pReceiptHeader.IsTrainingReceipt = true;

                        break;
                    // Training table balances are flagged as training but do not update
                    // lastTableNumberFromTbQuery, so later invoices never take a table number from
                    // them.
                    case P1ContentType.NewTableBalanceTraining:

                        receipt = TableBalanceConverter.Convert(pHeaderContent);
                        pReceiptHeader.IsTrainingReceipt = true;

                        break;
                    case P1ContentType.TrainingTableBlalance:
                        receipt = TableBalanceConverter.Convert(pHeaderContent);
                        pReceiptHeader.IsTrainingReceipt = true;

                        break;
                    // Training pay-in, pay-out, loan, pickup and no-sale all use the
                    // pay-in/pay-out converter and are flagged as training.
                    case P1ContentType.TrainingPayin:
                        receipt = PayInPayoutReceiptConverter.Convert(pHeaderContent);
                        pReceiptHeader.IsTrainingReceipt = true;

                        break;
                    case P1ContentType.TrainingPayout:
                        receipt = PayInPayoutReceiptConverter.Convert(pHeaderContent);
                        pReceiptHeader.IsTrainingReceipt = true;

                        break;
                    case P1ContentType.TrainingLoan:
                        receipt = PayInPayoutReceiptConverter.Convert(pHeaderContent);
                        pReceiptHeader.IsTrainingReceipt = true;

                        break;
                    case P1ContentType.TrainingPickup:
                        receipt = PayInPayoutReceiptConverter.Convert(pHeaderContent);
                        pReceiptHeader.IsTrainingReceipt = true;

                        break;
                    case P1ContentType.TrainingNoSale:
                        receipt = PayInPayoutReceiptConverter.Convert(pHeaderContent);
                        pReceiptHeader.IsTrainingReceipt = true;

                        break;
                    // A training receipt copy is flagged both as training and as a copy on the
                    // shared header.
                    case P1ContentType.TrainingReceiptCopy:

                        receipt = PayInPayoutReceiptConverter.Convert(pHeaderContent);

                        pReceiptHeader.IsTrainingReceipt = true;
                        pReceiptHeader.IsCopy            = true;

                        break;
                    // Content with a pay-in or pay-out record is converted as such. Everything
                    // else is a direct registration, always with false as the second argument,
                    // whatever the partial-receipt buffer holds.
                    case P1ContentType.RegistrationReceipt:

                        if (ContainsPayinPayout(pHeaderContent))
                            receipt = PayInPayoutReceiptConverter.Convert(pHeaderContent);
                        else
                            receipt = DirectRegistrationReceiptConverter.Converter(pHeaderContent, false);

                        break;
                    case P1ContentType.AllDepartmentX1:

                        receipt = DepartmentReportConverter.Convert(pHeaderContent, ReportMode.X, 1);

                        break;
                    case P1ContentType.ComportCommunication:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    // Financial reports exist as X1, X2, Z1 and Z2. Each variant passes its own
                    // mode and level, and the training Z1 variant comes further down.
                    case P1ContentType.FinancialZ2Report:

                        receipt = FinancialReportConverter.Convert(pHeaderContent, ReportMode.Z, 2);

                        break;
                    case P1ContentType.MoneyDeclarationReportX1:

                        receipt = MoneyDeclarationReportConverter.Convert(pHeaderContent, ReportMode.X, 1);

                        break;
                    case P1ContentType.Programming:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.WasteReceipt:

                        receipt = WasteReceiptConverter.Convert(pHeaderContent);

                        break;
                    // Splitting, adding or changing tables produces a receipt from
                    // TableSplitConverter. The table number fields are not touched here.
                    case P1ContentType.TableSplitAddChange:
                        receipt = TableSplitConverter.Convert(pHeaderContent);
                        break;
                    case P1ContentType.FinancialX2Report:

                        receipt = FinancialReportConverter.Convert(pHeaderContent, ReportMode.X, 2);

                        break;
                    case P1ContentType.HourlyReportX2:

                        receipt = HourlyReportConverter.Convert(pHeaderContent, ReportMode.X, 2);

                        break;
                    case P1ContentType.AllPluReportX2:

                        receipt = PluReportConverter.Convert(pHeaderContent, ReportMode.X, 2);

                        break;
                    case P1ContentType.ClerkReportX2:

                        receipt = AllClerkReportConverter.Convert(pHeaderContent, ReportMode.X, 2);

                        break;
                    case P1ContentType.AllDepartmentX2:

                        // The X2 department report is converted with level 2.
                        receipt = DepartmentReportConverter.Convert(pHeaderContent, ReportMode.X, 2);

                        break;
                    // The minimum stock report is always converted as mode X at level 1.
                    case P1ContentType.MinimumStockReport:

                        receipt = MinimumStockReportConverter.Convert(pHeaderContent, ReportMode.X, 1);

                        break;
                    case P1ContentType.StockX1Report:

                        receipt = StockReportConverter.Convert(pHeaderContent, ReportMode.X, 1);

                        break;
                    case P1ContentType.DayX2Report:

                        receipt = DayReportConverter.Convert(pHeaderContent, ReportMode.X, 2);

                        break;
                    // Communication, SD card, EJALL and dump types become service receipts, as do
                    // the later comport setting types.
                    case P1ContentType.XNotFoundPluReport:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ProgrammingCommunicationCom:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ReportCommunicationCom:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ReportCommunicationComEnd:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ProgrammingCommunicationSDCard:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ReportCommunicationSDCard:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.EJALL:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ReportDumpedToSDCard:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ProgrammingDataLoadFromSDCard:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.HourlyReportZ2:
                        receipt = HourlyReportConverter.Convert(pHeaderContent, ReportMode.Z, 2);

                        break;
                    case P1ContentType.ClerkReportZ1:
                        receipt = AllClerkReportConverter.Convert(pHeaderContent, ReportMode.Z, 1);

                        break;
                    case P1ContentType.ClerkReportZ2:
                        receipt = AllClerkReportConverter.Convert(pHeaderContent, ReportMode.Z, 2);

                        break;
                    case P1ContentType.AllDepartmentReportZ2:
                        receipt = DepartmentReportConverter.Convert(pHeaderContent, ReportMode.Z, 2);

                        break;
                    case P1ContentType.DayZ2Report:
                        receipt = DayReportConverter.Convert(pHeaderContent, ReportMode.Z, 2);

                        break;
                    case P1ContentType.StockZ1Report:
                        receipt = StockReportConverter.Convert(pHeaderContent, ReportMode.Z, 1);

                        break;
                    // Header-line and graphical header settings are programming receipts, not
                    // service receipts.
                    case P1ContentType.GraphicalHeaderSetting:
                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.FinancialReportHeaderLineSetting:
                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ClerkReportHeaderLineSetting:
                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.PluStockSetting:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ComportSettingCom1:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ComportSettingCom2:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ComportSettingCom3:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.ComportSettingCom4:

                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);

                        break;
                    case P1ContentType.MacroProgrammingReceipt:

                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);

                        break;
                    // A miscellaneous programming group with receipt number 0 is dropped. Any
                    // other becomes a service receipt.
                    case P1ContentType.MiscProgramming:
                        if (pReceiptHeader.ReceiptNumber == 0)
                            return null;
                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);
                        break;
                    case P1ContentType.MemoryAllocation:
                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);
                        break;
                    case P1ContentType.MixAndMatchProgramming:
                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);
                        break;
                    case P1ContentType.NluProgramming:
                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);
                        break;
                    case P1ContentType.SystemProgramming:
                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);
                        break;
                    case P1ContentType.NumberhandlingSetting_Rounding:
                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);
                        break;
                    case P1ContentType.BarcodeProgramming:
                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);
                        break;
                    case P1ContentType.ComportScan:
                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);
                        break;
                    case P1ContentType.PrinterTest:
                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);
                        break;
                    case P1ContentType.PluScanned:
                        receipt = ProgrammingReceiptConverter.Convert(pHeaderContent);
                        break;
                    case P1ContentType.DallasReaderTest:
                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);
                        break;
                    case P1ContentType.HardwareTest:
                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);
                        break;
                    // The drawer report has its own converter and gets neither mode nor level.
                    case P1ContentType.DrawerReport:
                        receipt = DrawerReportConverter.Convert(pHeaderContent);
                        break;
                    // An additional info receipt with receipt number 0 is dropped. Any other
                    // becomes a service receipt.
                    case P1ContentType.AdditionalInfoReceipt:
                        if (pReceiptHeader.ReceiptNumber == 0)
                            return null;
                        receipt = ServiceReceiptConverter.Convert(pHeaderContent);
                        break;
                    // This is the financial Z1 report at level 1, flagged as training, so the
                    // caller strips its taxes if it is taxable.
                    case P1ContentType.FinancialZ1ReportTraining:
                        var tZ1 = FinancialReportConverter.Convert(pHeaderContent, ReportMode.Z, 1);
                        pReceiptHeader.IsTrainingReceipt = true;
                        receipt = tZ1;
                        break;
                    case P1ContentType.PaymentTypeTransfer:
                        receipt = PaymentTypeTransferReceiptConverter.Convert(pHeaderContent);
                        break;
                    // Records classified as Unknown still become a receipt, through
                    // UnknownReceiptConverter, rather than being dropped.
                    case P1ContentType.Unknown:
                        receipt = UnknownReceiptConverter.Convert(pHeaderContent);
                        break;
                    // A manager-mode table balance uses the balance-changed converter, like
                    // TableChangeReceipt.
                    case P1ContentType.ManagerModeTableBalanceReceipt:
                        receipt = TableBalanceChangedConverter.Convert(pHeaderContent);
                        break;

                    case P1ContentType.TSEInfo:
                        receipt = TSEInfoReceiptConverter.Convert(pHeaderContent);
                        break;

                    case P1ContentType.CashregisterInfo:
                        receipt = CashregisterInfoReceiptConverter.Convert(pHeaderContent);
                        break;

                    // A tax ID change becomes an empty ServiceReceipt that reads nothing from the
                    // records. The caller then attaches the header.
                    case P1ContentType.TaxIDChangedReceipt:
                        receipt = new ServiceReceipt();
                        break;

                    // A record type that is not listed throws here. The exception passes through
                    // ParseContent to the caller, which skips the group.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // The result is null for types with no converter, or the converted receipt otherwise.
            return receipt;
        }

        /// <summary>
        /// Decides which table receipts keep their taxes. Balance receipts and invoices are
        /// buffered. When an invoice arrives, the other buffered receipts of its table lose their
        /// taxes and the table is removed from the buffer. A financial report keeps taxes only on
        /// the last buffered receipt of each table and then empties the buffer.
        /// </summary>
        private void DoTableReceiptHandling(AReceipt pReceipt, TableReceiptList pTableReceiptBuffer)
        {
            if (pTableReceiptBuffer == null)
                pTableReceiptBuffer = new TableReceiptList();

            // Receipts that are not table receipts give null here. They only matter for the
            // FinancialReport branch, which tests pReceipt directly.
            var tableReceipt = pReceipt as ATableReceipt;

            // A table balance receipt is only recorded here. Its taxes stay until an invoice for
            // the same table, or a financial report, settles the table.
            if (tableReceipt is TableBalanceReceipt)
            {
                pTableReceiptBuffer.Add(tableReceipt);

                

                var alreadyDone = pTableReceiptBuffer.GetByTableNumber(tableReceipt.TableNumber);

                if (alreadyDone != null)
                {
                    foreach (AReceipt receipt in alreadyDone)
                    {
                        if (receipt == null)
                            continue;
                    }
                }
            }
            else if (tableReceipt is TableInvoice)
            {
                // The invoice is buffered first, so the lookup below also returns it. The
                // reference check then leaves the invoice's own taxes intact.
                pTableReceiptBuffer.Add(tableReceipt);

                // Gets every buffered receipt for the invoice's table, including balances from
                // earlier groups that are already added to the journal.
                var alreadyDone = pTableReceiptBuffer.GetByTableNumber(tableReceipt.TableNumber);

                if (alreadyDone != null)
                {
                    foreach (AReceipt receipt in alreadyDone)
                    {
                        // Taxes are cleared in place on every other receipt of the table. For
                        // example, two balances for table 5 followed by an invoice for table 5
                        // leave taxes only on the invoice.
                        if (receipt != null && receipt != tableReceipt)
                        {
                            var aTableReceipt = (receipt as ATableReceipt);
                            if (aTableReceipt != null)
                                aTableReceipt.Taxes = null;
                        }
                    }
                    // The settled table is dropped from the buffer, so a later balance for the
                    // same table starts a new round.
                    pTableReceiptBuffer.RemoveByTableID(tableReceipt.TableNumber);
                }
            }
            else if (pReceipt is FinancialReport)
            {
                // A financial report settles every table still open in the buffer, grouped by
                // table number.
                var listGrouped = pTableReceiptBuffer.GetGroupedByTableNumber();

                if (listGrouped != null)
                {
                    foreach (var tableReceiptListPair in listGrouped)
                    {
                        var tableReceiptList = tableReceiptListPair.Value;

                        if (tableReceiptList == null || tableReceiptList.Count == 0)
                            continue;

                        // A table with a single buffered receipt keeps its taxes.
                        if (tableReceiptList.Count == 1)
                            continue;

                        // Every receipt except the last one of the group loses its taxes. For
                        // example, three open balances for table 7 keep taxes only on the third,
                        // the latest one buffered.
                        for (var i = 0; i < tableReceiptList.Count - 1; i++)
                        {
                            var receipt = tableReceiptList[i];

                            if (receipt is TaxableReceipt)
                            {
                                var taxableReceipt = receipt as TaxableReceipt;

                                if (taxableReceipt != null)
                                    taxableReceipt.Taxes = null;
                            }
                        }
                    }
                }

                // The buffer is emptied after the report, so tables do not carry over into the
                // next reporting period.
                pTableReceiptBuffer.Clear();
            }
        }


        /// <summary>
        /// Collects partial receipts until one is paid or canceled, then closes the sequence by
        /// numbering every part 1 to n and emptying the buffer. A canceled closing receipt also
        /// gets a total of all parts, a position that reverses it, and the reversed taxes of the
        /// earlier parts. Any other receipt leaves the buffer unchanged.
        /// </summary>
        private static void DoPartialReceiptHandling(AReceipt pReceipt, List<PartialReceipt> pPartialReceiptBuffer)
        {
            var partialReceipt = pReceipt as PartialReceipt;

            // The current receipt is appended before the checks below, so it is always the last
            // entry of the buffer.
            if (partialReceipt != null)
                pPartialReceiptBuffer.Add(pReceipt as PartialReceipt);

            if (pPartialReceiptBuffer.Count > 0)
            {
                // An unpaid, uncanceled partial receipt stays buffered and waits for the receipt
                // that completes it.
                if(partialReceipt != null)
                        if (partialReceipt.AnyPaymentDone() || partialReceipt.Canceled)
                        {
                            // Cancelling adds reversal positions to the current receipt before the
                            // parts are numbered.
                            if (partialReceipt.Canceled)
                            {
                                // The total sums the positions of every buffered part, the current
                                // canceled one included, as they stand before the new positions
                                // are added.
                                var total = CreatePartialTotalFromReceipts(pPartialReceiptBuffer);
                                var taxList = new TaxrateList();
                                // The loop stops one short of the end, so only earlier parts
                                // contribute taxes. The current receipt is the last entry and is
                                // left out.
                                for (var i = 0; i < pPartialReceiptBuffer.Count - 1; i++)
                                {
                                    var taxListItem = new TaxrateList(pPartialReceiptBuffer[i].Taxes);
                                    // Each earlier part's tax rates are copied into a new list and
                                    // reversed, then merged by tax ID. The result offsets what
                                    // those parts booked.
                                    taxListItem.ReverseValues();
                                    taxList.AddOrAggregateByTaxID(taxListItem);
                                }

                                // The total becomes the last position of the current receipt, and
                                // the cancel position then refers to it.
                                partialReceipt.Positions.Add(total);

                                // The cancel position points to the total by its one-based index.
                                // If the receipt had 2 positions, the total is added at index 2,
                                // so CanceledPositionNumber is 3. Its amount is the negated total.
                                var cancelPos = new RowCancelPosition()
                                {
                                    CanceledPositionNumber = partialReceipt.Positions.IndexOf(total) + 1,
                                    CanceledPositions      = new RegistrationReceiptPositionList() { total },
                                    Amount                 = total.Amount * -1,
                                    PositionText           = "Storno alle vorherigen Bons",
                                    Taxrates               = taxList
                                };

                                // The canceled receipt's taxes are replaced by the reversed taxes
                                // of the earlier parts.
                                partialReceipt.Taxes = taxList;

                                partialReceipt.Positions.Add(cancelPos);

                            }

                            // Parts are numbered in buffer order. With three buffered receipts
                            // they get Part 1, 2 and 3, each with TotalParts 3. Null entries are
                            // skipped but still count toward TotalParts.
                            for (int i = 0; i < pPartialReceiptBuffer.Count; i++)
                            {
                                var item = pPartialReceiptBuffer[i];

                                if (item == null)
                                    continue;

                                item.Part        = i + 1;
                                item.TotalParts = pPartialReceiptBuffer.Count;
                            }


                            // Emptying the buffer ends the sequence, and the next partial receipt
                            // starts a new one.
                            pPartialReceiptBuffer.Clear();
                        }
            }
        }



        /// <summary>
        /// Sums GetTotalAmount(false) over the positions of every buffered partial receipt into a
        /// new total position. A null buffer, null entries and receipts without positions add
        /// nothing, so an empty buffer gives an amount of 0.
        /// </summary>
        private static PartialReceiptTotalPosition CreatePartialTotalFromReceipts(
            List<PartialReceipt> pPartialReceiptBuffer)
        {

            var result = new PartialReceiptTotalPosition();

            var totalAmount = new decimal(0);

            if (pPartialReceiptBuffer != null)
                foreach (var item in pPartialReceiptBuffer)
                {
                    if (item is PartialReceipt)
                        if (item.Positions != null)
                            totalAmount += item.Positions.GetTotalAmount(false);
                }

            result.Amount = totalAmount;

            return result;
        }




        /// <summary>
        /// Returns true when the group's content list exists and contains a record of type
        /// PayinPayOut. Registration, training and cancel receipts use it to pick the
        /// pay-in/pay-out converter.
        /// </summary>
        private static bool ContainsPayinPayout(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            var bufferEl = pHeaderContent.Value;
            return bufferEl != null && bufferEl.ContainsContentType(P2ContentType.PayinPayOut);
        }

        /// <summary>
        /// Builds the ReceiptHeader from the header record: date, receipt number, the void-mode
        /// marker found in the content, the register number from content field 3, and the clerk
        /// from field 4 with an empty name. A null header or missing content throws. Any failure
        /// while building the header returns null.
        /// </summary>
        public static ReceiptHeader EjAllHeaderToHeader(P1P2BasedRecord pHeader, IEnumerable<P1P2BasedRecord> pContent)
        {
            if (pHeader == null)
                throw new ArgumentNullException("pHeader");

            if (pHeader.Content == null)
                throw new ArgumentException("Header has no content");

            ReceiptHeader header;

            // A failure in any of these reads, including a null pContent in GetVoidModeActive, is
            // caught below and turns into a null header.
            try
            {
               
                header = new ReceiptHeader()
                {
                    DateTime       = pHeader.GetDate(),
                    ReceiptNumber = pHeader.GetReceiptNumber(),
                    VoidModeActive = GetVoidModeActive(pContent)                    
                };

             
                if (pHeader.Content != null)
                {
                    // Content fields 3 and 4 are read as integers for the register number and the
                    // clerk. The clerk gets an empty name because the header carries only the
                    // number.
                    header.ECRNumber  = pHeader.Content.GetContentAsInt(3);
                    header.ClerkInfo = new Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Clerk(pHeader.Content.GetContentAsInt(4), "");
                }
            }
            catch (Exception)
            {
                // Returning null instead of throwing lets the caller skip the group without
                // logging it.
                return null;
            }

           

            return header;
        }

        /// <summary>
        /// Returns true as soon as one content record is classified as MarkerVoidMode, and false
        /// when none is. Null records and records without a classification are skipped.
        /// </summary>
        private static bool GetVoidModeActive(IEnumerable<P1P2BasedRecord> pContent)
        {
            foreach (var record in pContent)
            {
                if(record == null)
                    continue;

                var classification = record.Classification;
                
                if (classification == null)
                    continue;

                if (classification.ContentType == P2ContentType.MarkerVoidMode)
                    return true;
            }
            return false;
        }
    }
}
