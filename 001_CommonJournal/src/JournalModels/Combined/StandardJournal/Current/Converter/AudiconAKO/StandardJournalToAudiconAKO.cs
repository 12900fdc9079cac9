/*
 * Turns a StandardJournal into AudiconAKODK tables by grouping its receipts by financial report
 * and emitting rows per report and per receipt. For each report, a cashpoint closing row is built
 * first because the cash register row needs its Z_NR, and then both are added ahead of that
 * report's receipts. Each non-training receipt yields a transaction row. Depending on its runtime
 * type, it also yields line, VAT and payment rows that point back to it through
 * SEQUENZNUMMER/SEQNUMMER and Z_NR. Sales-clear receipts add VAT and payment rows built from the
 * aggregate of the receipts they clear. Register IDs are written as the constant 1 and the base
 * currency as EUR.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General.Enumerals;
using Common_Journal.General.TaxpayerInfo;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Lines.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.LinesVat.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Payment.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Enums;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.PayNotice;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Info;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.SalesClear;
using Common_Journal.JournalModels.General.Base.Cashregister;
using Common_Journal.JournalModels.General.DataContainer.Base;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using Common_Journal.Modelling.Base.DataInfoContainers;
using Common_Journal.Modelling.Base.Tables.Base;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using Tables = Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.AudiconAKO
{
    /// <summary>
    /// Converts a StandardJournal to an <see cref="AudiconAKODK"/>
    /// </summary>
    public class StandardJournalToAudiconAKO : AJournalConverter
    {
        /// <inheritdoc />
        /// <summary>
        /// Initializes a new <see cref="T:Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.AudiconAKO.StandardJournalToAudiconAKO" />.
        /// </summary>
        public StandardJournalToAudiconAKO() 
            : base(DatamodelFactory.GetMetadataByType(FiscalDataModel.AKO, "1.0.5"), 
                   DatamodelFactory.GetMetadataByType(FiscalDataModel.StandardJournal, "") ) {}

        /// <inheritdoc />
        /// <summary>
        /// Coverts the given <paramref name="pPara" />.source data model to destination data models. 
        /// See class documentation for details.
        /// </summary>
        /// <param name="pPara">Parameter for conversion.</param>
        /// <returns>
        /// The conversion result.
        /// </returns>
        public override ConversionResult Convert(ConversionParameter pPara)
        {
            // The result is returned even when nothing is converted: this code does not set
            // ConvertedData when the source is not a StandardJournal, and a journal without
            // receipts yields an empty AudiconAKODK.
            var result = new ConversionResult(pPara);
            if (pPara.SourceModel is StandardJournal standard)
            {
                var akoDk = new AudiconAKODK();
                result.ConvertedData = akoDk;

                if (standard.Receipts != null)
                {
                    // Receipts are grouped under the financial report that covers them. Each group
                    // below produces one cash register row, one closing row and the rows of its
                    // receipts.
                    Dictionary<FinancialReport, ReceiptList> receiptsByReports
                        = standard.Receipts.GroupByFinancialReport(1, true, false);
                    if (receiptsByReports != null)
                    {
                        foreach (KeyValuePair<FinancialReport, ReceiptList> kvp in receiptsByReports)
                        {
                            FinancialReport financialReport = kvp.Key;
                            // The closing row is built before the cash register row because the
                            // cash register row copies its Z_NR, which is the report's ReportID.
                            // Both helpers dereference the producer, so GetDataProducer must
                            // return a RegisterInfo; for any other type the as cast yields null
                            // and the conversion throws NullReferenceException.
                            var cpcClosingRow = FinancialReport2CashpointClosingRow(financialReport, standard.TaxpayerInfo, standard.GetDataProducer() as RegisterInfo);
                            var cashRegisterRow = RegisterInfo2CashregisterRow(standard.GetDataProducer() as RegisterInfo, cpcClosingRow.Z_NR);

                            // A cash register row is added once per report, not once per journal,
                            // and each carries that report's Z_NR.
                            akoDk.AddRow(cashRegisterRow);
                            akoDk.AddRow(cpcClosingRow);
                            foreach (AReceipt receipt in kvp.Value)
                            {
                                // Line, VAT and payment rows below read SEQUENZNUMMER from this
                                // row after it has been passed to AddRow. Receipt2TransactionRow
                                // itself does not set that field.
                                TransactionRow transactionRow = Receipt2TransactionRow(receipt, cpcClosingRow);

                                // Training receipts are left out of the tables: continue skips
                                // adding the transaction row and every line, VAT and payment row
                                // for the receipt.
                                if (receipt.Header.IsTrainingReceipt)
                                {
                                    transactionRow.UMS_BRUTTO = decimal.Zero;
                                    transactionRow.BESCHREIBUNG = "TrainingsBon";
                                    continue;
                                }
                                
                                akoDk.AddRow(transactionRow, 0L);
                                // The type checks below are independent, so a receipt that matches
                                // several of them gets rows from each. Positional receipts get
                                // line rows, and taxable ones among them also get VAT rows for
                                // each position's tax rates.
                                if (receipt is RegistrationReceiptWithPositions positionalReceipt)
                                {
                                    LineRows convertedPositions = Receipt2Lines(positionalReceipt, cpcClosingRow, transactionRow);
                                    akoDk.AddRow(convertedPositions);
                                    if (receipt is TaxableReceipt taxableReceipt)
                                    {
                                        LinesVatRows convertedVatRows = Receipt2TransactionVatRow(taxableReceipt, transactionRow, akoDk.Vat);
                                        akoDk.AddRow(convertedVatRows);
                                    }
                                }

                                // Payment rows are keyed by the report's ReportID here. The
                                // sales-clear branch passes transactionRow.Z_NR, which holds the
                                // same value.
                                if (receipt is PayableReceipt payable)
                                {
                                    Tables.DataPayment.Rows.DatapaymentRows dataPaymentRows = Receipt2DataPaymentRows(payable, transactionRow, cpcClosingRow);
                                    akoDk.AddRow(dataPaymentRows, financialReport.ReportID);
                                }

                                // The VAT and payment rows of a sales-clear receipt come from the
                                // aggregate of the receipts it clears, passed through
                                // ReverseValues before mapping.
                                if (receipt is SalesClearReceipt payOrDeposit)
                                {
                                    LinesVatRows convertedVatRows = SalesClearToTransactionVatRows(payOrDeposit, transactionRow, akoDk.Vat);
                                    akoDk.AddRow(convertedVatRows);
                                    Tables.DataPayment.Rows.DatapaymentRows dataPaymentRows = SalesClearToPaymentRows(payOrDeposit, transactionRow, akoDk.Vat);
                                    akoDk.AddRow(dataPaymentRows, transactionRow.Z_NR);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds VAT rows for a sales-clear receipt from the tax rates aggregated over its cleared
        /// receipts, giving one row per aggregated rate rather than per position. ReverseValues is
        /// applied to a new TaxrateList built from the aggregate, and the rows are mapped from that
        /// list only when the aggregate is not null.
        /// </summary>
        private LinesVatRows SalesClearToTransactionVatRows(SalesClearReceipt asSalesClear,
                                       TransactionRow transactionRow, Tables.Vat.Vat resultModelVat)
        {
            LinesVatRows asRows = new LinesVatRows();
            TaxrateList taxrates = asSalesClear.ClearedReceipts.GetAggregatedTaxesByReceipts(true, false);
            TaxrateList reversedValues = new TaxrateList(taxrates);
            reversedValues.ReverseValues();
            if (taxrates != null)
            {
                asRows = TaxrateList2TaxRows(reversedValues, transactionRow, resultModelVat);
            }
            return asRows;
        }
        /// <summary>
        /// Builds payment rows for a sales-clear receipt from its cleared receipts' payments
        /// aggregated by cashflow type, after ReverseValues on a new ReceiptPayment built from that
        /// aggregate. Unlike Receipt2DataPaymentRows, this method adds no change-given row.
        /// </summary>
        private Tables.DataPayment.Rows.DatapaymentRows SalesClearToPaymentRows(SalesClearReceipt asSalesClear,
                                       TransactionRow transactionRow, Tables.Vat.Vat resultModelVat)
        {
            Tables.DataPayment.Rows.DatapaymentRows asRows = new Tables.DataPayment.Rows.DatapaymentRows();
            ReceiptPayment rp = asSalesClear.ClearedReceipts.GetAggregatedPaymentByCashflowType(true);
            ReceiptPayment reversedValuesRp = new ReceiptPayment(rp);
            reversedValuesRp.ReverseValues();
            foreach (PaymentElement paymentOfCashflow in reversedValuesRp.Elements)
            {
                // Z_NR and SEQNUMMER both come from the sales-clear transaction row, which ties
                // each payment row to it.
                Tables.DataPayment.Rows.DataPaymentRow asRow = PaymentElement2PaymentRow(paymentOfCashflow, transactionRow.Z_NR, transactionRow.SEQUENZNUMMER);
                asRows.Add(asRow);
            }

            return asRows;
        }

        /// <summary>
        /// Maps each of a payable receipt's payment elements to one row, and adds a Rückgeld cash
        /// row when Drawback is non-zero. If ReceiptPayment or its Elements is null, nothing is
        /// added, not even the drawback row. Example: elements of 20.00 cash and 10.00 EC card with
        /// a Drawback of 5.00 give three rows (20.00 Bar, 10.00 ECKarte and 5.00 Rückgeld Bar), all
        /// with the transaction's SEQUENZNUMMER.
        /// </summary>
        private Tables.DataPayment.Rows.DatapaymentRows Receipt2DataPaymentRows(PayableReceipt payable,
                                        TransactionRow pBelongsToTransactionRow, Tables.CashpointClosing.Rows.CashpointClosingRow pBelongsToReport)
        {
            Tables.DataPayment.Rows.DatapaymentRows result = new Tables.DataPayment.Rows.DatapaymentRows();
            if (payable?.ReceiptPayment?.Elements != null)
            {
                foreach (PaymentElement paymentOfCashflow in payable.ReceiptPayment.Elements)
                {
                    Tables.DataPayment.Rows.DataPaymentRow asRow =
                        PaymentElement2PaymentRow(paymentOfCashflow, pBelongsToReport.Z_NR, pBelongsToTransactionRow.SEQUENZNUMMER);

                    result.Add(asRow);
                }

                // The drawback amount is written unchanged as a cash payment in EUR, so its sign
                // is whatever the journal stores.
                if (payable.ReceiptPayment.Drawback != decimal.Zero)
                {
                    Tables.DataPayment.Rows.DataPaymentRow drawBack = new Tables.DataPayment.Rows.DataPaymentRow(null)
                    {
                        BASISWAEH_BETRAG = payable.ReceiptPayment.Drawback,
                        SEQNUMMER = pBelongsToTransactionRow.SEQUENZNUMMER,
                        ZAHLART_NAME = "Rückgeld",
                        ZAHLART_TYP = ZahlartTyp.Bar,
                        Z_NR = pBelongsToReport.Z_NR,
                        ZAHLWAEH_CODE = Common_Journal.General.ISO.CurrencyCode.EUR
                    };

                    result.Add(drawBack);
                }
            }

            return result;
        }

        /// <summary>
        /// Creates one payment row with the amount in BASISWAEH_BETRAG and EUR as the currency. For
        /// a foreign-currency element, the currency code is replaced and the foreign amount goes to
        /// ZAHLSAEH_BETRAG while the base amount stays. Example: Amount 46.00 with
        /// ValueForeignCurrency 50.00 yields BASISWAEH_BETRAG 46.00, ZAHLSAEH_BETRAG 50.00 and that
        /// currency's code.
        /// </summary>
        private Tables.DataPayment.Rows.DataPaymentRow PaymentElement2PaymentRow(PaymentElement element, long pZReportID, long pTransactionID)
        {
            Tables.DataPayment.Rows.DataPaymentRow tableRow = new Tables.DataPayment.Rows.DataPaymentRow(null)
            {
                BASISWAEH_BETRAG = element.Amount,
                SEQNUMMER = pTransactionID,
                ZAHLART_NAME = element.PaymentTypeName,
                ZAHLART_TYP = CashflowType2ZahlartTyp(element.CashflowType),
                Z_NR = pZReportID,
                Z_KASSE_ID = 1,
                ZAHLWAEH_CODE = Common_Journal.General.ISO.CurrencyCode.EUR
            };

            if (element is ForeignCurrencyPaymentElement foreignCurr)
            {
                tableRow.ZAHLWAEH_CODE = foreignCurr.Currency.CurrencyCode;
                tableRow.ZAHLSAEH_BETRAG = foreignCurr.ValueForeignCurrency;
            }

            return tableRow;

        }

        /// <summary>
        /// Maps journal cashflow types to AKO payment kinds. Cash and ForeignCurrency become Bar,
        /// ElectronicCash becomes ECKarte, Credit, Check, Coupon and Other become Unbar, and
        /// Unknown becomes Keine. Any other value throws ArgumentOutOfRangeException, which
        /// propagates out of Convert.
        /// </summary>
        private static ZahlartTyp CashflowType2ZahlartTyp(CashFlowType pType)
        {
            switch (pType)
            {
                case CashFlowType.Cash:
                    return ZahlartTyp.Bar;
                case CashFlowType.ElectronicCash:
                    return ZahlartTyp.ECKarte;
                case CashFlowType.Credit:
                    return ZahlartTyp.Unbar;
                case CashFlowType.Unknown:
                    return ZahlartTyp.Keine;
                case CashFlowType.Check:
                    return ZahlartTyp.Unbar;
                case CashFlowType.ForeignCurrency:
                    return ZahlartTyp.Bar;
                case CashFlowType.Coupon:
                    return ZahlartTyp.Unbar;
                case CashFlowType.Other:
                    return ZahlartTyp.Unbar;
                default:
                    throw new ArgumentOutOfRangeException(nameof(pType));
            }
        }

        /// <summary>
        /// Produces one line row per position. Pay-in/pay-out receipts return an empty collection
        /// before positions are read, and a null Positions list also yields an empty result. Every
        /// row shares the receipt's INHOUSE flag, the report's Z_NR and the transaction's
        /// SEQUENZNUMMER; the amount fields depend on the concrete position type.
        /// </summary>
        private static LineRows Receipt2Lines(RegistrationReceiptWithPositions positionalReceipt, Tables.CashpointClosing.Rows.CashpointClosingRow pBelongsToReport,
            TransactionRow pBelongsToTransactionRow)
        {
            LineRows result = new LineRows();
            if (positionalReceipt is PayinPayoutReceipt)
            {
              return result;
            }

            // INHOUSE is "1" only when the receipt is taxable, has Taxes and is not a take-out
            // receipt; otherwise it stays "0".
            string InhouseReceiptNum = "0";
            if (positionalReceipt is TaxableReceipt asTaxable)
            {
                if (asTaxable.Taxes != null)
                {
                    InhouseReceiptNum = BooleanToNumericString(!asTaxable.Taxes.IsTakeOutReceipt);
                }
            }

            if (positionalReceipt.Positions != null)
            foreach (ARegistrationReceiptPosition position in positionalReceipt.Positions)
                {
                    LineRow lRow = new LineRow(null)
                    {
                        Z_NR = pBelongsToReport.Z_NR,
                        INHOUSE = InhouseReceiptNum,
                        POS_ZEILE = position.PositionNumber,
                        TEXT = position.PositionText,
                        P_STORNO = BooleanToNumericString(position.IsCanceled),
                        FAKTOR = 1,
                        SEQNUMMER = pBelongsToTransactionRow.SEQUENZNUMMER,
                        POS_KASSE_ID = "1"
                    };
                    
                    // STK_BRUTTO is the unit gross price, that is, the position amount divided by
                    // its quantity: Amount 6.00 with Multiplier 3 gives 2.00. A Multiplier of zero
                    // makes the decimal division throw DivideByZeroException.
                    if (position is ATaxableItemPosition isTaxablePosition)
                    {
                        lRow.ART_NR = isTaxablePosition.Item.ID.ToString();
                        lRow.EINHEIT = "Stück";
                        lRow.FAKTOR = decimal.One;
                        lRow.MENGE = isTaxablePosition.Multiplier;
                        lRow.WARENGR = isTaxablePosition.Item.BelongsToGroupName;
                        lRow.WARENGR_ID = isTaxablePosition.Item.BelongsToGroupID;
                        lRow.STK_BRUTTO = isTaxablePosition.Amount / isTaxablePosition.Multiplier;
                    }
                    else if (position is ChargeDiscountPosition isChargePosition)
                    {
                        // Charge/discount, pay-in/pay-out and cancel positions keep the initial
                        // FAKTOR of 1, leave MENGE and the article fields unset, and write their
                        // signed Amount as STK_BRUTTO.
                        lRow.STK_BRUTTO = isChargePosition.Amount;
                    }
                    else if (position is PayinPayoutPosition isPayInPayoutPosition)
                    {
                        lRow.STK_BRUTTO = isPayInPayoutPosition.Amount;
                    }
                    else if (position is ACancelPosition isCancelPosition)
                    {
                        lRow.STK_BRUTTO = isCancelPosition.Amount;
                    }

                    lRow.GVTYP = GetBusinessCaseByPositionType(position);
                    // GVNAME is the position's runtime class name, so renaming a position class
                    // changes the exported value.
                    lRow.GVNAME = position.GetType().Name;

                    result.Add(lRow);
                }
              return result;
        }

        /// <summary>
        /// Derives the AKO business case from the position's type and sign. Item positions give
        /// Umsatz. Pay-in/pay-out positions give Einzahlung above zero and Auszahlung otherwise,
        /// zero included. Charge/discount positions give Aufschlag above zero and Rabatt otherwise,
        /// so -2.50 gives Rabatt. Any position matching none of these checks falls back to Umsatz.
        /// </summary>
        private static GVTyp GetBusinessCaseByPositionType(ARegistrationReceiptPosition position)
        {
            if (position is ATaxableItemPosition)
            {
              return GVTyp.Umsatz;
            }
            if (position is PayinPayoutPosition)
            {
                if ((position as PayinPayoutPosition).Amount > decimal.Zero)
                {
                    return GVTyp.Einzahlung;
                }
                else
                {
                    return GVTyp.Auszahlung;
                }
            }
            if (position is ChargeDiscountPosition)
            {
                if ((position as ChargeDiscountPosition).Amount > decimal.Zero)
                {
                    return GVTyp.Aufschlag;
                }
                else
                {
                    return GVTyp.Rabatt;
                }
            }

            return GVTyp.Umsatz;
        }

        /// <summary>
        /// Collects VAT rows position by position: each taxable position contributes one row per
        /// tax rate in its own list, so rates are not merged across positions. Two positions at the
        /// same rate give two rows with the same SEQNUMMER.
        /// </summary>
        private LinesVatRows Receipt2TransactionVatRow(TaxableReceipt asTaxable,
                                      TransactionRow pBelongsToTransactionRow,
                                      Tables.Vat.Vat pVatTable)
        {
            LinesVatRows result = new LinesVatRows();
            if (asTaxable != null)
            {
                if (asTaxable.Positions != null)
                    foreach (ARegistrationReceiptPosition position in asTaxable.Positions)
                    {
                        if (position is ATaxablePosition isTaxable)
                        {
                            if (isTaxable.Taxrates != null)
                            {
                                LinesVatRows lvRows = TaxrateList2TaxRows(isTaxable.Taxrates, pBelongsToTransactionRow, pVatTable);
                                result.AddRange(lvRows);
                            }
                        }
                    }
            }
            return result;
        }

        /// <summary>
        /// Maps each tax rate in a list to one VAT row through Taxrate2Taxrow, and a null list
        /// yields an empty collection. The position path and the sales-clear path both use it, so
        /// both get the same key lookup.
        /// </summary>
        private LinesVatRows TaxrateList2TaxRows(TaxrateList taxablePositionTaxrates, TransactionRow pBelongsToTransactionRow, Tables.Vat.Vat pVatTable)
        {
            LinesVatRows result = new LinesVatRows();
            if (taxablePositionTaxrates != null)
                foreach (RegistrationReceiptTaxRate taxrate in taxablePositionTaxrates)
                {
                    LinesVatRow vatRow = Taxrate2Taxrow(taxrate, pBelongsToTransactionRow, pVatTable);
                    result.Add(vatRow);
                }
            return result;
        }

        /// <summary>
        /// The VAT key comes from the VAT table, looked up by classification when it is known and
        /// otherwise by the numeric rate. Gross, net and tax amounts are copied as given, without
        /// recomputation.
        /// </summary>
        private LinesVatRow Taxrate2Taxrow(RegistrationReceiptTaxRate taxrate, TransactionRow pBelongsToTransactionRow, Tables.Vat.Vat pVatTable)
        {
            int ust_schluessel = 0;
            if (taxrate.TaxrateClassification != TaxClassification.Unknown)
            { 
                ust_schluessel = pVatTable.GetIDByType(taxrate.TaxrateClassification);
            }
            else
            {
                ust_schluessel = pVatTable.GetIDByRate(taxrate.Rate);
            }
            LinesVatRow result = new LinesVatRow(null)
            {
                SEQNUMMER = pBelongsToTransactionRow.SEQUENZNUMMER,
                BRUTTO = taxrate.GrossAmount,
                NETTO = taxrate.NetAmount,
                UST = taxrate.TaxAmount,
                Z_KASSE_ID = "1",
                UST_SCHLUESSEL = ust_schluessel
            };

            return result;
        }

        /// <summary>
        /// Fills the transaction header from the receipt. AKO_BONTYP is fixed to "0", and
        /// BON_STORNO is "1" only for a cancelable receipt marked Canceled. UMS_BRUTTO is set only
        /// for taxable receipts with Taxes and is otherwise left at its default. Header.ClerkInfo
        /// is dereferenced, so every receipt must carry clerk info.
        /// </summary>
        private static TransactionRow Receipt2TransactionRow(AReceipt pReceipt,
                                                             Tables.CashpointClosing.Rows.CashpointClosingRow pBelongsToCashpointClosingRow)
        {
            DateTime receiptTime = pReceipt.Header.DateTime;

            TransactionRow result = new TransactionRow(null)
            {
                AKO_BONTYP = "0",
                BON_NR = pReceipt.Header.ReceiptNumber,
                Z_NR = pBelongsToCashpointClosingRow.Z_NR,
                DateTimeEnd = receiptTime
            };

            
            if (pReceipt is CancelableReceipt cancelableReceipt)
            {
                result.BON_STORNO = BooleanToNumericString(cancelableReceipt.Canceled);
            }
            else
            {
                result.BON_STORNO = "0";
            }

            // BESCHREIBUNG holds the receipt's runtime class name.
            result.BESCHREIBUNG = pReceipt.GetType().Name;
            result.BEDIENER_ID = pReceipt.Header.ClerkInfo.ClerkID.ToString();
            result.BEDIENER_NAME = pReceipt.Header.ClerkInfo.ClerkName;
            result.NOTIZ = pReceipt.GetNotes().ToString();

            // KUNDE_TYP is Kunde for every receipt. Z_KASSE_ID uses the same constant register ID
            // as the other rows built here.
            result.Z_KASSE_ID = "1";
            result.KUNDE_TYP = BuyerType.Kunde;
            if(pReceipt is TaxableReceipt transaction)
            {
                if(transaction.Taxes != null)
                {
                    result.UMS_BRUTTO = transaction.Taxes.GetTotalGrossAmount();
                }
            }

            return result;
        }

        /// <summary>
        /// Encodes a flag as "1" or "0", the form used for BON_STORNO, P_STORNO and INHOUSE.
        /// </summary>
        private static string BooleanToNumericString(bool canceled)
        {
            return canceled ? "1" : "0";
        }

        /// <summary>
        /// Builds the cash register row from the producer's device and software data, linked to a
        /// report through cpcZNr. KASSE_SOFTWARE_VERSION is filled only when a software version is
        /// present.
        /// </summary>
        private static Tables.Cashregister.Rows.CashregisterRow RegisterInfo2CashregisterRow(RegisterInfo registerInfo, long cpcZNr)
        {
            var pRow = new Tables.Cashregister.Rows.CashregisterRow(null)
            {
                KASSE_BASISWAEHRUNG_CODE = Common_Journal.General.ISO.CurrencyCode.EUR,
                KASSE_BRAND = registerInfo.Manufacturer.ToString(),
                KASSE_ID = "1",
                KASSE_MODELL = registerInfo.CashregisterModel,
                KASSE_SERIENNR = registerInfo.Serial,
                KASSE_SOFTWARE_BRAND = registerInfo.SoftwareName,
                Z_NR = cpcZNr
            };

            if (registerInfo.SoftwareVersion != null)
            {
                pRow.KASSE_SOFTWARE_VERSION = registerInfo.SoftwareVersion.ToString();
            }

            return pRow;
        }

        /// <summary>
        /// Builds the closing row for one financial report. The sequence range runs from the lowest
        /// to the highest receipt number among the report's receipts, and Z_NR is the ReportID.
        /// Taxpayer name, tax IDs and address are copied only when present, and the address fields
        /// only when Adress is set.
        /// </summary>
        private Tables.CashpointClosing.Rows.CashpointClosingRow FinancialReport2CashpointClosingRow(FinancialReport pFinancialReport,
                                                                                                    TaxpayerInfo pTInfo,
                                                                                                    RegisterInfo pRegisterInfo)
        {
            string cashRegisterID = pRegisterInfo.Serial;

            Tables.CashpointClosing.Rows.CashpointClosingRow result = new Tables.CashpointClosing.Rows.CashpointClosingRow(null)
            {
                ENDE_SEQUENZNUMMER = pFinancialReport.ContainingReceipts.GetHighestReceiptNumber(),
                START_SEQUENZNUMMER = pFinancialReport.ContainingReceipts.GetLowestReceiptNumber(false),
                DateTime = pFinancialReport.Header.DateTime,
                Z_NR = pFinancialReport.ReportID,
                LAND = Common_Journal.General.ISO.CountryCode.DEU,
                Z_KASSE_ID = "1"
            };
            // MODELL_VERSION comes from the target model metadata, and only when the converter has
            // one.
            if (TargetModel != null)
            {
                result.MODELL_VERSION = TargetModel.GetVersionAsString();
            }
            TaxpayerInfo taxpayerInfo = pTInfo;
            if (taxpayerInfo != null)
            {
                result.NAME = taxpayerInfo.Name;
                result.USTID = taxpayerInfo.VatID;
                result.STNR = taxpayerInfo.TaxpayerID;
                if (taxpayerInfo.Adress != null)
                {
                    result.ORT = taxpayerInfo.Adress.City;
                    result.PLZ = taxpayerInfo.Adress.PostalCode;
                    result.STRASSE = taxpayerInfo.Adress.Street;
                }
            }

            // SUMME_BARZAHLUNGEN adds the Cash and ForeignCurrency sums, with a missing key
            // counting as zero, and SUMME_ZAHLUNGEN adds every cashflow type. Example: Cash
            // 100.00, ForeignCurrency 20.00 and ElectronicCash 50.00 give 120.00 and 170.00. When
            // the dictionary is null, both totals stay unset.
            Dictionary<CashFlowType, decimal> cashFlow = pFinancialReport.ContainingReceipts.GetPaymentTypeValues();
            if (cashFlow != null)
            {
                decimal cashSum = 0M;
                if (cashFlow.ContainsKey(CashFlowType.Cash))
                {
                    cashSum = cashFlow[CashFlowType.Cash];
                }
                decimal currencySum = 0M;
                if (cashFlow.ContainsKey(CashFlowType.ForeignCurrency))
                {
                    currencySum = cashFlow[CashFlowType.ForeignCurrency];
                }
                decimal allSum = 0M;
                foreach (KeyValuePair<CashFlowType, decimal> kvp in cashFlow)
                {
                    allSum += kvp.Value;
                }


                result.SUMME_BARZAHLUNGEN = cashSum + currencySum;
                result.SUMME_ZAHLUNGEN = allSum;
            }

            return result;
        }
    }
}
