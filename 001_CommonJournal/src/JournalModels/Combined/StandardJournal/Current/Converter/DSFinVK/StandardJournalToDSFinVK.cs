/*
 * Converts a StandardJournal into a DSFinVK data set by grouping the journal's receipts under
 * their financial reports (cashpoint closings) and filling the DSFinVK tables closing by closing.
 * For each closing, Convert first builds the closing master row, the register row and the TSE
 * master and transaction rows. It then turns every receipt into a header row plus tax, position,
 * payment, business-case and table rows, all carrying that closing's keys. One receipt counter
 * runs across all closings to hand out BON_ID values, and building the register row also writes
 * the register id into the closing row, which later rows copy from it. Post-processing on the
 * container runs once after every closing has been handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Common_Journal.General.Enumerals;
using Common_Journal.General.ISO;
using Common_Journal.General.StatusReporting;
using Common_Journal.Helper.Converter;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Payment.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Helper;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonkopf_Ust;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonkopf_Ust.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Orte;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Orte.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_TSE;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Ust;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen.Row;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.CashregisterInfo;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.CashFlow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using Common_Journal.JournalModels.General.Security.BsiLog;
using Common_Journal.JournalModels.SecurityData.BSITar;
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using CytaNex.IF.LogMessageLink;
using CytaNex.LogMessages;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.Meta;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Helper;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.DSFinVK
{
    /// <summary>
    /// Maps StandardJournal objects to DSFinVK rows; apart from one constant it declares no fields,
    /// so every Convert call builds its own DSFinVK container and tables.
    /// </summary>
    public class StandardJournalToDSFinVK : AJournalConverter
    {
        /// <summary>
        /// Placeholder written into master-data columns when taxpayer info or register info is
        /// missing, so those columns still receive a value in that case.
        /// </summary>
        private const string NotExistsText = "not set!";

        /// <summary>
        /// Hands the DSFinVK 2.0.0 metadata and the StandardJournal metadata to the base converter;
        /// the base's TargetModel is later read to fill TAXONOMIE_VERSION on every closing row.
        /// </summary>
        public StandardJournalToDSFinVK() : base(DatamodelFactory.GetMetadataByType(FiscalDataModel.DSFinVK, "2.0.0"),
            DatamodelFactory.GetMetadataByType(FiscalDataModel.StandardJournal, ""))
        {
        }

        /// <summary>
        /// Convert input data model to target model.
        /// </summary>
        /// <param name="pPara">Conversion arguments.</param>
        /// <returns>Conversion result.</returns>
        public override ConversionResult Convert(ConversionParameter pPara)
        {
            // A null parameter object is rejected outright, while a source of the wrong type is
            // handled below by returning an empty result instead of throwing.
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }
            var ret = new ConversionResult(pPara);
            var journal = pPara.SourceModel as StandardJournal;
            // When the source model is not a StandardJournal, the result carries only the
            // parameters and ConvertedData stays unset.
            if (journal == null)
            {
                return ret;
            }
            // Ensure taxpayer info is set //
            if (journal.TaxpayerInfo == null)
            {
                // Writes an empty TaxpayerInfo onto the source journal itself, so the journal is
                // changed by conversion; afterwards the container and every closing row receive
                // this object instead of null.
                journal.TaxpayerInfo = new Common_Journal.General.TaxpayerInfo.TaxpayerInfo();
            }
            // Journal-wide default register info, taken once from the first
            // CashregisterInfoReceipt of the whole journal; closings without a register receipt of
            // their own fall back to it, and the loop never replaces it.
            RegisterInfo runningRegisterInfo = null;
            if (journal.Receipts != null)
            {
                // Take the first cashregister info receipt as RegisterInfo, if one exists //
                var cashregisterInfoReceipts =
                    journal.Receipts.GetByConcreteType(typeof(CashregisterInfoReceipt));
                if (cashregisterInfoReceipts != null && cashregisterInfoReceipts.Count > 0)
                {
                    runningRegisterInfo =
                        CashregisterInfoReceipt2RegisterInfo(cashregisterInfoReceipts.GetFirst() as CashregisterInfoReceipt);
                }
            }
            // The container's TaxpayerInfo is the same object that
            // FinancialReport2StammabschlussRow later reads name, tax id and address from.
            var dsFinVk = new Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.DSFinVK(){TaxpayerInfo = journal.TaxpayerInfo};

            // The tables are looked up once and reused for every closing; note that locationTable
            // holds the Stamm_Abschluss table and cashpointClosingTable the Stamm_Kassen table,
            // while the Stamm_Orte table is fetched separately inside the loop.
            var locationTable = dsFinVk.Tables.GetByTableType(typeof(StammAbschlussTable)) as StammAbschlussTable;
            var cashpointClosingTable = dsFinVk.Tables.GetByTableType(typeof(StammKassenTable)) as StammKassenTable;
            var transactionTable = dsFinVk.Tables.GetByTableType(typeof(BonKopfTable)) as BonKopfTable;
            var bonUstTable = dsFinVk.Tables.GetByTableType(typeof(Bonkopf_UstTable)) as Bonkopf_UstTable;
            var bonPositionTable = dsFinVk.Tables.GetByTableType(typeof(BonPosTable)) as BonPosTable;
            var bonKopfZahlartenTable = dsFinVk.Tables.GetByTableType(typeof(BonKopf_ZahlartenTable)) as BonKopf_ZahlartenTable;
            var bonKopfAbrKreisTable = dsFinVk.Tables.GetByTableType(typeof(BonKopf_AbrKreisTable)) as BonKopf_AbrKreisTable;
            var zZahlartTable = dsFinVk.Tables.GetByTableType(typeof(Z_ZahlartTable)) as Z_ZahlartTable;
            var zWahrungTable = dsFinVk.Tables.GetByTableType(typeof(Z_WahrungTable)) as Z_WahrungTable;
            var tseTransaktionenTable = dsFinVk.Tables.GetByTableType(typeof(TSETransaktionenTable)) as TSETransaktionenTable;
            var stammTSETable = dsFinVk.Tables.GetByTableType(typeof(StammTSETable)) as StammTSETable;
            // ConvertedData is set before any row is added, so the returned result also exposes
            // the rows of closings that completed before a later closing failed.
            ret.ConvertedData = dsFinVk;

            // Go through each cashpoint closing and subsequently match input and target //
            if (journal.Receipts != null)
            {
                // Group receipts by their cashpoint closings //
                var groupByFinancialReport = journal.Receipts.GroupByFinancialReport(1, true, true);
                if (groupByFinancialReport != null)
                {
                    // Take a start for the receipt number (will be incremented within each new receipt occuring) //
                    var runningRunningReceiptID = 1;
                    var progressCounter = 0;
                    var listLenght = groupByFinancialReport.Count;
                    foreach (var cashpointClosingGroup in groupByFinancialReport)
                    {
                        // Each closing is converted in its own try block; an exception is logged
                        // and the loop continues with the next closing, while rows already added
                        // for the failed closing remain and the BON_ID counter is not rewound.
                        try
                        {
                            // Percent uses the counter before the increment and the message uses
                            // it after: with 4 closings the first pass reports 0 and
                            // "cashpointClosing 1 / 4", the last pass 75 and "cashpointClosing 4 /
                            // 4".
                            Decimal percent = ((Decimal)(progressCounter++) / (Decimal)listLenght) * 100;
                            string msg = "cashpointClosing " + progressCounter + " / " + listLenght;
                            if (percent < 0)
                            {
                                percent = 1;
                            }
                            // Progress is only reported when the journal carries BaseData; without
                            // it the conversion runs silently.
                            if (journal.BaseData != null)
                            {
                                journal.BaseData.ConvertWorker.ReportProgress((int)percent, msg);
                            }
                            // The key is the financial report that closes this group and the value
                            // its receipts; the report supplies Z_NR and Z_ERSTELLUNG, which every
                            // row built below copies.
                            var cpcReport = cashpointClosingGroup.Key;
                            var receiptList = cashpointClosingGroup.Value;
                            // Convert Report to CPC-Daten //
                            var cashpointClosingRow =
                                FinancialReport2StammabschlussRow(cpcReport,
                                    journal.TaxpayerInfo,
                                    locationTable);
                            // Get RegisterInfo and convert into RegisterInfo //
                            var belongingRegisterInfo = runningRegisterInfo;
                            if (receiptList != null)
                            {
                                // The last CashregisterInfoReceipt inside this closing replaces
                                // the journal-wide default for this closing only; if the lookup
                                // throws, the exception is swallowed and the default stays in
                                // effect.
                                try
                                {
                                    var cashregisterInfoReceipt =
                                        receiptList.GetByConcreteType(typeof(CashregisterInfoReceipt)).GetLastReceipt() as CashregisterInfoReceipt;
                                    if (cashregisterInfoReceipt != null)
                                    {
                                        belongingRegisterInfo =
                                            CashregisterInfoReceipt2RegisterInfo(
                                                cashregisterInfoReceipt);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // The register serial becomes this closing's Z_KASSE_ID; "Unbekannt"
                            // is used when there is no register info or its serial is null or
                            // empty, so all rows of the closing still share one register key.
                            string serial = "Unbekannt";
                            if (belongingRegisterInfo != null &&
                                !string.IsNullOrEmpty(belongingRegisterInfo.Serial))
                            {
                                serial = belongingRegisterInfo.Serial;
                            }
                            // Besides building the Stamm_Kassen row, this call writes the serial
                            // into cashpointClosingRow.Z_KASSE_ID; it has to run before the
                            // location and receipt rows below, because those copy Z_KASSE_ID from
                            // the closing row.
                            var cashpointClosingRegisterInfoRow =
                                RegisterInfo2StammKassenRow(
                                    belongingRegisterInfo,
                                    cashpointClosingRow,
                                    serial,
                                    cashpointClosingTable);
                            // Convert SecData to CPCTSETransaktionen and CPCTSE //
                            FillSecurityTablesByCashpointClosing(stammTSETable,
                                                                 tseTransaktionenTable,
                                                                 cashpointClosingRow,
                                                                 cpcReport, journal, false);
                            // Add location //
                            var stammOrteTable =
                                dsFinVk.Tables.GetByTableType(typeof(Stamm_OrteTable)) as Stamm_OrteTable;
                            // The location row is only written when the container has a Stamm_Orte
                            // table; it copies address and keys from the closing row.
                            if (stammOrteTable != null)
                            {
                                CopyCpcLocation2LocationTable(cashpointClosingRow, stammOrteTable);
                            }
                            // Take row and merge into the DSFinVK-Container //
                            dsFinVk.AddRow(cashpointClosingRegisterInfoRow);
                            dsFinVk.AddRow(cashpointClosingRow);
                            var vatTable =
                                dsFinVk.Tables.GetByTableType(typeof(Stamm_UstTable)) as Stamm_UstTable;
                            // Sets up this closing's VAT definitions before any receipt is
                            // processed, since Taxrate2Taxrow resolves the UST_SCHLUESSEL of every
                            // position tax row through this same Stamm_Ust table.
                            vatTable.DefineAllRowsByCPC(cashpointClosingRow);
                            var vatOptionsTable =
                                dsFinVk.Tables.GetByTableType(typeof(BonPos_UstTable)) as BonPos_UstTable;
                            // Go through each receipt of this cashpoint closing and add the data into the correct rows //
                            if (receiptList != null)
                                foreach (var receipt in receiptList)
                                {
                                    // Null entries are skipped without using up a BON_ID, so
                                    // receipt ids stay consecutive.
                                    if (receipt != null)
                                    {
                                        var transactionRow = Receipt2BonKopfRow(receipt, cashpointClosingRow, transactionTable);
                                        // The BON_ID is assigned before the TSE link and before
                                        // any child row is built, because tax, position, payment
                                        // and table rows all copy BON_ID from transactionRow.
                                        transactionRow.BON_ID = runningRunningReceiptID++.ToString();
                                        var logInfo = receipt.Security as BsiLog;
                                        if (logInfo != null)
                                        {
                                            // Add Transaction //
                                            LogMessageLink pLastReceipt = logInfo.LogMessageLinkList.GetLast();
                                            // Only the last log link of the receipt is used: its
                                            // TSE serial selects this closing's Stamm_TSE row and
                                            // its signature counter picks the TSE transaction row
                                            // that receives this receipt's BON_ID; receipts
                                            // without a BsiLog or without links get no TSE link.
                                            if (pLastReceipt != null)
                                            {
                                                var stammTSERow =
                                                    stammTSETable.GetByCashpointClosingAndSerial(
                                                        cashpointClosingRow, pLastReceipt.TSESerial);
                                                tseTransaktionenTable.SetBonID(pLastReceipt.SignatureCounter, stammTSERow, transactionRow);
                                            }
                                        }
                                        dsFinVk.AddRow(transactionRow);
                                        // Taxable receipts get one Bonkopf_Ust row per entry in
                                        // their tax list, keyed to this receipt header.
                                        if (receipt is TaxableReceipt)
                                        {
                                            var taxableReceipt = receipt as TaxableReceipt;

                                            var vatDefinitions = dsFinVk.Tables.GetByTableType(typeof(Stamm_UstTable)) as Stamm_UstTable;

                                            foreach (var receiptTaxRow in Receipt2ReceiptTaxes(taxableReceipt, vatDefinitions, bonUstTable, transactionRow))
                                            {
                                                bonUstTable.AddRow(receiptTaxRow);
                                            }
                                        }
                                        // Receipts with positions produce position rows, position
                                        // tax rows, business-case totals and, for table receipts,
                                        // a billing-circle row, in that order.
                                        if (receipt is RegistrationReceiptWithPositions)
                                        {
                                            var registrationReceipt = receipt as RegistrationReceiptWithPositions;
                                            // Add registration receipt information //
                                            List<BonPosRow> ls = Receipt2PositionRows(registrationReceipt, transactionRow, bonPositionTable);
                                            foreach (var bonPosRow in ls)
                                            {
                                                dsFinVk.AddRow(bonPosRow);
                                            }
                                            Stamm_UstTable vatTable2 = dsFinVk.Tables.GetByTableType(typeof(Stamm_UstTable)) as Stamm_UstTable;
                                            // Position tax rows carry the same POS_ZEILE as their
                                            // position rows, which is how GetTaxesByPositionRow
                                            // below finds the tax rows of each position.
                                            List<BonPosUstRow> li2 = Receipt2BonposUstRows(registrationReceipt, transactionRow, vatTable2, vatOptionsTable);
                                            dsFinVk.AddRow(li2);
                                            var zGvTable =
                                                dsFinVk.Tables.GetByTableType(typeof(Z_GV_TypTable)) as Z_GV_TypTable;
                                            // Fill each Business Case //
                                            if (ls != null)
                                            {
                                                // Only positions whose receipt header has BON_TYP
                                                // equal to Beleg add to Z_GV_Typ; each of their
                                                // BonPos_Ust rows adds gross, net and tax to this
                                                // closing under the position's GV_TYP, GV_NAME, VAT
                                                // key and AGENTUR_ID. Example: one Beleg position
                                                // with tax rows of 10.00 and 5.00 gross contributes
                                                // both amounts to the same business case, each under
                                                // its own VAT key.
                                                foreach (var bonPosRow in ls)
                                                {
                                                    // Check out the type of the receipt for which the position should be added to the table //
                                                    if (transactionTable.GetRowByForeignKey(bonPosRow.Z_NR,
                                                        bonPosRow.Z_ERSTELLUNG, 
                                                        bonPosRow.Z_KASSE_ID,
                                                        bonPosRow.BON_ID).BON_TYP ==
                                                        BonTypEnum.Beleg.ToString())
                                                    {
                                                        // Default Case //
                                                        // Get corresponding BonPosUst //
                                                        var pUstRows = (dsFinVk.Tables.GetByTableType(typeof(BonPos_UstTable)) as BonPos_UstTable).
                                                            GetTaxesByPositionRow(bonPosRow);
                                                        if (pUstRows != null)
                                                        {
                                                            foreach (var ustRow in pUstRows)
                                                            {
                                                                var pGross = ustRow.GetGrossAmountAsDecimal();
                                                                var pNet = ustRow.GetNetAmountAsDecimal();
                                                                var pTax = ustRow.GetTaxAmountAsDecimal();

                                                                zGvTable.Add(bonPosRow.GV_TYP,
                                                                    bonPosRow.GV_NAME,
                                                                    pGross, pNet, pTax, cashpointClosingRow,
                                                                    ustRow.UST_SCHLUESSEL, bonPosRow.AGENTUR_ID);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // Table receipts additionally get a BonKopf_AbrKreis
                                            // row whose ABRECHNUNGSKREIS is the table number.
                                            if (receipt is ATableReceipt)
                                            {
                                                // For Table receipts also fill in Abrechnungskreis //
                                                BonKopf_AbrKreisRow bonKopfAbrKreisRow =
                                                    TableInvoice2AbrechungskreisRow(transactionRow,
                                                        receipt as ATableReceipt, bonKopfAbrKreisTable);
                                                dsFinVk.AddRow(bonKopfAbrKreisRow);
                                            }
                                        }
                                        // Payable receipts produce one payment row per payment
                                        // element plus an optional change row; the same list is
                                        // then summed into this closing's currency and
                                        // payment-type tables when those tables exist.
                                        if (receipt is PayableReceipt)
                                        {
                                            var payableReceipt = receipt as PayableReceipt;
                                            List<BonKopf_ZahlartRow> bonKopfZahlartenRow =
                                                Receipt2DataPaymentRows(
                                                    payableReceipt,
                                                    transactionRow,
                                                    cashpointClosingRow,
                                                    bonKopfZahlartenTable);
                                            dsFinVk.AddRow(bonKopfZahlartenRow, transactionRow);
                                            if (zWahrungTable != null)
                                            {
                                                zWahrungTable.Aggregate2CPC(cashpointClosingRow, bonKopfZahlartenRow);
                                            }
                                            if (zZahlartTable != null)
                                            {
                                                zZahlartTable.Aggregate2CPC(cashpointClosingRow,
                                                    bonKopfZahlartenRow);
                                            }
                                            // A payin/payout receipt gets one synthesized header
                                            // tax row: gross and net both hold the unformatted
                                            // ToString of the total payment including drawback,
                                            // tax is "0" and the key is "5"; the row carries the
                                            // four keys of transactionRow.
                                            if (receipt is PayinPayoutReceipt)
                                            {
                                                // Here synthesize the BonKopfUST table with the total drawback amount //
                                                var pBonkopfUstRow = new BonkopfUstRow(bonUstTable);
                                                string totalAmount = (payableReceipt.ReceiptPayment.GetTotalPaymentWithDrawback()).ToString();
                                                pBonkopfUstRow.BON_BRUTTO = totalAmount;
                                                pBonkopfUstRow.BON_ID = transactionRow.BON_ID;
                                                pBonkopfUstRow.BON_NETTO = totalAmount;
                                                pBonkopfUstRow.UST_SCHLUESSEL = "5";
                                                pBonkopfUstRow.BON_UST = "0";
                                                pBonkopfUstRow.Z_ERSTELLUNG = transactionRow.Z_ERSTELLUNG;
                                                pBonkopfUstRow.Z_KASSE_ID = transactionRow.Z_KASSE_ID;
                                                pBonkopfUstRow.Z_NR = transactionRow.Z_NR;
                                                bonUstTable.AddRow(pBonkopfUstRow);
                                            }
                                        }
                                    }
                                }
                            // After all receipts, the financial report itself becomes one more
                            // BonKopf row with the next BON_ID; unlike receipt headers it goes
                            // straight into the transaction table instead of through the
                            // container.
                            var pBonKopfRow = Receipt2BonKopfRow(cashpointClosingGroup.Key, cashpointClosingRow, transactionTable);
                            pBonKopfRow.BON_ID = runningRunningReceiptID++.ToString();
                            transactionTable.AddRow(pBonKopfRow);
                        }
                        catch (Exception e)
                        {
                            // Logging happens inside the loop, so one failing closing never stops
                            // the export of the others.
                            AStatusReportingComponent.Log.Error(e);
                        }
                    }
                }
            }
            // Do postprocessing in order to assure file validity (e.g. ZS_TYP etc.) //
            dsFinVk.DoPostProcessing();

            // Done //
            return ret;
        }

        /// <summary>
        /// Adds the TSE master rows first and the TSE transactions second; the order matters
        /// because each transaction row looks up its TSE row in pStammTSETable. Nothing is written
        /// when no source journal is given.
        /// </summary>
        private void FillSecurityTablesByCashpointClosing(StammTSETable pStammTSETable, TSETransaktionenTable pTSETransaktionenTable, StammabschlussRow pCpcRow, FinancialReport pReport, StandardJournal pSourceJournal, bool pUseOriginalSecurity = false)
        {
            if (pSourceJournal == null)
            {
                return;
            }
            AddStammTSERows(pReport, pCpcRow, pStammTSETable, pSourceJournal.AvailableSecurity);
            FillTSETransactionByCashpointClosing(pReport, pSourceJournal.AvailableSecurity, pTSETransaktionenTable, pCpcRow, pStammTSETable, pUseOriginalSecurity);
        }

        private void FillTSETransactionByCashpointClosing(FinancialReport pReport, SecurityDataModelList pSourceJournalAvailableSecurity, TSETransaktionenTable pTSETransaktionenTable, StammabschlussRow pCpcRow, StammTSETable pStammTSETable, bool pUseOriginalSecurity = false)
        {
            // The report's log links are only used when pUseOriginalSecurity is true and the
            // journal has security data; in the other branch they are ignored.
            LogMessageLinkList linkList = pReport.GetLogMessageLinks();
            LogMessages pLogMessages;
            if (pUseOriginalSecurity && pSourceJournalAvailableSecurity != null)
            {
                pLogMessages = pSourceJournalAvailableSecurity.ResolveLogMessageLinks2LogMessages(linkList);
            }
            else
            {
                // Without original security, the log messages are rebuilt from the validation text
                // of the receipts contained in the report.
                pLogMessages = pReport.ContainingReceipts.AllValidationTextToLogMessages(true);
            }
            
            LogMessages transactions = pLogMessages.GetTransactions();
            // A closing without any transaction log messages simply gets no TSE_Transaktionen
            // rows; the TSE master rows added before remain.
            if (transactions == null)
            {
                // Do nothing, due to lack of safety information //
                return;
            }
            List<TSETransaktionenRow> aggregate2CpcList = LogMessagesToTransactionRows(transactions, pTSETransaktionenTable, pCpcRow, pStammTSETable);
            pTSETransaktionenTable.AddRows(aggregate2CpcList);
        }

        /// <summary>
        /// Adds one Stamm_TSE row per TSE serial found in the report, numbering TSE_ID from 1 in
        /// the order GetAllTSESerials returns them, so the same device can receive different
        /// TSE_IDs in different closings. Certificate data is attached only when the journal's
        /// security list holds an entry for that serial.
        /// </summary>
        private void AddStammTSERows(FinancialReport pReport, StammabschlussRow pCpcRow, StammTSETable pStammTSETable, SecurityDataModelList pAvailableSecurity)
        {
            var tseSerials =
                pReport.GetAllTSESerials();
            int tseCounter = 0;
            foreach (var tSeSerial in tseSerials)
            {
                X509Certificate2 cert = null;
                if (pAvailableSecurity != null)
                {
                    cert = GetCertificateBySerial(tSeSerial, pAvailableSecurity);
                }
                AddStammTSERows(tSeSerial, cert, ++tseCounter, pCpcRow, pStammTSETable);
            }
        }
        
        private static X509Certificate2 GetCertificateBySerial(string pSerial, SecurityDataModelList pSourceJournalAvailableSecurity)
        {
            // When several security entries share the serial, the first one's certificate is used;
            // no matching entry yields null, and the TSE row is then built without certificate
            // fields.
            var asd = (pSourceJournalAvailableSecurity.GetSecurityBySerial(pSerial)).FirstOrDefault();
            if (asd == null)
            {
                return null;
            }
            return asd.GetCertificate();
        }

        /// <summary>
        /// Convert a set of log messages to TSETransaktionenRows.
        /// </summary>
        /// <param name="pTransactions">Source log messages.</param>
        /// <param name="pBelongsToCPC">CPC to which the log messages belong.</param>
        /// <param name="pOwnerTable">My owner table.</param>
        /// <param name="pStammTSETable">Stamm TSE Table.</param>
        /// <returns>Resultlist.</returns>
        private List<TSETransaktionenRow> LogMessagesToTransactionRows(LogMessages pTransactions,
             TSETransaktionenTable pOwnerTable, StammabschlussRow pBelongsToCPC, StammTSETable pStammTSETable)
        {
            // One row per transaction ID: the finish message is preferred for locating the TSE
            // row, with the start message as fallback, and both messages are passed on so start
            // and end times can be filled.
            var ret = new List<TSETransaktionenRow>();
            var grouping = pTransactions.GroupByTransactionID();
            if (grouping != null)
            {
                foreach (var keyValuePair in grouping)
                {
                    var transactionMessages = keyValuePair.Value;
                    var finishTransaction = transactionMessages.GetFirstFinishTransactionMessage();
                    var startTransaction = transactionMessages.GetFirstStartTransactionMessage();
                    var logMessage = finishTransaction ?? startTransaction;
                    // Grab STammTSERow //
                    var belongsToTSERow =
                        pStammTSETable.GetRowByLogMessageAndReportID(pBelongsToCPC.Z_NR, logMessage);
                    var transactionRow =
                        LogMessageToTransactionRow(
                            finishTransaction,
                            startTransaction,
                            pOwnerTable,
                            pBelongsToCPC,
                            belongsToTSERow);
                    ret.Add(transactionRow);
                }
            }
            return ret;
        }

        /// <summary>
        /// Convert a LogMessage to a TSETransactionRow.
        /// </summary>
        /// <param name="pFinishTransaction">Finish transaction message.</param>
        /// <param name="pStartTransaction">Start transaction message.</param>
        /// <param name="pOwnerTable">My owner table.</param>
        /// <param name="pBelongsToCPC">CPC to whom this row belongs.</param>
        /// <param name="pBelongsToTSE">TSE to whom this row belongs.</param>
        /// <returns>Transaction row. Null in case of error.</returns>
        private TSETransaktionenRow LogMessageToTransactionRow(LogMessage pFinishTransaction, LogMessage pStartTransaction, TSETransaktionenTable pOwnerTable, 
            StammabschlussRow pBelongsToCPC, StammTSERow pBelongsToTSE)
        {
            // Both need to be non-null //
            if (pFinishTransaction == null)
            {
                return null;
            }
            if (pBelongsToTSE == null)
            {
                return null;
            }
            // The finish message supplies transaction number, process type, process data, end
            // time, signature counter and signature; the start message only contributes the start
            // time. Without a finish message or a TSE row the method returns null before reaching
            // this point.
            var ret = new TSETransaktionenRow(pOwnerTable);
            var transactionData = pFinishTransaction.GetTransactionData();
            ret.TSE_TANR = transactionData.TransactionID.ToString();
            ret.TSE_TA_VORGANGSART = transactionData.ProcessDataType.ToProcessTypeString();
            // Process data is serialized per kind, invoice data or order data; any other kind
            // leaves an empty string, and when ProcessData is null TSE_VORGANGSDATEN is not set at
            // all.
            if (transactionData.ProcessData != null)
            {
                var processProcessDataStringConverter = new ProcessProcessDataStringConverter();
                var processData = "";
                if (transactionData.ProcessData is InvoiceProcessData)
                {
                    processData = processProcessDataStringConverter.ConvertInvoiceData(transactionData.ProcessData as InvoiceProcessData);
                }
                else if (transactionData.ProcessData is ProcessDataOrderReceipt)
                {
                    processData =
                        processProcessDataStringConverter.ConvertOrderingData(
                            transactionData.ProcessData as
                                ProcessDataOrderReceipt);
                }
                ret.TSE_VORGANGSDATEN = processData;
            }
            // Finishing action //
            if (pFinishTransaction.ProtocolData != null)
            {
                // End time and signature counter are both taken from the finish message's protocol
                // data, so they are set together or not at all.
                DateTime finishedTransaction = pFinishTransaction.ProtocolData.LogTime;
                ret.TSE_TA_ENDE = finishedTransaction.ToDSFinVKDate(
                    DSFinVKDateFormat.TSEDate);
                ret.TSE_TA_SIGZ =
                    pFinishTransaction.ProtocolData.SignatureCounter.ToString();
            }
            // The raw signature bytes of the finish message are stored Base64-encoded.
            ret.TSE_TA_SIG =
                pFinishTransaction.Signature.SignatureValue.ToBase64String();
            // Add a start //
            if (pStartTransaction != null && pStartTransaction.ProtocolData != null)
            {
                DateTime startedTransaction = pStartTransaction.ProtocolData.LogTime;
                ret.TSE_TA_START =
                    startedTransaction.ToDSFinVKDate(
                        DSFinVKDateFormat.TSEDate);
            }
            // TSE_ID links the transaction to the Stamm_TSE row of this closing, and the closing
            // keys tie it to the same Z_NR as all other rows.
            ret.TSE_ID = pBelongsToTSE.TSE_ID;
            ret.SetCashpointClosingKeys(pBelongsToCPC);
            // Done //
            return ret;
        }
        /// <summary>
        /// Builds one Bonkopf_Ust row per tax entry of the receipt; amounts are formatted with F2,
        /// giving two decimals with the current culture's separator, so 7.5 becomes "7.50".
        /// UST_SCHLUESSEL is the entry's own TaxID.
        /// </summary>
        private static IEnumerable<BonkopfUstRow> Receipt2ReceiptTaxes(TaxableReceipt pAsTaxable, Stamm_UstTable pVatDefinitions, Bonkopf_UstTable pOwnerTable,
            BonkopfRow pBelongs2Receipt)
        {
            List<BonkopfUstRow> ret = new List<BonkopfUstRow>();
            // A null receipt or a receipt without a tax list yields an empty list, so the caller
            // adds nothing.
            if (pAsTaxable != null && pAsTaxable.Taxes != null)
                foreach (var registrationReceiptTaxRate in pAsTaxable.Taxes)
                {
                    BonkopfUstRow row = new BonkopfUstRow(pOwnerTable)
                    {
                        BON_BRUTTO = registrationReceiptTaxRate.GrossAmount.ToString(@"F2"),
                        BON_NETTO = registrationReceiptTaxRate.NetAmount.ToString(@"F2"),
                        BON_UST = registrationReceiptTaxRate.TaxAmount.ToString(@"F2"),
                        UST_SCHLUESSEL = registrationReceiptTaxRate.TaxID.ToString()
                    };
                    // Add necessary FK //
                    if (pBelongs2Receipt != null)
                    {
                        row.Z_ERSTELLUNG = pBelongs2Receipt.Z_ERSTELLUNG;
                        row.Z_KASSE_ID = pBelongs2Receipt.Z_KASSE_ID;
                        row.Z_NR = pBelongs2Receipt.Z_NR;
                        row.BON_ID = pBelongs2Receipt.BON_ID;
                    }
                    ret.Add(row);
                }
            // Done //
            return ret;
        }

        /// <summary>
        /// Numbers security entries from 1 in list order; the counter advances for every entry,
        /// including those the inner overload skips, so for [BsiTar, other, BsiTar] the rows get
        /// TSE_ID "1" and "3".
        /// </summary>
        private void AddStammTSERows(SecurityDataModelList pSec, 
            StammabschlussRow pCpcRow, StammTSETable pOwnerTable)
        {
            var counter = 1;
            foreach (var sec in pSec)
            {
                AddStammTSERows(sec, counter, pCpcRow, pOwnerTable);
                counter++;
            }
        }

        private void AddStammTSERows(ASecurityDataModel pSec, int pTSEID, StammabschlussRow pCpcRow,
            StammTSETable pOwnerTable)
        {
            // Only BsiTar security data can yield a TSE row; any other kind is skipped without
            // adding one.
            var bsitar = pSec as BsiTar;
            if (bsitar == null)
            {
                return;
            }
            // The serial comes from the archive's data producer and the certificate from the first
            // certificate in the archive, when one is present.
            var tseSerial = bsitar.GetDataProducer().Serial;
            X509Certificate2 cert = null;
            if (bsitar.Certificates != null)
            {
                cert = bsitar.Certificates.GetFirstCertificate();
            }
            AddStammTSERows(tseSerial, cert, pTSEID, pCpcRow, pOwnerTable);
        }

        private void AddStammTSERows(string pTSEserial, X509Certificate2 pCert, int pTSEID, StammabschlussRow pCpcRow,
            StammTSETable pOwnerTable)
        {
            // The closing keys are set first so the TSE row belongs to the same Z_NR and
            // Z_ERSTELLUNG as the closing row.
            var row = new StammTSERow(pOwnerTable);
            row.SetCashpointClosingKeys(pCpcRow);
            // The serial is passed in as a hexadecimal string and stored in Base64 form.
            row.TSE_SERIAL =
                ConvertHelper.HexadecimalStringToBase64String(pTSEserial);
            row.TSE_ID = pTSEID.ToString();
            row.TSE_PD_ENCODING = ProcessDataEncodingEnum.UTF_8.EnumToString();
            if (pCert != null)
            {
                // Public key, certificate strings and signature algorithm are only filled when a
                // certificate is available; otherwise these columns stay unset.
                row.TSE_PUBLIC_KEY =
                    ConvertHelper.ByteArrayToHexadecimalBase64String(pCert.PublicKey.EncodedKeyValue.RawData);
                var certStrings =
                    pCert.RawData.CreateCertificateStrings();
                // Only the first two certificate strings are stored, in TSE_ZERTIFIKAT_I and
                // TSE_ZERTIFIKAT_II; further strings are dropped, and a single string leaves the
                // second column unset.
                for (int i = 0; i < certStrings.Count; i++)
                {
                    var certString = certStrings[i];
                    if (i == 0)
                    {
                        row.TSE_ZERTIFIKAT_I = certString;
                    }
                    else if (i == 1)
                    {
                        row.TSE_ZERTIFIKAT_II = certString;
                    }
                }
                // The signature algorithm is derived from the certificate's key algorithm object
                // identifier.
                SignatureAlgorithm algo = pCert.GetKeyAlgorithm().ObjectIDToAlgo();
                row.TSE_SIG_ALGO = algo.EnumToString();
            }
            // The time format is written as utcTime for every TSE row, with or without a
            // certificate.
            row.TSE_ZEITFORMAT = TimeFormat.utcTime.ToString();
            pOwnerTable.AddRow(row);
        }

        /// <summary>
        /// Copies the closing's address and its three keys into a Stamm_Orte row; it must run after
        /// Z_KASSE_ID has been written into the closing row, and a null table or row adds nothing.
        /// </summary>
        private void CopyCpcLocation2LocationTable(StammabschlussRow pCpcRow, Stamm_OrteTable pLocationTable)
        {
            if (pLocationTable == null)
            {
                return;
            }
            if (pCpcRow == null)
            {
                return;
            }
            var locationRow = new StammOrteRow(pLocationTable)
            {
                LOC_LAND = pCpcRow.LAND,
                LOC_NAME = pCpcRow.NAME,
                LOC_PLZ = pCpcRow.PLZ,
                LOC_STRASSE = pCpcRow.STRASSE,
                LOC_ORT = pCpcRow.ORT,
                LOC_USTID = pCpcRow.USTID,
                Z_KASSE_ID = pCpcRow.Z_KASSE_ID,
                Z_ERSTELLUNG = pCpcRow.Z_ERSTELLUNG,
                Z_NR = pCpcRow.Z_NR
            };
            pLocationTable.AddRow(locationRow);
        }

        /// <summary>
        /// Starts from a RegisterInfo with an unknown manufacturer and version "0.0.0" and overlays
        /// the receipt's data; a null receipt returns these defaults, and SoftwareName is always
        /// "Firmware" when a receipt is given.
        /// </summary>
        private static RegisterInfo CashregisterInfoReceipt2RegisterInfo(CashregisterInfoReceipt pCashregisterInfoReceipt)
        {
            var ret = new RegisterInfo(Manufacturer.Unknown.ToString(), "0.0.0");
            if (pCashregisterInfoReceipt != null)
            {
                ret.CashregisterModel = pCashregisterInfoReceipt.CashregisterModel;
                ret.SoftwareName = "Firmware";
                ret.TaxID = pCashregisterInfoReceipt.TaxID;
                ret.KeyboardType = pCashregisterInfoReceipt.KeyboardKeyType;
                // An empty or null brand keeps the unknown-manufacturer default instead of
                // blanking it.
                if (!string.IsNullOrEmpty(pCashregisterInfoReceipt.Brand))
                {
                    ret.Manufacturer = pCashregisterInfoReceipt.Brand;
                }
                // The serial is copied even when null or empty; Convert then substitutes
                // "Unbekannt" as the register id.
                ret.Serial = pCashregisterInfoReceipt.ECRSerial;
                if (pCashregisterInfoReceipt.SoftwareVersion != null)
                {
                    ret.SoftwareVersion = pCashregisterInfoReceipt.SoftwareVersion;
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds the billing-circle row of a table receipt from the receipt header's four keys and
        /// the table number; both the header row and the table receipt are required and null
        /// throws.
        /// </summary>
        public BonKopf_AbrKreisRow TableInvoice2AbrechungskreisRow(BonkopfRow pBonKopf,
            ATableReceipt pTableInvoice, BonKopf_AbrKreisTable pTable)
        {
            if (pBonKopf == null)
            {
                throw new ArgumentNullException();
            }
            if (pTableInvoice == null)
            {
                throw new ArgumentNullException();
            }
            var ret = new BonKopf_AbrKreisRow(pTable);
            ret.Z_ERSTELLUNG = pBonKopf.Z_ERSTELLUNG;
            ret.BON_ID = pBonKopf.BON_ID;
            ret.Z_KASSE_ID = pBonKopf.Z_KASSE_ID;
            ret.Z_NR = pBonKopf.Z_NR;
            ret.ABRECHNUNGSKREIS = pTableInvoice.TableNumber.ToString();
            return ret;
        }

        /// <summary>
        /// Builds the closing master row from the report and the taxpayer data; it is called before
        /// the register row, so Z_KASSE_ID is still unset here and is written later by
        /// RegisterInfo2StammKassenRow.
        /// </summary>
        private StammabschlussRow FinancialReport2StammabschlussRow(FinancialReport pFinancialReport, Common_Journal.General.TaxpayerInfo.TaxpayerInfo pJournalTaxpayerInfo, AIDEADescriptionTable pCPCTable)
        {
            if (pFinancialReport == null)
            {
                throw new ArgumentNullException();
            }
            var ret = new StammabschlussRow(pCPCTable);
            if (pFinancialReport.Header != null)
            {
                // Z_ERSTELLUNG is left unset when the report has no header; every child row copies
                // this value as part of its key.
                ret.Z_ERSTELLUNG = pFinancialReport.Header.DateTime.ToString(DSFinVKTimeFormats.Normal);
            }
            if (pFinancialReport.ContainingReceipts != null)
            {
                // The receipt number range of the closing comes from the report's contained
                // receipts.
                ret.Z_ENDE_ID = pFinancialReport.ContainingReceipts.ReceiptNumberUntil.ToString();
                ret.Z_START_ID = pFinancialReport.ContainingReceipts.ReceiptNumberFrom.ToString();
                // Sums every aggregated payment and, separately, the cash ones: payments of 50.00
                // cash and 30.00 card give Z_SE_ZAHLUNGEN 80.00 and Z_SE_BARZAHLUNGEN 50.00; with
                // no payments both are written as 0.
                var totalPayments = pFinancialReport.ContainingReceipts.GetAggregatedPaymentByCashflowType(false);
                decimal payments = 0;
                decimal payments_cash = 0;
                if (totalPayments != null && totalPayments.Elements != null)
                {
                    foreach (var paymentElement in totalPayments.Elements)
                    {
                        payments += paymentElement.Amount;
                        if (paymentElement.CashflowType == IDEADescriptionStandard.Tables.Cashflow.CashFlowType.Cash)
                        {
                            payments_cash += paymentElement.Amount;
                        }
                    }
                }
                ret.SetPropertyByName("Z_SE_ZAHLUNGEN", payments);
                ret.SetPropertyByName("Z_SE_BARZAHLUNGEN", payments_cash);
            }
            // TAXONOMIE_VERSION is only written when the base converter has a target model.
            if (TargetModel != null)
            {
                ret.TAXONOMIE_VERSION =
                    TargetModel.GetVersionAsString();
            }
            // Address fields are only filled when the taxpayer info has an address; without one
            // they stay unset rather than receiving the placeholder.
            if (pJournalTaxpayerInfo != null)
            {
                ret.NAME = pJournalTaxpayerInfo.Name;
                ret.STNR = pJournalTaxpayerInfo.TaxpayerID;
                ret.USTID = pJournalTaxpayerInfo.TaxpayerID;
                if (pJournalTaxpayerInfo.Adress != null)
                {
                    ret.ORT = pJournalTaxpayerInfo.Adress.City;
                    ret.PLZ = pJournalTaxpayerInfo.Adress.PostalCode;
                    ret.STRASSE = pJournalTaxpayerInfo.Adress.Street;
                    ret.LAND = pJournalTaxpayerInfo.Adress.CountryCodeAsEnum.ToString();
                }
            }
            else
            {
                ret.NAME = NotExistsText;
                ret.STNR = NotExistsText;
                ret.ORT = NotExistsText;
                ret.PLZ = NotExistsText;
                ret.STRASSE = NotExistsText;
                ret.LAND = NotExistsText;
                ret.USTID = NotExistsText;
            }
            // Z_NR is the report id; it is the main key that position, payment, tax, TSE and
            // register rows copy from this row.
            ret.Z_NR = pFinancialReport.ReportID.ToString();
            return ret;
        }

        /// <summary>
        /// Builds one payment row per payment element, followed by one extra "Rückgeld" row when
        /// the drawback is not zero: two elements with a drawback of 7.70 yield three rows. All
        /// three arguments are required and null throws.
        /// </summary>
        private static List<BonKopf_ZahlartRow> Receipt2DataPaymentRows(PayableReceipt pReceipt, BonkopfRow pBonKopf, StammabschlussRow pBelongsToAbschluss,
            BonKopf_ZahlartenTable pTable)
        {
            if (pReceipt == null)
            {
                throw new ArgumentNullException(@"pReceipt");
            }
            if (pBonKopf == null)
            {
                throw new ArgumentNullException(@"pBonKopf");
            }
            if (pBelongsToAbschluss == null)
            {
                throw new ArgumentNullException(@"pBelongsToAbschluss");
            }
            var ret = new List<BonKopf_ZahlartRow>();
            if (pReceipt.ReceiptPayment != null && pReceipt.ReceiptPayment.Elements != null)
            {
                foreach (var paymentElement in pReceipt.ReceiptPayment.Elements)
                {
                    var paymentRow = PaymentElement2PaymentRow(paymentElement, pBelongsToAbschluss.Z_NR, pBonKopf.BON_ID, pTable);
                    ret.Add(paymentRow);
                }
                // The change row is typed as cash in EUR, with the drawback amount used as both
                // base and payment currency amount; a drawback of exactly zero adds no row.
                if (pReceipt.ReceiptPayment.Drawback != 0)
                {
                    // Add the drawback amount as own entity within DSFinVK //
                    var drawbackRow = new BonKopf_ZahlartRow(pTable);
                    drawbackRow.BON_ID = pBonKopf.BON_ID;
                    drawbackRow.ZAHLART_NAME = "Rückgeld";
                    drawbackRow.ZAHLART_TYP = ZahlartTyp.Bar.ToString();
                    drawbackRow.Z_NR = pBelongsToAbschluss.Z_NR;
                    drawbackRow.ZAHLWAEH_CODE = CurrencyCode.EUR.ToString();
                    drawbackRow.SetPropertyByName("BASISWAEH_BETRAG", pReceipt.ReceiptPayment.Drawback);
                    drawbackRow.SetPropertyByName("ZAHLWAEH_BETRAG", pReceipt.ReceiptPayment.Drawback);
                    ret.Add(drawbackRow);
                }
            }
            return ret;
        }

        /// <summary>
        /// Maps one payment element to a row; the base amount is the element amount and, for
        /// non-foreign elements, the payment currency is EUR with the same amount.
        /// </summary>
        private static BonKopf_ZahlartRow PaymentElement2PaymentRow(PaymentElement pElement, string pZReportID,
            string pTransactionID, BonKopf_ZahlartenTable pTable)
        {
            if (pElement == null)
            {
                throw new ArgumentNullException();
            }
            var ret = new BonKopf_ZahlartRow(pTable);
            ret.BON_ID = pTransactionID;
            ret.ZAHLART_NAME = pElement.IndividualPaymentTypeName;
            ret.ZAHLART_TYP = pElement.CashflowType.CashflowType2ZahlartTyp().ToString();
            ret.Z_NR = pZReportID;
            ret.Z_KASSE_ID = 1.ToString();
            ret.ZAHLWAEH_CODE = CurrencyCode.EUR.ToString();
            ret.SetPropertyByName("BASISWAEH_BETRAG", pElement.Amount);
            // For a foreign-currency element, the currency code is the element's currency or
            // Unknown when no currency is set, and ZAHLWAEH_BETRAG holds the foreign value while
            // BASISWAEH_BETRAG keeps the base amount.
            var pForeignPaymentElement = pElement as ForeignCurrencyPaymentElement;
            if (pForeignPaymentElement != null)
            {
                ret.ZAHLWAEH_CODE = CurrencyCode.Unknown.ToString();
                if (pForeignPaymentElement.Currency != null)
                {
                    ret.ZAHLWAEH_CODE = pForeignPaymentElement.Currency.CurrencyCode.ToString();
                }
                ret.SetPropertyByName("ZAHLWAEH_BETRAG", pForeignPaymentElement.ValueForeignCurrency);
            }
            else
            {
                ret.ZAHLWAEH_BETRAG = ret.BASISWAEH_BETRAG;
            }
            return ret;
        }

        /// <summary>
        /// Convert receipt with positions to PositionRows.
        /// </summary>
        /// <param name="pReceipt">Registration Receipt with positions.</param>
        /// <param name="pBelongs2Receipt">MetaData of the source receipt.</param>
        /// <param name="pTable">My owner table.</param>
        /// <returns>Position rows.</returns>
        private static List<BonPosRow> Receipt2PositionRows(RegistrationReceiptWithPositions pReceipt, BonkopfRow pBelongs2Receipt, BonPosTable pTable)
        {
            if (pReceipt == null)
            {
                throw new ArgumentNullException();
            }
            if (pBelongs2Receipt == null)
            {
                throw new ArgumentNullException();
            }
            var ret = new List<BonPosRow>();
            // Export TaxType of the taxable position //
            string takeOutReceipt = "0";
            // INHAUS receives the numeric string of the negated take-out flag for every position
            // of the receipt; it stays "0" when the receipt is not taxable or has no tax list.
            if (pReceipt is TaxableReceipt)
            {
                var pasTaxable = pReceipt as TaxableReceipt;
                if (pasTaxable.Taxes != null)
                {
                    takeOutReceipt = (!pasTaxable.Taxes.IsTakeOutReceipt).BooleanToNumericString();
                }
            }
            var targetPositionList = pReceipt.Positions;
            // Table balance change receipts export only their changed positions;
            // Receipt2BonposUstRows and Receipt2BonKopfRow make the same choice, so position rows,
            // their tax rows and the header total cover the same positions.
            if (pReceipt is TableBalanceChangedReceipt)
            {
                targetPositionList = (pReceipt as TableBalanceChangedReceipt).ChangedPositions;
            }
            if (targetPositionList != null)
            {
                foreach (var registrationReceiptPosition in targetPositionList)
                {
                    var posRow = new BonPosRow(pTable);
                    posRow.Z_NR = pBelongs2Receipt.Z_NR;
                    posRow.INHAUS = takeOutReceipt;
                    // POS_ZEILE is the source position number; TaxrateList2BonPosUstRows writes
                    // the same number into the tax rows, which is how the two tables are matched.
                    posRow.POS_ZEILE = registrationReceiptPosition.PositionNumber.ToString();
                    posRow.ARTIKELTEXT = registrationReceiptPosition.PositionText;
                    posRow.P_STORNO = registrationReceiptPosition.IsCanceled.BooleanToNumericString();
                    posRow.BON_ID = pBelongs2Receipt.BON_ID;
                    posRow.Z_KASSE_ID = pBelongs2Receipt.Z_KASSE_ID;
                    posRow.Z_ERSTELLUNG = pBelongs2Receipt.Z_ERSTELLUNG;
                    if (String.IsNullOrEmpty(registrationReceiptPosition.PositionText))
                    {
                        System.Console.WriteLine();
                    }
                    // FAKTOR is 1 for every position; MENGE and STK_BR depend on the position kind
                    // below, and positions of none of the listed kinds keep them unset.
                    posRow.SetPropertyByName("FAKTOR", 1);
                    // Item positions export the item id, the department of a PLU item when one is
                    // set, the unit "Stück", the multiplier as quantity and the amount per unit.
                    if (registrationReceiptPosition is ATaxableItemPosition)
                    {
                        var takeoutPosition = registrationReceiptPosition as ATaxableItemPosition;
                        if (takeoutPosition.Item != null)
                        {
                            posRow.ART_NR = takeoutPosition.Item.ID.ToString();
                            if (takeoutPosition is PluPosition)
                            {
                                var pPluItem =
                                    (takeoutPosition as PluPosition).Item as
                                        JournalModels.Combined.StandardJournal.Current.General.AccountableItems.
                                        Plu.Plu;
                                if (pPluItem != null)
                                {
                                    if (pPluItem.BelongsToDepartment != null)
                                    {
                                        posRow.WARENGR = pPluItem.BelongsToDepartment.Name;
                                        posRow.WARENGR_ID = pPluItem.BelongsToDepartment.ID.ToString();
                                    }
                                }
                            }
                        }
                        posRow.EINHEIT = "Stück";
                        posRow.SetPropertyByName("MENGE", takeoutPosition.Multiplier);
                        decimal totalNettoPosition = 0;
                        // The unit amount is the position amount divided by the multiplier: 7.50
                        // for 3 pieces gives 2.50; a multiplier of 0 leaves 0 instead of dividing
                        // by zero.
                        if (takeoutPosition.Multiplier != 0)
                        {
                            totalNettoPosition = takeoutPosition.Amount / takeoutPosition.Multiplier;
                        }
                        posRow.SetPropertyByName("STK_BR", totalNettoPosition);
                    }
                    else if (registrationReceiptPosition is ChargeDiscountPosition)
                    {
                        // Charge/discount, payin/payout and cancel positions are exported as a
                        // single unit with their amount as unit price.
                        var surchargePosition = registrationReceiptPosition as ChargeDiscountPosition;
                        posRow.SetPropertyByName("STK_BR", surchargePosition.Amount);
                        posRow.SetPropertyByName("MENGE", 1);
                    }
                    else if (registrationReceiptPosition is PayinPayoutPosition)
                    {
                        var payInPayoutPosition = registrationReceiptPosition as PayinPayoutPosition;
                        posRow.SetPropertyByName("STK_BR", payInPayoutPosition.Amount);
                        posRow.SetPropertyByName("MENGE", 1);
                    }
                    else if (registrationReceiptPosition is ACancelPosition)
                    {
                        var cancelPosition = registrationReceiptPosition as ACancelPosition;
                        posRow.SetPropertyByName("STK_BR", cancelPosition.Amount);
                        posRow.SetPropertyByName("MENGE", 1);
                    }
                    // GV_TYP comes from the position kind, and GV_NAME is the runtime class name
                    // of the position; Convert groups business-case totals by both.
                    posRow.GV_TYP =
                        registrationReceiptPosition.PositionTypeToBusinessCase()
                            .ToString();
                    posRow.GV_NAME = registrationReceiptPosition.GetType().Name;
                    ret.Add(posRow);
                }
            }
            // Done //
            return ret;
        }

        /// <summary>
        /// Convert received receipt to BonPos_UstRows.
        /// </summary>
        /// <param name="pReceipt">Receipt to be converted.</param>
        /// <param name="pBelongsToTransactionRow">The transaction to which this receipt and taxation belongs.</param>
        /// <param name="pVatTable">The input vat definitions.</param>
        /// <param name="pTable">My owner table.</param>
        /// <returns>Row list.</returns>
        private static List<BonPosUstRow> Receipt2BonposUstRows(RegistrationReceiptWithPositions pReceipt,
            BonkopfRow pBelongsToTransactionRow, Stamm_UstTable pVatTable, BonPos_UstTable pTable)
        {
            // Collects the BonPos_Ust rows of all positions; a null receipt yields an empty list
            // instead of throwing.
            var ret = new List<BonPosUstRow>();
            if (pReceipt == null)
            {
                return ret;
            }

            var targetPositionList = pReceipt.Positions;
            if (pReceipt is TableBalanceChangedReceipt)
            {
                targetPositionList = (pReceipt as TableBalanceChangedReceipt).ChangedPositions;
            }
            if (targetPositionList != null)
            {
                foreach (var registrationReceiptPosition in targetPositionList)
                {
                    // Taxable positions get one row per entry of their tax rate list; positions
                    // without a list get none.
                    if (registrationReceiptPosition is ATaxablePosition)
                    {
                        var pTaxablePosition = registrationReceiptPosition as ATaxablePosition;
                        if (pTaxablePosition.Taxrates != null)
                        {
                            var bonPosUstRows =
                                TaxrateList2BonPosUstRows(pTaxablePosition.Taxrates, pTaxablePosition.PositionNumber,
                                pBelongsToTransactionRow, pVatTable, pTable);

                            if (bonPosUstRows != null)
                            {
                                ret.AddRange(bonPosUstRows);
                            }
                        }
                    }
                    // Payin/payout positions get a one-entry rate list built here, with TaxID 5
                    // and the position amount as gross, so they go through the same
                    // TaxrateList2BonPosUstRows path as taxable positions.
                    if (registrationReceiptPosition is PayinPayoutPosition)
                    {
                        var payInPayoutPosition = registrationReceiptPosition as PayinPayoutPosition;
                        
                        // PayIn and PayOut should occur with tax-rate exempt //
                        var taxRateList = new TaxrateList();
                        
                        var taxRate = new RegistrationReceiptTaxRate()
                        {
                            TaxID = 5,
                            GrossAmount = payInPayoutPosition.Amount
                        };
                        taxRateList.Add(taxRate);

                        var bonPosUstRows =
                            TaxrateList2BonPosUstRows(taxRateList, registrationReceiptPosition.PositionNumber,
                            pBelongsToTransactionRow, pVatTable, pTable);

                        if (bonPosUstRows != null)
                        {
                            ret.AddRange(bonPosUstRows);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Convert a Taxrate-List to a BonPosUstrow.
        /// </summary>
        /// <param name="pTaxrateList">Source taxrate list.</param>
        /// <param name="pPositionNumber">Belongs to the corresponding positions with this ID.</param>
        /// <param name="pTable">My owner table.</param>
        /// <returns>Result rows.</returns>
        private static List<BonPosUstRow> TaxrateList2BonPosUstRows(TaxrateList pTaxrateList, int pPositionNumber, BonkopfRow pBelongsToTransactionRow, Stamm_UstTable pVatTable,
            BonPos_UstTable pTable)
        {
            // Every rate in the list yields one row stamped with the same POS_ZEILE; a null list
            // throws, while null results from Taxrate2Taxrow are left out.
            if (pTaxrateList == null)
            {
                throw new ArgumentNullException();
            }
            var ret = new List<BonPosUstRow>();
            // Convert each taxrate to BonPosUst //
            foreach (var registrationReceiptTaxRate in pTaxrateList)
            {
                var bonPosUstRow =
                    Taxrate2Taxrow(registrationReceiptTaxRate, pBelongsToTransactionRow, pVatTable, pTable);
                if (bonPosUstRow != null)
                {
                    bonPosUstRow.POS_ZEILE = pPositionNumber.ToString();
                    ret.Add(bonPosUstRow);
                }
            }
            return ret;
        }

        /// <summary>
        /// Convert RegistrationReceiptTaxRate to a BonPosUstRow.
        /// </summary>
        /// <param name="pTaxrate">Source.</param>
        /// <returns>Result.</returns>
        private static BonPosUstRow Taxrate2Taxrow(RegistrationReceiptTaxRate pTaxrate, BonkopfRow pBelongsToTransactionRow, Stamm_UstTable pVatTable, BonPos_UstTable pTable)
        {
            if (pBelongsToTransactionRow == null)
            {
                throw new ArgumentNullException();
            }
            if (pVatTable == null)
            {
                throw new ArgumentNullException();
            }
            if (pTaxrate == null)
            {
                throw new ArgumentNullException();
            }
            // Fetch correct vat type //
            DSFinVKTaxrateType vatType =
                pTaxrate.TaxrateClassification.StandardJournalTaxrateType2DSfinVKTaxtype();
            // The VAT key is looked up by the mapped classification when the rate has one; a rate
            // whose classification is the default value is looked up by its percentage instead.
            int vatid = pTaxrate.TaxrateClassification != default(TaxClassification)
                ? pVatTable.GetIDByType(vatType)
                : pVatTable.GetIDByRate(pTaxrate.Rate);
            var posUstRow = new BonPosUstRow(pTable)
            {
                BON_ID = pBelongsToTransactionRow.BON_ID,
                Z_KASSE_ID = pBelongsToTransactionRow.Z_KASSE_ID,
                UST_SCHLUESSEL = vatid,
                Z_ERSTELLUNG = pBelongsToTransactionRow.Z_ERSTELLUNG,
                Z_NR = pBelongsToTransactionRow.Z_NR
            };
            // Gross, net and tax are taken from the rate as given; nothing here recomputes one
            // from the others.
            posUstRow.SetPropertyByName("POS_BRUTTO",
                pTaxrate.GrossAmount);
            posUstRow.SetPropertyByName("POS_NETTO", pTaxrate.NetAmount);
            posUstRow.SetPropertyByName("POS_UST", pTaxrate.TaxAmount);
            return posUstRow;
        }

        /// <summary>
        /// Convert Receipt-Base to a BonKopfRow.
        /// </summary>
        /// <param name="pReceipt">Source receipt base.</param>
        /// <param name="pBelongsToRelation">Parent relation.</param>
        /// <param name="pReceiptTable">My owner table.</param>
        /// <returns>Output row.</returns>
        private static BonkopfRow Receipt2BonKopfRow(AReceipt pReceipt, StammabschlussRow pBelongsToRelation,
            BonKopfTable pReceiptTable)
        {
            // Builds the receipt header row; receipt, closing row and receipt header are all
            // required and null throws. Convert also passes the financial report itself here to
            // create the closing's own header row.
            if (pReceipt == null)
            {
                throw new ArgumentNullException();
            }
            if (pBelongsToRelation == null)
            {
                throw new ArgumentNullException();
            }
            if (pReceipt.Header == null)
            {
                throw new ArgumentException();
            }
            // Only the end time is filled from the receipt header date; BON_START is written as an
            // empty string.
            var recDate = pReceipt.Header.DateTime.ToDSFinVKDate(DSFinVKDateFormat.Normal);
            var posRow = new BonkopfRow(pReceiptTable)
            {
                BON_TYP = pReceipt.ReceiptType2BonTyp().ToString(),
                Z_NR = pBelongsToRelation.Z_NR,
                Z_ERSTELLUNG = pBelongsToRelation.Z_ERSTELLUNG,
                BON_START = "",
                BON_ENDE = recDate
            };
            if (pReceipt.Header != null)
            {
                posRow.BON_NR = pReceipt.Header.ReceiptNumber;
            }
            // BON_STORNO reflects the cancel flag for cancelable receipts and is "0" for every
            // other receipt.
            if (pReceipt is CancelableReceipt)
            {
                var cancelableReceipt = pReceipt as CancelableReceipt;
                posRow.BON_STORNO = cancelableReceipt.Canceled.BooleanToNumericString();
            }
            else
            {
                posRow.BON_STORNO = "0";
            }
            // BON_NOTIZ first holds the class hierarchy string and is replaced by the receipt's
            // notes whenever GetNotes returns something.
            posRow.BON_NAME = pReceipt.GetType().Name;
            posRow.BON_NOTIZ = pReceipt.GetClassHirarchyAsString();
            var rawNotes = pReceipt.GetNotes();
            if (rawNotes != null)
            {
                posRow.BON_NOTIZ = rawNotes.ToString();
            }
            posRow.Z_KASSE_ID = pBelongsToRelation.Z_KASSE_ID;
            posRow.KUNDE_TYP = pReceipt.GetBuyerTypeByReceiptType().ToString();
            decimal totalAmount = 0;
            // UMS_BRUTTO depends on the receipt kind: changed positions' total for table balance
            // changes, the position total for table balances, payments including drawback for
            // payin/payout, and otherwise the gross sum over all tax rates of the positions.
            // Receipts without positions keep 0.
            if (pReceipt is RegistrationReceiptWithPositions)
            {
                if (pReceipt is TableBalanceChangedReceipt)
                {
                    var pPositions = pReceipt as TableBalanceChangedReceipt;
                    if (pPositions.ChangedPositions != null)
                    {
                        totalAmount = pPositions.ChangedPositions.TotalAmount;
                    }
                }
                else if (pReceipt is TableBalanceReceipt)
                {
                    var pPositions = pReceipt as TableBalanceReceipt;
                    if (pPositions.Positions != null)
                    {
                        totalAmount = pPositions.Positions.TotalAmount;
                    }
                }
                else if (pReceipt is PayinPayoutReceipt)
                {
                    var pPositions = pReceipt as PayinPayoutReceipt;
                    if (pPositions.ReceiptPayment != null)
                    {
                        // Add total payments to the bonkopf balance //
                        totalAmount = pPositions.ReceiptPayment.GetTotalPaymentWithDrawback();
                    }
                }
                else
                {
                    var pPositions = pReceipt as RegistrationReceiptWithPositions;
                    if (pPositions.Positions != null)
                    {
                        // Example of the default branch: positions grouped into a 19 % rate with
                        // 11.90 gross and a 7 % rate with 10.70 gross give UMS_BRUTTO 22.60.
                        var taxRatelist = pPositions.Positions.GetAllTaxesByRate();
                        if (taxRatelist != null)
                        {
                            // Take sum of taxrates as source for the balance amount //
                            totalAmount = taxRatelist.GetTotalGrossAmount();
                        }
                    }

                }
            }
            posRow.SetPropertyByName("UMS_BRUTTO", totalAmount);
            // Clerk id and name are only written when the header carries clerk info.
            if (pReceipt.Header.ClerkInfo != null)
            {
                posRow.BEDIENER_ID = pReceipt.Header.ClerkInfo.ClerkID.ToString();
                posRow.BEDIENER_NAME = pReceipt.Header.ClerkInfo.ClerkName;
            }
            // Done //
            return posRow;
        }

        /// <summary>
        /// Builds the register master row and also writes pZKasseID into the closing row's
        /// Z_KASSE_ID, a side effect the later location and receipt rows depend on. The base
        /// currency is always EUR.
        /// </summary>
        private static StammKassenRow RegisterInfo2StammKassenRow(RegisterInfo pRegisterInfo,
            StammabschlussRow pCPC, string pZKasseID, StammKassenTable pTable)
        {
            var ret = new StammKassenRow(pTable);
            ret.KASSE_BASISWAEH_CODE = CurrencyCode.EUR.ToString();
            ret.Z_KASSE_ID = pZKasseID;

            // Link CPC row //
            if (pCPC != null)
            {
                ret.Z_NR = pCPC.Z_NR;
                ret.Z_ERSTELLUNG = pCPC.Z_ERSTELLUNG;
                // The closing row's register id is overwritten here, so this call must come after
                // the closing row is built and before any row that copies Z_KASSE_ID from it.
                pCPC.Z_KASSE_ID = pZKasseID;
                ret.Z_KASSE_ID = pCPC.Z_KASSE_ID;
            }
            if (pRegisterInfo != null)
            {
                ret.KASSE_BRAND = pRegisterInfo.Manufacturer;
                ret.KASSE_MODELL = pRegisterInfo.CashregisterModel;
                ret.KASSE_SERIENNR = pRegisterInfo.Serial;
                ret.KASSE_SW_BRAND = pRegisterInfo.SoftwareName;
                // A null software version leaves KASSE_SW_VERSION unset instead of writing the
                // placeholder.
                if (pRegisterInfo.SoftwareVersion != null)
                {
                    ret.KASSE_SW_VERSION = pRegisterInfo.SoftwareVersion;
                }
            }
            else
            {
                // Without register info, all register descriptive columns receive the placeholder,
                // while the register id still comes from pZKasseID.
                ret.KASSE_BRAND = NotExistsText;
                ret.KASSE_MODELL = NotExistsText;
                ret.KASSE_SERIENNR = NotExistsText;
                ret.KASSE_SW_BRAND = NotExistsText;
                ret.KASSE_SW_VERSION = NotExistsText;
            }
            return ret;
        }
    }
}
