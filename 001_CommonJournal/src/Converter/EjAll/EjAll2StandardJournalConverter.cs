/*
 * Turns an EJAll journal into a StandardJournal by converting each receipt-sized group of EJAll
 * records into one typed receipt. The public Convert checks its parameter and hands the EJAll
 * source and date filter to the private Convert. That method interprets the source, groups records
 * by their header record and builds a ReceiptHeader for each group. A large switch on the header's
 * record type then picks the single-type converter. Each resulting receipt gets its header and
 * passes through partial-receipt and table-receipt handling before it is added. Those two steps
 * share buffers that live for the whole loop, so group order decides which receipts are combined,
 * renumbered or stripped of taxes.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Converter.EjAll.SingleConverter;
using Common_Journal.Converter.EjAll.SingleConverter.Programming;
using Common_Journal.Converter.EjAll.SingleConverter.Registration;
using Common_Journal.Converter.EjAll.SingleConverter.Registration.Table;
using Common_Journal.Converter.EjAll.SingleConverter.Report;
using Common_Journal.Converter.EjAll.SingleConverter.Service;
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.P1P2BasedModel.EJALL;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.DateFilter;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PartialReceipt;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.Tables.Report.General;

using Common_Journal.General.Enumerals;

using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PartialReceiptTotal;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using ServiceTableReceipt = Common_Journal.Converter.EjAll.SingleConverter.Registration.Table.TableBalanceChangedConverter;
using UnknownReceiptConverter = Common_Journal.Converter.EjAll.SingleConverter.UnknownReceipt.UnknownReceiptConverter;

namespace Common_Journal.Converter.EjAll
{
    /// <summary>
    /// Converter from the EJAll data model to the StandardJournal model. The progress members
    /// InitMainProcess, ReportMainProgress and ReportProcessEnded, and TargetModel, are used here
    /// but come from AJournalConverter.
    /// </summary>
    public class EjAll2StandardJournalConverter : AJournalConverter
    {
        /// <summary>
        /// Passes the target metadata (StandardJournal, version "0.9.0") first and the source
        /// metadata (EJALL) second. Both are looked up through the shared DatamodelFactory
        /// singleton instance.
        /// </summary>
        public EjAll2StandardJournalConverter() :
            base(SingletonBase<DatamodelFactory>.Instance.GetMetadataByType(FiscalDataModel.StandardJournal, "0.9.0"),
                 SingletonBase<DatamodelFactory>.Instance.GetMetadataByType(FiscalDataModel.EJALL, ""))
        {
        }

        /// <summary>
        /// Entry point for one conversion run. It checks the parameter, converts pPara.SourceModel,
        /// runs the journal's post-processing on the result and wraps it with the original
        /// parameter in a ConversionResult. Exceptions from the inner Convert, such as the
        /// ArgumentOutOfRangeException for an unlisted record type, are not caught here.
        /// </summary>
        public override ConversionResult Convert(ConversionParameter pPara)
        {
            // A null parameter is rejected before any source model is read.
            if (pPara == null)
            {
                throw new ArgumentNullException(nameof(pPara));
            }

            // The `as` cast gives null when the source model is not an EJAll, and the inner
            // Convert then throws ArgumentNullException for pEjAll rather than an
            // InvalidCastException.
            var res = Convert(pPara.SourceModel as EJAll, pPara.DateFilter);

            // Post-processing runs only after every receipt has been added and SetMetadata has
            // been called inside the inner Convert, so it sees the complete journal.
            res?.DoPostProcessing();

            // The parameter is passed back in with the result, so callers can match a result to
            // the request that produced it.
            return new ConversionResult(pPara) { Result = res };
        }

        /// <summary>
        /// Builds the StandardJournal receipt by receipt. It interprets the source with the date
        /// filter, groups the records by header and dispatches each group on its P1 record type.
        /// The resulting receipt then runs through partial-receipt handling, then table-receipt
        /// handling, then training tax removal, in that order, before it is added. Groups are
        /// skipped when their header or classification is missing, when the header cannot be built,
        /// or when a case jumps ahead with `continue`.
        /// </summary>
        private Common_Journal.JournalModels.StandardJournal.Current.StandardJournal Convert(EJAll pEjAll, 
                                                                DateFilterDTO pFilter)
        {
            // The null check must come before Interprete, which is called on this instance.
            if (pEjAll == null)
            {
                throw new ArgumentNullException(nameof(pEjAll));
            }

            // *** PRE INTERPRETATION ***
            pEjAll.Interprete(pFilter);

            // Receipts are appended in the order in which the grouped dictionary enumerates its
            // entries, and the partial and table buffers below depend on that order.
            var sj = new Common_Journal.JournalModels.StandardJournal.Current.StandardJournal();
            
            // 1. Grouping the EJAll lines by ReceiptHeaders
            var groupedByReceipt = pEjAll.RecordList.GroupByHeader();

            // A null grouping leaves the journal empty, but ReportProcessEnded and SetMetadata
            // below still run, so callers get an empty journal rather than null.
            if (groupedByReceipt != null)
            {
                // 2. Convert the individual content type 
                InitMainProcess("Converting to " + TargetModel, groupedByReceipt.Count);

                // Es muss beim Convertieren der einzelnen EJAll-Lines zu einem Standard Journal Beleg gleich überprüft werden, ob
                //      es sich um Teilbelege handelt.
                var partialReceiptBuffer = new List<PartialReceipt>();

                // Shared across all groups: it collects table balance receipts and table invoices
                // until an invoice for the same table, or a financial report, closes them out in
                // DoTableReceiptHandling.
                TableReceiptList tableReceiptBuffer = new TableReceiptList();

                // Remembers the table number of the most recent TableBalanceReceipt group and is
                // never reset. A later TableInvoice whose own TableNumber is 0 inherits it. For
                // example, a balance for table 12 followed by an invoice that reports table 0
                // yields an invoice for table 12.
                long tableNumber = 0;

                // Each entry pairs the header record (Key) with the content records of that
                // receipt (Value). The whole pair is handed to the single-type converters.
                foreach (var ejallHeaderToContent in groupedByReceipt)
                {
                    // Progress is counted before any filtering, so skipped groups still advance
                    // the bar, and the total matches groupedByReceipt.Count given to
                    // InitMainProcess.
                    ReportMainProgress(1);
                    var header = ejallHeaderToContent.Key;

                    // Groups whose header or classification is null are dropped without a receipt
                    // and without touching the buffers.
                    if (header != null && header.Classification != null)
                    {
                        // EjAllHeaderToHeader returns null when reading date, numbers or clerk
                        // throws, and the next check then skips the whole group.
                        var receiptHeader = EjAllHeaderToHeader(ejallHeaderToContent.Key, ejallHeaderToContent.Value);

                        if (receiptHeader != null)
                        {
                            // Stays null for cases that only break, such as the proforma and the
                            // long list of ignored types, so nothing is added for them.
                            AReceipt receipt = null;
                            // Every P1ContentType that can reach this point must be listed. An
                            // unlisted value falls to the default branch, which throws and aborts
                            // the whole conversion, not just this receipt.
                            switch (header.Classification.RecordType)
                            {
                                // No receipt is produced, so this group is dropped from the
                                // journal.
                                case P1ContentType.ProformaInvoice: 
                                    // **** EJAll-Proforma wird explizit nicht unterstützt!!! ****
                                    break;

                                #region Canceled Regsiters

                                // Cancel receipts pick one of three conversion paths, and all
                                // three are flagged as canceled afterwards.
                                case P1ContentType.CancelReceipt:

                                    CancelableReceipt dr2;
                                    // The PayIn/PayOut check comes first. A cancel receipt that
                                    // has both PayIn/PayOut content and waiting partial receipts
                                    // is therefore converted as a pay-in/pay-out receipt.
                                    if (ContainsPayinPayout(ejallHeaderToContent))
                                    {
                                        // 1W tritt auch im Zusammenhang mit PayIn/PayOut auf
                                        dr2 = PayInPayoutReceiptConverter.Convert(ejallHeaderToContent);
                                    }
                                    else if (partialReceiptBuffer.Count > 0)
                                    {
                                        // 1W tritt auch im Zusammenhang mit Stornobeleg auf
                                        dr2 = DirectRegistrationReceiptConverter.Converter(ejallHeaderToContent, true);
                                    }
                                    else
                                    {
                                        // Used when no partial receipts are buffered. The second
                                        // argument is the only difference from the branch above.
                                        dr2 = DirectRegistrationReceiptConverter.Converter(ejallHeaderToContent, false);
                                    }
                                    // Canceled has to be set before DoPartialReceiptHandling runs
                                    // further down, because that method uses it to decide whether
                                    // to close the buffered partial receipts and append the storno
                                    // positions.
                                    dr2.Canceled = true;
                                    receipt = dr2;
                                    break;
                                    
                                // Training cancel receipts skip the PayIn/PayOut and
                                // partial-buffer checks and always go through the direct
                                // registration converter with false.
                                case P1ContentType.TrainingCancelReceipt:

                                    var dr6 = DirectRegistrationReceiptConverter.Converter(ejallHeaderToContent, false);
                                    dr6.Canceled = true;
                                    // The flag is set on receiptHeader, which is attached to the
                                    // receipt after the switch. There it makes the final step
                                    // clear the taxes of taxable training receipts.
                                    receiptHeader.IsTrainingReceipt = true;
                                    receipt = dr6;
                                    break;

                                #endregion
                         
                                #region Report 

                                // Financial reports take mode and level as arguments. If the
                                // returned object is a FinancialReport, DoTableReceiptHandling
                                // uses it as the point at which the table buffer is settled and
                                // cleared.
                                case P1ContentType.FinancialX1Report:
                                    receipt = FinancialReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 1);
                                    break;

                                // The Z1 financial report uses the same converter as the X1 case,
                                // with Z mode and level 1.
                                case P1ContentType.FinancialZ1Report:
                                    receipt = FinancialReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 1);
                                    break;

                                // All-clerk Z1 reports share AllClerkReportConverter with the
                                // clerk X and Z cases further down, differing only in mode and
                                // level.
                                case P1ContentType.AllClerkZ1Report:
                                    receipt = AllClerkReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 1);
                                    break;

                                #endregion

                                #region Reset

                                // ResetTotal goes to the sales-clear converter, the same one used
                                // for SalesClear. The other two reset types go to the generic
                                // service converter.
                                case P1ContentType.ResetTotal: // Resetprotokoll

                                    receipt = SalesClearReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // ResetGrand is treated as a generic service receipt.
                                case P1ContentType.ResetGrand: // Resetprotokoll

                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // ResetPlu is treated the same way as ResetGrand.
                                case P1ContentType.ResetPlu: // Resetprotokoll

                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                #endregion

                                #region Reports X

                                // The X1 report cases all pass ReportMode.X with level 1, so the
                                // mode and level come from the record type, not from the record
                                // content.
                                case P1ContentType.AllPluReportX1: 
                                    receipt = PluReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 1);
                                    break;
                                
                                // Hourly reports use the same pattern. Their Z1, X2 and Z2
                                // variants appear further down.
                                case P1ContentType.HourlyReportX1:
                                    receipt = HourlyReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 1);
                                    break;

                                // Open table reports have only this X1 mapping in the switch.
                                case P1ContentType.OpenTableReportX1:
                                    // This X1 classification is converted in X mode.
                                    receipt = OpenTableReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 1);
                                    break;

                                // Four EJ report variants share one converter call with identical
                                // arguments, so they cannot be told apart by mode or level in the
                                // result.
                                case P1ContentType.FullEJReportX1:
                                case P1ContentType.LatestEJREport:
                                case P1ContentType.OldestEJReport:
                                case P1ContentType.DailyEJReport:
                                    receipt = EjReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 1);
                                    break;

                                // Money declaration X1 further down produces the same call as this
                                // case.
                                case P1ContentType.MoneyDeclarationReport:
                                    receipt = MoneyDeclarationReportConverter.Convert(ejallHeaderToContent,
                                                                                      ReportMode.X, 1);
                                    break;

                                #endregion

                                #region Reports Z1

                                // This Z1 department case and AllDepartmentZ1 below call the
                                // converter with the same arguments.
                                case P1ContentType.AllDepartmentReportZ1:
                                    receipt = DepartmentReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 1);
                                    break;

                                // PLU reports use one converter for X1, Z1, X2 and Z2, with only
                                // mode and level changing.
                                case P1ContentType.AllPluReportZ1:
                                    receipt = PluReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 1);
                                    break;

                                // The hourly Z1 case follows the same mode and level pattern as
                                // the PLU case above.
                                case P1ContentType.HourlyReportZ1:
                                    receipt = HourlyReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 1);
                                    break;

                                #endregion

                                #region Reports Z2

                                // Level 2 Z reports pass 2 as the last argument. This is the only
                                // difference from their Z1 counterparts.
                                case P1ContentType.AllPluReportZ2: // Report

                                    receipt = PluReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 2);
                                    break;

                                // Clerk Z2 is converted like the all-clerk Z2 report, with the
                                // same converter and the same arguments as ClerkReportZ2 further
                                // down.
                                case P1ContentType.AllClerkZ2Report: // Report
                                    receipt = AllClerkReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 2);
                                    break;

                                // Daily, latest and full EJ Z reports all map to Z mode with level
                                // 1.
                                case P1ContentType.DailyEJReportZ1:
                                    receipt = EjReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 1);
                                    break;

                                // The latest EJ Z1 report uses the same call as the daily EJ Z1
                                // case above.
                                case P1ContentType.LatestEJReportZ1:
                                    receipt = EjReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 1);
                              
                                    break;

                                // The full EJ Z1 report uses the same call again.
                                case P1ContentType.FullEJReportZ1:
                                    receipt = EjReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 1);
                                    break;

                                // AllDepartmentZ1 gets exactly the same conversion as
                                // AllDepartmentReportZ1 above.
                                case P1ContentType.AllDepartmentZ1:
                                    receipt = DepartmentReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 1);
                                    break;

                                #endregion

                                #region Programmings

                                // Setting types in this region all go to
                                // ProgrammingReceiptConverter with the group only. PluSetting is
                                // the one exception, with an extra receipt-number check.
                                case P1ContentType.ClerkSystemSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Clerk settings follow the same programming path as the clerk
                                // system setting.
                                case P1ContentType.ClerkSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Department group settings use the programming converter with no
                                // extra checks.
                                case P1ContentType.DepartmentGroupSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Department settings use the programming converter with no extra
                                // checks.
                                case P1ContentType.DepartmentSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // The braces only scope this case. The behaviour matches the other
                                // programming cases.
                                case P1ContentType.PluGroupSetting: // Programmierung
                                    {
                                        receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                        break;
                                    }

                                // A PLU setting group whose header carries receipt number 0 is
                                // skipped instead of converted.
                                case P1ContentType.PluSetting:
                                    if (receiptHeader.ReceiptNumber == 0)
                                    {
                            
                                        // Inside the switch, `continue` moves on to the next group
                                        // of the foreach. It bypasses the null check, header
                                        // assignment, buffer handling and sj.Add, so the group
                                        // leaves no trace in the journal or in the buffers.
                                        continue;
                                    }

                                    // PLU setting groups with a non-zero receipt number take the
                                    // normal programming path.
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Half-pint settings go to the programming converter with no extra
                                // checks.
                                case P1ContentType.HalfPintSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Link-PLU settings go to the programming converter with no extra
                                // checks.
                                case P1ContentType.LinkPluSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;
                               

                                // PLU/clerk report settings go to the programming converter with
                                // no extra checks.
                                case P1ContentType.PluClerkReportSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // In-store marketing settings go to the programming converter with
                                // no extra checks.
                                case P1ContentType.InStoreMarketingSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // General unit weight settings go to the programming converter
                                // with no extra checks.
                                case P1ContentType.GeneralUnitWeightSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Tax rate settings are converted as programming receipts. No tax
                                // handling happens in this file for them.
                                case P1ContentType.TaxrateSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Tax system settings go to the programming converter in the same
                                // way.
                                case P1ContentType.TaxSystemSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Payment function settings go to the programming converter with
                                // no extra checks.
                                case P1ContentType.PaymentFunctionSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Foreign currency settings go to the programming converter with
                                // no extra checks.
                                case P1ContentType.ForeignCurrencySetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                
                                // Charge and discount settings go to the programming converter
                                // with no extra checks.
                                case P1ContentType.ChargeDiscountSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // No-sale key settings go to the programming converter. The
                                // no-sale receipt itself has its own converter further down.
                                case P1ContentType.NoSaleKeySetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Store message settings go to the programming converter with no
                                // extra checks.
                                case P1ContentType.StoreMessageSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Tare key settings go to the programming converter with no extra
                                // checks.
                                case P1ContentType.TareKeySetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Advertising message settings go to the programming converter
                                // with no extra checks.
                                case P1ContentType.AdvertisingMessageSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);

                                    break;

                                // Equal payment message settings go to the programming converter.
                                // EqualPayment receipts themselves are in the ignored list.
                                case P1ContentType.EqualPaymentMessageSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Cooking message settings go to the programming converter.
                                // CookingMessage receipts themselves are in the ignored list.
                                case P1ContentType.CookingMessageSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Register number settings go to the programming converter with no
                                // extra checks.
                                case P1ContentType.RegisterNumberSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Date/time format settings go to the programming converter with
                                // no extra checks.
                                case P1ContentType.DateTimeFormatSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Date settings go to the programming converter with no extra
                                // checks.
                                case P1ContentType.DateSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Time settings go to the programming converter with no extra
                                // checks.
                                case P1ContentType.TimeSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Bottle return settings go to the programming converter.
                                // BottleReturnReceipt groups are ignored further down.
                                case P1ContentType.BottleReturnSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Combination report settings go to the programming converter.
                                // CombinationReport groups are ignored further down.
                                case P1ContentType.CombinationReportSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Drawer settings go to the programming converter. DrawerReport
                                // has its own converter further down.
                                case P1ContentType.DrawerSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Kitchen printer settings go to the programming converter with no
                                // extra checks.
                                case P1ContentType.KitchenPrinterSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Invoice number settings go to the programming converter with no
                                // extra checks.
                                case P1ContentType.InvoiceNumberSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Receipt print settings go to the programming converter with no
                                // extra checks.
                                case P1ContentType.ReceiptPrintSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Invoice print settings go to the programming converter with no
                                // extra checks.
                                case P1ContentType.InvoicePrintSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Order receipt print settings go to the programming converter.
                                // OrderReceipt groups are ignored further down.
                                case P1ContentType.OrderReceiptPrintSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Financial report print settings go to the programming converter
                                // with no extra checks.
                                case P1ContentType.FinancialReportPrintSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Receipt style settings go to the programming converter with no
                                // extra checks.
                                case P1ContentType.ReceiptStyleSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // General system settings go to the programming converter with no
                                // extra checks.
                                case P1ContentType.GeneralSystemSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Tracking settings go to the programming converter with no extra
                                // checks.
                                case P1ContentType.TrackingSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Report settings go to the programming converter with no extra
                                // checks.
                                case P1ContentType.ReportSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // System settings go to the programming converter.
                                // SystemProgramming groups are ignored further down.
                                case P1ContentType.SystemSetting: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                #endregion

                                #region Projects

                                // The four project types share one generic service conversion
                                // through case fall-through.
                                case P1ContentType.RAMAllocation: // Projekt
                                case P1ContentType.SDMaintenance: // Projekt
                                case P1ContentType.SecurityPasscodeZModeSetting: // Projekt
                                case P1ContentType.SecurityPasscodePRGModeSetting: // Projekt
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                #endregion

                                #region Service

                                // Number handling, condition clear and memory initialize share the
                                // generic service conversion.
                                case P1ContentType.NumberhandlingSetting:
                                case P1ContentType.ConditionClear:
                                case P1ContentType.MemoryInitialize: // Service

                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // SalesClear shares its converter with ResetTotal above.
                                case P1ContentType.SalesClear: // Service

                                    receipt = SalesClearReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Keyboard mapping types are generic service receipts.
                                case P1ContentType.KeyboardMapping: // Service

                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Department key mapping is a generic service receipt.
                                case P1ContentType.DepartmentKeyMapping: // Service

                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Pop-up PLU key mapping is a generic service receipt.
                                case P1ContentType.PopUpPluKeyMapping: // Service

                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Level 2 PLU key mapping is a generic service receipt.
                                case P1ContentType.PluKeyMappingLevel2: // Service

                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Level 3 PLU key mapping is a generic service receipt.
                                case P1ContentType.PluKeyMappingLevel3: // Service

                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Function key mappings are skipped when the header's receipt
                                // number is 0, in the same way as PluSetting.
                                case P1ContentType.FunctionKeyMapping: // Service
                                    if (receiptHeader.ReceiptNumber == 0)
                                    {
                                        // + 2000-?-0-KeyboardMapping_Funktion 74  gelöscht!

                                        continue;
                                    }

                                    // Function key mappings with a non-zero receipt number are
                                    // converted as service receipts.
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Pop-up mapping is a generic service receipt.
                                case P1ContentType.PopUpMapping: // Service

                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Port, caption, passcode, language and memory settings fall
                                // through to one service conversion.
                                case P1ContentType.ComportSetting:
                                case P1ContentType.ShortCaptionSetting:
                                case P1ContentType.LongCaptionSetting:
                                case P1ContentType.CalculationModePassCodeSetting: // Service
                                case P1ContentType.TrainingModePassCodeSetting:
                                case P1ContentType.LanguageSelection:
                                case P1ContentType.MemoryInitializeWithoutLanguage: // Service

                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;
                                #endregion

                                #region Tischbuchungen

                                // Converted with the table balance converter, but unlike
                                // TableBalanceReceipt this case does not update tableNumber. A
                                // following invoice with table 0 therefore still inherits the
                                // earlier balance's table.
                                case P1ContentType.TableBalanceChangedReceipt: // Tisch Balance Changed

                                    var tableChangedBalanceReceipt =
                                        TableBalanceConverter.Convert(ejallHeaderToContent);
                                    var tif = tableChangedBalanceReceipt.TableNumber;

                                    receipt = tableChangedBalanceReceipt;
                                    break;

                                // Table bookings update the shared tableNumber.
                                // DoTableReceiptHandling later buffers the receipt if it is a
                                // TableBalanceReceipt.
                                case P1ContentType.TableBalanceReceipt: // Tischbuchung

                                    var tableBalanceReceipt = TableBalanceConverter.Convert(ejallHeaderToContent);
                                    // Recorded before the invoice case reads it, so an invoice
                                    // that comes after this balance in group order can inherit
                                    // this table number.
                                    tableNumber = tableBalanceReceipt.TableNumber;

                                    receipt = tableBalanceReceipt;
                                    break;

                                case P1ContentType.TableInvoice: // Tischbuchung

                                    // TableInvoiceConverter fills TableNumber from the group. The
                                    // check below only covers a value of 0.
                                    var tableInvoice = TableInvoiceConverter.Convert(ejallHeaderToContent);

                                    // Only 0 is replaced. If no balance receipt has been seen yet,
                                    // tableNumber is still 0 and the invoice keeps 0.
                                    if (tableInvoice.TableNumber == 0)
                                    {
                                        tableInvoice.TableNumber = tableNumber;
                                    }

                                    // If the object is a TableInvoice, DoTableReceiptHandling uses
                                    // it to close out the buffered receipts with the same table
                                    // number.
                                    receipt = tableInvoice;
                                    break;

                                // ServiceTableReceipt is the alias for
                                // TableBalanceChangedConverter declared at the top of the file.
                                case P1ContentType.TableChangeReceipt: // Tisch Balance Changed

                                    receipt = ServiceTableReceipt.Convert(ejallHeaderToContent);
                                    break;
                                
                                #endregion

                                // No-sale receipts have their own converter. TrainingNoSale goes
                                // to the pay-in/pay-out converter instead.
                                case P1ContentType.NoSaleReceipt:
                                    receipt = NoSaleReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                #region Clerk


                                #region Umsätze

                                // Clerk X1 reports reuse the all-clerk report converter with X
                                // mode and level 1.
                                case P1ContentType.ClerkReportX1:
                                    receipt = AllClerkReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 1);
                                    break;
                                #endregion

                                // Sign-in and sign-out are the only conversions here that also
                                // receive the already built receiptHeader.
                                case P1ContentType.ClerkSignIn:
                                case P1ContentType.ClerkSignOut:

                                    receipt = ClerkSignInSignOutConverter.Convert(ejallHeaderToContent, receiptHeader);
                                    break;

                                #endregion

                                #region Training

                                // Training receipts choose between the pay-in/pay-out and direct
                                // registration converters, in the same way as RegistrationReceipt.
                                case P1ContentType.TrainingReceipt:
                                    CancelableReceipt dr3;
                                    if (ContainsPayinPayout(ejallHeaderToContent))
                                    {
                                        dr3 = PayInPayoutReceiptConverter.Convert(ejallHeaderToContent);
                                     
                                    }
                                    else
                                    {
                                        dr3 = DirectRegistrationReceiptConverter.Converter(ejallHeaderToContent, false);
                                    }

                                    // The header is shared by reference with the receipt once it
                                    // is attached below, so the flag set here is what the training
                                    // tax check reads.
                                    receiptHeader.IsTrainingReceipt = true;
                                    receipt = dr3;
                                    break;

                                // Training table balances are converted like normal ones but do
                                // not update tableNumber, so training data does not change the
                                // table number inherited by real invoices.
                                case P1ContentType.NewTableBalanceTraining:

                                    var tableBalanceTrainingReceipt =
                                        TableBalanceConverter.Convert(ejallHeaderToContent);

                                    receiptHeader.IsTrainingReceipt = true;
                                    receipt = tableBalanceTrainingReceipt;
                                    break;

                                // Same handling as NewTableBalanceTraining.
                                case P1ContentType.TrainingTableBlalance:

                                    var tableBalanceTrainingReceipt2 =
                                        TableBalanceConverter.Convert(ejallHeaderToContent);

                                    receiptHeader.IsTrainingReceipt = true;
                                    receipt = tableBalanceTrainingReceipt2;
                                    break;

                                // The training pay-in, pay-out, loan, pickup and no-sale types all
                                // use the pay-in/pay-out converter and only differ in the header
                                // flags.
                                case P1ContentType.TrainingPayin:
                                    receipt = PayInPayoutReceiptConverter.Convert(ejallHeaderToContent);
                                    receiptHeader.IsTrainingReceipt = true;
                                    break;

                                // Training pay-out uses the same converter and flag as training
                                // pay-in.
                                case P1ContentType.TrainingPayout:
                                    receipt = PayInPayoutReceiptConverter.Convert(ejallHeaderToContent);
                                    receiptHeader.IsTrainingReceipt = true;
                                    break;

                                // Training loan uses the same converter and flag as training
                                // pay-in.
                                case P1ContentType.TrainingLoan:
                                    receipt = PayInPayoutReceiptConverter.Convert(ejallHeaderToContent);
                                    receiptHeader.IsTrainingReceipt = true;
                                    break;

                                // Training pickup uses the same converter and flag as training
                                // pay-in.
                                case P1ContentType.TrainingPickup:
                                    receipt = PayInPayoutReceiptConverter.Convert(ejallHeaderToContent);
                                    receiptHeader.IsTrainingReceipt = true;
                                    break;

                                // Training no-sale uses the pay-in/pay-out converter, not
                                // NoSaleReceiptConverter.
                                case P1ContentType.TrainingNoSale:
                                    receipt = PayInPayoutReceiptConverter.Convert(ejallHeaderToContent);
                                    receiptHeader.IsTrainingReceipt = true;
                                    break;

                                // A training receipt copy is flagged both as training and as copy.
                                // The non-training ReceiptCopy type is in the ignored list.
                                case P1ContentType.TrainingReceiptCopy:
                                    receipt = PayInPayoutReceiptConverter.Convert(ejallHeaderToContent);
                                    receiptHeader.IsTrainingReceipt = true;
                                    receiptHeader.IsCopy = true;
                                    break;
                                
                                #endregion

                                #region Direktumsatz

                                // Regular sales receipts are converted directly. The partial flag
                                // is never passed as true here, unlike CancelReceipt.
                                case P1ContentType.RegistrationReceipt: // Registrierbeleg

                                    if (ContainsPayinPayout(ejallHeaderToContent))
                                    {
                                        // 1W tritt auch im Zusammenhang mit PayIn/PayOut auf
                                        receipt = PayInPayoutReceiptConverter.Convert(ejallHeaderToContent);
                                    }
                                    else
                                    {
                                        // Passing false tells the direct registration converter
                                        // that this is not a follow-up to buffered partial
                                        // receipts.
                                        receipt = DirectRegistrationReceiptConverter.Converter(ejallHeaderToContent, false);
                                    }
                                    break;
                                #endregion

                                #region Reports X2

                                // Department X1 reports use X mode and level 1. The X2 case below
                                // uses level 2.
                                case P1ContentType.AllDepartmentX1:
                                    receipt = DepartmentReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 1);
                                    break;
                                #endregion

                                #region Service

                                // COM port communication is a generic service receipt.
                                case P1ContentType.ComportCommunication: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                #endregion

                                #region Reports Z2

                                // The Z2 financial report differs from Z1 only in its level.
                                case P1ContentType.FinancialZ2Report: // Report
                                    receipt = FinancialReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 2);
                                    break;

                                #endregion

                                #region Programmings

                                // Produces the same call as the MoneyDeclarationReport case above.
                                case P1ContentType.MoneyDeclarationReportX1: // Report
                                    receipt = MoneyDeclarationReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 1);

                                    break;


                                // The generic Programming type is also a programming receipt.
                                case P1ContentType.Programming: // Programmierung
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                #endregion

                                #region Abfallbelegdruck

                                // The converter is named in full here because no using directive
                                // imports its class name.
                                case P1ContentType.WasteReceipt:
                                    receipt = Common_Journal.Converter.EjAll.SingleConverter.Registration.WasteReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                #endregion

                                #region Tabellenbuchung Aufteilung etc.

                                // Table split, add and change groups have their own converter.
                                case P1ContentType.TableSplitAddChange: 

                                    receipt = TableSplitConverter.Convert(ejallHeaderToContent);
                                    break;

                                #endregion

                                #region X-Reports

                                // X2 financial reports use X mode and level 2.
                                case P1ContentType.FinancialX2Report:
                                    receipt = FinancialReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 2);
                                    break;

                                // Hourly X2 reports use X mode and level 2.
                                case P1ContentType.HourlyReportX2:
                                    receipt = HourlyReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 2);
                                    break;

                                // PLU X2 reports use X mode and level 2.
                                case P1ContentType.AllPluReportX2: // Report
                                    receipt = PluReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 2);
                                    break;

                                #region Clerk

                                // Clerk X2 reports use the all-clerk converter with X mode and
                                // level 2.
                                case P1ContentType.ClerkReportX2:
                                    receipt = AllClerkReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 2);
                                    break;

                                #endregion Clerk


                                case P1ContentType.AllDepartmentX2:
                                    // This X2 classification is converted with level 2.
                                    receipt = DepartmentReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 2);
                                    break;

                                // The minimum stock report is converted in X mode at level 1.
                                case P1ContentType.MinimumStockReport:
                                    receipt = MinimumStockReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 1);
                                    break;

                                    #region Stock

                                // Stock reports use X1 here and Z1 further down.
                                case P1ContentType.StockX1Report:
                                    receipt = StockReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 1);
                                
                                    break;
                                    #endregion

                                // Day reports appear as X2 here and as Z2 further down, both at
                                // level 2.
                                case P1ContentType.DayX2Report:
                                    receipt = DayReportConverter.Convert(ejallHeaderToContent, ReportMode.X, 2);
                                    break;

                                #endregion

                                #region ReportCommunication

                              
                                // The not-found PLU report is converted as a service receipt, not
                                // through a report converter.
                                case P1ContentType.XNotFoundPluReport: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                #endregion

                                #region Programmierung

                                // Programming communication over COM is a generic service receipt.
                                case P1ContentType.ProgrammingCommunicationCom: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                #endregion

                                #region Reportkommunikation

                                // Start and end markers of report communication both become
                                // service receipts.
                                case P1ContentType.ReportCommunicationCom: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // The end marker of report communication is also a generic service
                                // receipt.
                                case P1ContentType.ReportCommunicationComEnd: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // SD card programming communication is a generic service receipt.
                                case P1ContentType.ProgrammingCommunicationSDCard: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // SD card report communication is a generic service receipt.
                                case P1ContentType.ReportCommunicationSDCard: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // EJALL groups become service receipts.
                                case P1ContentType.EJALL: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);

                                    break;

                                // Reports dumped to the SD card are generic service receipts.
                                case P1ContentType.ReportDumpedToSDCard: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Programming data loaded from the SD card is a generic service
                                // receipt.
                                case P1ContentType.ProgrammingDataLoadFromSDCard: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                #endregion

                                #region 2er Reports

                                // Hourly Z2 reports use Z mode and level 2.
                                case P1ContentType.HourlyReportZ2:
                                    receipt = HourlyReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 2);
                                    break;

                                // Clerk Z1 and Z2 reports use the all-clerk converter with Z mode.
                                case P1ContentType.ClerkReportZ1:
                                    receipt = AllClerkReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 1);
                                    break;

                                case P1ContentType.ClerkReportZ2:
                                    receipt = AllClerkReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 2);
                                    break;

                                // Department Z2 reports use Z mode and level 2.
                                case P1ContentType.AllDepartmentReportZ2:
                                    receipt = DepartmentReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 2);
                                    break;

                                    #region Stock

                                // Day Z2 reports use Z mode and level 2.
                                case P1ContentType.DayZ2Report:
                                    receipt = DayReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 2);
                                    break;

                              

                                // Stock Z1 reports use Z mode and level 1.
                                case P1ContentType.StockZ1Report:
                                    receipt = StockReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 1);
                                    break;

                                    #endregion

                                #endregion

                                #region Listendruck

                                // These header-line settings are converted by the programming
                                // converter, while PLU stock settings below go to the service
                                // converter.
                                case P1ContentType.GraphicalHeaderSetting: // Service
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);

                                    break;
                                // Financial report header lines use the programming converter.
                                case P1ContentType.FinancialReportHeaderLineSetting: // Service
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);

                                    break;
                                // Clerk report header lines use the programming converter.
                                case P1ContentType.ClerkReportHeaderLineSetting: // Service
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);

                                    break;
                             

                                // PLU stock settings use the service converter.
                                case P1ContentType.PluStockSetting: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);

                                    break;

                                #endregion

                                #region ReportCommunication

                                // The four COM port setting types share one service conversion
                                // through fall-through.
                                case P1ContentType.ComportSettingCom1:
                                case P1ContentType.ComportSettingCom2:
                                case P1ContentType.ComportSettingCom3:
                                case P1ContentType.ComportSettingCom4:
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;
                                #endregion

                                    #region CLASSIFICATION TO CHECK


                                // Macro programming groups become programming receipts.
                                case P1ContentType.MacroProgrammingReceipt:
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);

                                    break;

                                // Miscellaneous programming groups with receipt number 0 are
                                // skipped through `continue`, like PluSetting and
                                // FunctionKeyMapping.
                                case P1ContentType.MiscProgramming:

                                    if (receiptHeader.ReceiptNumber == 0)
                                    {
                                        // „Programmierung Automatische Artikelanlage“ immer dazu
                                        continue;
                                    }

                                    // Miscellaneous programming groups with a non-zero receipt
                                    // number become service receipts, not programming receipts.
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Memory allocation groups are service receipts.
                                // MemoryAllocationFailed groups are ignored further down.
                                case P1ContentType.MemoryAllocation: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Mix and match programming uses the programming converter.
                                case P1ContentType.MixAndMatchProgramming: // Service
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);

                                    break;
                                // NLU programming uses the programming converter.
                                case P1ContentType.NluProgramming: // Service
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);

                                    break;

                                // Rounding settings use the service converter, like the general
                                // NumberhandlingSetting case.
                                case P1ContentType.NumberhandlingSetting_Rounding: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);

                                    break;
                              
                                // Barcode programming uses the programming converter.
                                case P1ContentType.BarcodeProgramming: // Service
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // COM port scans are service receipts.
                                case P1ContentType.ComportScan: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Printer tests are service receipts.
                                case P1ContentType.PrinterTest: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Scanned PLU groups use the programming converter.
                                case P1ContentType.PluScanned: // Service
                                    receipt = ProgrammingReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Dallas reader tests are service receipts.
                                case P1ContentType.DallasReaderTest: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Hardware tests are service receipts.
                                case P1ContentType.HardwareTest: // Service
                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);
                                    break;


                                // Drawer reports are the only report conversion here that takes no
                                // mode or level.
                                case P1ContentType.DrawerReport: // Report
                                    receipt = DrawerReportConverter.Convert(ejallHeaderToContent);


                                    break;

                                // Additional info groups with receipt number 0 are skipped through
                                // `continue`. The others are converted as service receipts.
                                case P1ContentType.AdditionalInfoReceipt: // Service
                                    if (receiptHeader.ReceiptNumber == 0)
                                    {
                                        continue;
                                    }

                                    receipt = ServiceReceiptConverter.Convert(ejallHeaderToContent);

                                    break;


                                // A training Z1 financial report is converted like a normal Z1
                                // report and then flagged as training. Its taxes are cleared below
                                // only if the result is a TaxableReceipt.
                                case P1ContentType.FinancialZ1ReportTraining:
                                    receipt = FinancialReportConverter.Convert(ejallHeaderToContent, ReportMode.Z, 1);
                                    receiptHeader.IsTrainingReceipt = true;
                                    break;



                                // Payment type transfers have their own converter.
                                case P1ContentType.PaymentTypeTransfer:
                                    receipt = PaymentTypeTransferReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                // Unknown classifications still produce a receipt through the
                                // dedicated unknown-receipt converter, so their content is kept
                                // rather than dropped.
                                case P1ContentType.Unknown:

                                    // 2000 - 16087 - 0 - Machine code 14'Programming data load from SD card'
                                    receipt = UnknownReceiptConverter.Convert(ejallHeaderToContent);
                                    break;

                                #endregion
                                // Manager-mode table balances use the table-balance-changed
                                // converter, not TableBalanceConverter, so they never update
                                // tableNumber.
                                case P1ContentType.ManagerModeTableBalanceReceipt:
                                    receipt = ServiceTableReceipt.Convert(ejallHeaderToContent);

                                    break;
                                
                                // Following entries should never be assigned to a regular sales receipt
                                case P1ContentType.AllClerkReport:
                                // Every type listed from here down is recognised on purpose but
                                // produces no receipt. Listing them keeps them away from the
                                // default branch, which would throw.
                                case P1ContentType.SingleClerkReport:
                                case P1ContentType.ClerkPluReport:
                                case P1ContentType.PluMaintenance:
                                case P1ContentType.UrgentPluReport:
                                case P1ContentType.OpenTableOneClerkReport:
                                case P1ContentType.AllClerkGTReport:
                                case P1ContentType.AllDepartmentGTReport:
                                case P1ContentType.AllPluGTReport:
                                case P1ContentType.AllTrainingClerkGTReport:
                                case P1ContentType.ZoneClerkReport:
                                case P1ContentType.ZoneDepartmentReport:
                                case P1ContentType.ZonePluReport:
                                case P1ContentType.PluGroupGTReport:
                                case P1ContentType.CombinationReport:
                                case P1ContentType.SingleClerkReportZ1:
                                case P1ContentType.ClerkPluReportZ1:
                                case P1ContentType.UrgentPluZ1Report:
                                case P1ContentType.PluMaintenanceZ1:
                                case P1ContentType.AllTrainingClerkReportZ2:
                                case P1ContentType.AllTrainingClerkReportZ1:
                                case P1ContentType.OpenTableReportAllClerksZ1:
                                case P1ContentType.Programm2IXNOVIK:
                                case P1ContentType.ProgrammingDump:
                                case P1ContentType.PayinPayoutReceipt:
                                case P1ContentType.PayoutReceipt:
                                case P1ContentType.LoanReceipt:
                                case P1ContentType.PickupReceipt:
                                case P1ContentType.BottleReturnReceipt:
                                case P1ContentType.ReceiptCopy:
                                case P1ContentType.EqualPayment:
                                case P1ContentType.CookingMessage:
                                case P1ContentType.TrainingProforma:
                                case P1ContentType.TrainingTableInvoice:
                                case P1ContentType.TrainingTableChange:
                                case P1ContentType.TrainingTableSplit:
                                case P1ContentType.TrainingTableMerge:
                                case P1ContentType.TrainingBottleReturn:
                                case P1ContentType.TrainingEqualPayment:
                                case P1ContentType.TrainingCookingMessage:
                                case P1ContentType.AllTrainingClerkReportX1:
                                case P1ContentType.CheckSum:
                                case P1ContentType.TicketReceipt:
                                case P1ContentType.OrderReceipt:
                                case P1ContentType.CommandWithoutReceipt:
                                case P1ContentType.Initialization:
                                case P1ContentType.UnknownAdditionalInfo:
                                case P1ContentType.HeaderLineSetting:
                                case P1ContentType.DeletePlu:
                                case P1ContentType.MemoryAllocationFailed:
                                case P1ContentType.SystemProgramming:
                                case P1ContentType.ElectronicJournalProgrammingOption:
                                case P1ContentType.ECRIdentifier:
                                    // receipt stays null for all of the listed types, so the add
                                    // step below is skipped for them.
                                    break;

                                // Any P1ContentType value not named in a case ends up here.
                                default:
                                    // Throwing here aborts the whole conversion run, with no
                                    // receipts returned.
                                    throw new ArgumentOutOfRangeException();
                            }


                            // Only groups that produced a receipt reach the header, buffer and add
                            // steps.
                            if (receipt != null)
                            {
                                // The header is attached only after conversion. Flags set on
                                // receiptHeader inside the switch, such as IsTrainingReceipt and
                                // IsCopy, become visible on the receipt through this reference.
                                receipt.Header = receiptHeader;
                                // Partial-receipt handling runs first and may append positions and
                                // replace Taxes on a canceled partial receipt. Table handling and
                                // the training check then see that result.
                                DoPartialReceiptHandling(receipt, partialReceiptBuffer);

                                DoTableReceiptHandling(receipt, tableReceiptBuffer);

                                // Taxable training receipts have their Taxes set to null after
                                // both buffer steps, so training data carries no tax totals into
                                // the journal.
                                if (receipt.Header.IsTrainingReceipt &&
                                    receipt is TaxableReceipt)
                                {
                                    var afterTrainingReceipt = receipt as TaxableReceipt;
                                    if (afterTrainingReceipt != null)
                                    {
                                        afterTrainingReceipt.Taxes = null;
                                    }
                                }

                                // The receipt is added even while it is still held in the partial
                                // or table buffer. Later handling of those buffers changes the
                                // same objects already in the journal.
                                sj.Add(receipt);
                            }
                        }
                    }
                }
            }

            ReportProcessEnded();

            sj.SetMetadata();

            return sj;
        }

        private void DoTableReceiptHandling(AReceipt pReceipt, 
                                            TableReceiptList pTableReceiptBuffer)
        {
            if (pTableReceiptBuffer == null)
            {
                pTableReceiptBuffer = new TableReceiptList();
            }

            // For receipts that are not table receipts, the cast gives null and both `is` checks
            // below are false. Control then reaches the FinancialReport test, which checks
            // pReceipt itself.
            var tableReceipt = pReceipt as ATableReceipt;
            if (tableReceipt is TableBalanceReceipt)
            {
                // The balance receipt is held until an invoice for the same table or a financial
                // report settles it.
                pTableReceiptBuffer.Add(tableReceipt);

                var items = pTableReceiptBuffer.GetByTableNumber(tableReceipt.TableNumber);
                if (items != null)
                {
                    foreach (var item in items)
                    {
                        
                    }
                }
            }
            else if (tableReceipt is TableInvoice)
            {
                // The invoice is added first, so the lookup below returns it together with the
                // earlier receipts of its table.
                pTableReceiptBuffer.Add(tableReceipt);

                // GetByTableNumber uses the invoice's TableNumber, which may have been inherited
                // from tableNumber in the main loop.
                var items = pTableReceiptBuffer.GetByTableNumber(tableReceipt.TableNumber);
                if (items != null)
                {
                    foreach (var item in items)
                    {
                        // A reference comparison leaves out the invoice itself, so only the
                        // earlier receipts of the same table lose their taxes.
                        if (item != null && item != tableReceipt)
                        {
                            var tmpTableReceipt = item as ATableReceipt;
                            if (tmpTableReceipt != null)
                            {
                                // Taxes are nulled on the buffered objects, which are already in
                                // the journal, so the journal's receipts change too.
                                tmpTableReceipt.Taxes = null;
                            }
                        }
                    }
                    // Removes every buffered entry for this table, including the invoice, so a
                    // later invoice for the same table starts with an empty set.
                    pTableReceiptBuffer.RemoveByTableID(tableReceipt.TableNumber);
                }
            }
            else if (pReceipt is FinancialReport)
            {
                // Groups whatever is still buffered at the time of a financial report, which means
                // tables that were never invoiced.
                var grouped = pTableReceiptBuffer.GetGroupedByTableNumber();
                if (grouped != null)
                {
                    foreach (var bufer in grouped)
                    {
                        var items = bufer.Value;
                        // This condition is the same as Count >= 2. A table with a single buffered
                        // receipt keeps its taxes.
                        if (items != null && items.Count > 0 && items.Count != 1)
                        {
                            // All receipts except the last one lose their taxes. For example, with
                            // three buffered receipts for one table, indexes 0 and 1 are cleared
                            // and index 2 keeps its taxes.
                            for (int idx = 0; idx < items.Count - 1; idx++)
                            {
                                var item = items[idx];
                                // Only items that are TaxableReceipt have a Taxes property cleared
                                // here.
                                if (item is TaxableReceipt)
                                {
                                    var afterTrainingReceipt = item as TaxableReceipt;
                                    if (afterTrainingReceipt != null)
                                    {
                                        afterTrainingReceipt.Taxes = null;
                                    }
                                }
                            }
                        }
                    }
                }
                // The buffer is emptied at every financial report, so table receipts never carry
                // over past one.
                pTableReceiptBuffer.Clear();
            }
        }

        /// <summary>
        /// Collects partial receipts until one either has a payment or is canceled. Then it numbers
        /// all collected parts and empties the buffer. A canceled closing part also gets a total
        /// position over all parts, a row cancel of that total, and the aggregated reversed taxes
        /// of the earlier parts. Partial receipts without payment and not canceled stay buffered.
        /// While the buffer is not empty, a CancelReceipt without PayIn/PayOut content is converted
        /// with the partial flag set to true.
        /// </summary>
        private static void DoPartialReceiptHandling(AReceipt pReceipt,
                                                     List<PartialReceipt> pPartialReceiptBuffer)
        {
            // Einzellnes Teilbons
            var partialReceipt = pReceipt as PartialReceipt;
            // Receipts of any other type leave the buffer untouched.
            if (partialReceipt != null)
            {
                pPartialReceiptBuffer.Add(pReceipt as PartialReceipt);
            }

            // Handle empty partial receipts
            if (pPartialReceiptBuffer.Count > 0 && partialReceipt != null)
            {
                // The buffer is closed only by a part that has a payment or is canceled.
                if (partialReceipt.AnyPaymentDone() || partialReceipt.Canceled)
                {
                    if (partialReceipt.Canceled)
                    {
                        // The total includes the canceled receipt itself, because it was added to
                        // the buffer just above.
                        var totalPart = CreatePartialTotalFromReceipts(pPartialReceiptBuffer);

                        // Starts empty and collects the reversed taxes of the earlier parts,
                        // aggregated per tax ID.
                        var stornoTaxes = new TaxrateList();

                        // The upper bound Count - 1 leaves out the last entry, which is the
                        // current canceled receipt. For example, with buffer [P1, P2,
                        // P3-canceled], only P1 and P2 contribute reversed taxes.
                        for (int lastPartialReceiptIdx = 0; lastPartialReceiptIdx < pPartialReceiptBuffer.Count - 1; lastPartialReceiptIdx++)
                        {
                            var tmp = pPartialReceiptBuffer[lastPartialReceiptIdx];
                            // ReverseValues is applied to the new TaxrateList built from
                            // tmp.Taxes, which is then aggregated into stornoTaxes.
                            var revertedTaxes = new TaxrateList(tmp.Taxes);
                            revertedTaxes.ReverseValues();
                            stornoTaxes.AddOrAggregateByTaxID(revertedTaxes);
                        }

                        // The total is appended before the cancel row, so IndexOf below finds its
                        // position.
                        partialReceipt.Positions.Add(totalPart);

                        // CanceledPositionNumber is 1-based. If the receipt had 4 positions, the
                        // total sits at index 4 and the number is 5. Amount is the negated total,
                        // for example -15.50 for a total of 15.50.
                        var rowCancelPosition = new RowCancelPosition()
                                                {
                                                    CanceledPositionNumber =
                                                        partialReceipt.Positions.IndexOf(totalPart) + 1,
                                                    CanceledPositions =
                                                        new RegistrationReceiptPositionList()
                                                        {
                                                            totalPart
                                                        },
                                                    Amount = totalPart.Amount * -1,
                                                    PositionText = "Storno alle vorherigen Bons",
                                                    Taxrates = stornoTaxes
                                                };
                        // The canceled receipt's own taxes are replaced by the reversed taxes of
                        // the earlier parts.
                        partialReceipt.Taxes = stornoTaxes;

                        // The cancel row comes after the total position it refers to.
                        partialReceipt.Positions.Add(rowCancelPosition);
                    }

                    // Parts are numbered 1-based in buffer order. For example, three parts become
                    // 1/3, 2/3 and 3/3.
                    for (int cnt = 0; cnt < pPartialReceiptBuffer.Count; cnt++)
                    {
                        var receipt = pPartialReceiptBuffer[cnt];
                        if (receipt != null)
                        {
                            receipt.Part = cnt + 1;
                            receipt.TotalParts = pPartialReceiptBuffer.Count;
                        }
                    }

                    // Clearing here means the next partial receipt starts a new set, and
                    // CancelReceipt conversion stops passing the partial flag.
                    pPartialReceiptBuffer.Clear();
                }
            }
        }



        /// <summary>
        /// Sums the positions of all given partial receipts into one total position. GetTotalAmount
        /// is called with false. A null buffer, null receipts or null position lists add 0. For
        /// example, parts totalling 10.00 and 5.50 give an Amount of 15.50.
        /// </summary>
        private static PartialReceiptTotalPosition CreatePartialTotalFromReceipts(List<PartialReceipt> pPartialReceiptBuffer)
        {
            var tmpPartialReceiptTotalPosition = new PartialReceiptTotalPosition();

            // Uses decimal so money amounts add up without binary rounding.
            decimal amountCnt = 0;
            if (pPartialReceiptBuffer != null)
            {
                foreach (var partialReceipt in pPartialReceiptBuffer)
                {
                    if (partialReceipt != null &&
                        partialReceipt.Positions != null)
                    {
                        amountCnt += partialReceipt.Positions.GetTotalAmount(false);
                    }
                }
            }
            
            // Only Amount is set on the new position. Other fields keep their defaults.
            tmpPartialReceiptTotalPosition.Amount = amountCnt;

            return tmpPartialReceiptTotalPosition;
        }

        #region Helper Methods

        /// <summary>
        /// Tells the cancel, training and registration cases whether the group holds PayIn/PayOut
        /// content, which sends them to PayInPayoutReceiptConverter. A null content list counts as
        /// no PayIn/PayOut.
        /// </summary>
        private static bool ContainsPayinPayout(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            var getPayinPayouts = pHeaderContent.Value;

            if (getPayinPayouts != null)
            {
                // 1W tritt auch im Zusammenhang mit PayIn/PayOut auf
                return getPayinPayouts.ContainsContentType(P2ContentType.PayinPayOut);
            }

            return false;
        }

        /// <summary>
        /// Builds the receipt header from the group's header record: end date, receipt number, ECR
        /// number from content field 3, clerk number from content field 4 with an empty name, and
        /// the void-mode marker from the content records. A null header or null header content
        /// throws. Any exception while reading the fields makes the method return null, and the
        /// main loop then skips the group.
        /// </summary>
        private static ReceiptHeader EjAllHeaderToHeader(P1P2BasedRecord pHeader, 
                                                         IEnumerable<P1P2BasedRecord> pContent)
        {
            // Thrown outside the try block, so this exception reaches the caller instead of
            // turning into null.
            if (pHeader == null)
            {
                throw new ArgumentNullException(nameof(pHeader));
            }

            // Thrown outside the try block as well, so a header without content aborts the whole
            // conversion.
            if (pHeader.Content == null)
            {
                throw new ArgumentException("Header has no content");
            }

            ReceiptHeader tmpHeader;
            try
            {
                // GetVoidModeActive runs inside the try block. If pContent is null, the
                // NullReferenceException from its foreach is caught here as well.
                tmpHeader = (new ReceiptHeader()
                             {
                                 EndDateTime = pHeader.GetDate(),
                                 ReceiptNumber =
                                     pHeader.GetReceiptNumber(),
                                 ECRNumber =
                                     pHeader.Content.GetContentAsInt(3),
                                 ClerkInfo = new Clerk(pHeader.Content.GetContentAsInt(4), ""),
                                 VoidModeActive = GetVoidModeActive(pContent)
                             });
            }
            catch (Exception)
            {
                // The exception is discarded. The only sign of the failure is the skipped group.
                return null;
            }

            return tmpHeader;
        }

        /// <summary>
        /// Returns true at the first content record whose P2 content type is MarkerVoidMode. Null
        /// records and null classifications are passed over, and a list without the marker gives
        /// false.
        /// </summary>
        private static bool GetVoidModeActive(IEnumerable<P1P2BasedRecord> pContent)
        {
            // A null pContent throws on enumeration, which EjAllHeaderToHeader turns into a null
            // header.
            foreach (var cnt in pContent)
            {
                if (cnt != null)
                {
                    var classification = cnt.Classification;
                    if (classification != null && classification.ContentType == P2ContentType.MarkerVoidMode)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion
    }
}
