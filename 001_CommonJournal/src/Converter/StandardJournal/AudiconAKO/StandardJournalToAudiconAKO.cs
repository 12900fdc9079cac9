/*
 * Turns a standard journal into an AudiconAKODK table model, one row at a time. Convert adds a
 * single cash register row first. It then groups the receipts by financial report, and for each
 * report it adds a closing row followed by each receipt's transaction row, line rows, VAT rows and
 * payment rows. The helper methods build one row type each. Child rows are tied to their receipt
 * by copying the transaction row's SEQUENZNUMMER, and rows are tied to their closing by the
 * report's ReportID. The register id is written as the fixed value 1 (or "1") in every table.
 */
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Cashregister;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.CashpointClosing;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Lines;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.LinesVat;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Transactons;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Vat;
using Common_Journal.JournalModels.StandardJournal.Current;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Preconditions;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.JournalModels.Tables.Clerk;
using System;
using System.Globalization;

namespace Common_Journal.Converter.StandardJournal.AudiconAKO
{
    /// <summary>
    /// Converter from a standard journal to the AKO table layout. It keeps no state of its own;
    /// each Convert call builds a fresh target model from the parameter it is given.
    /// </summary>
    public class StandardJournalToAudiconAKO : AJournalConverter
    {
        #region Constructors

        /// <summary>
        /// Hands the base class the metadata looked up for the AKO model at the fixed version
        /// "1.0.5" and the metadata for the standard journal. TargetModel, read later for the
        /// closing row's MODELL_VERSION, is not assigned in this class.
        /// </summary>
        public StandardJournalToAudiconAKO() : base(DatamodelFactory.Instance.GetMetadataByType(FiscalDataModel.AudiconAKODK, "1.0.5"), DatamodelFactory.Instance.GetMetadataByType(FiscalDataModel.StandardJournal, ""))
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// A result object is always returned. Its Result is set only when the source model is a
        /// standard journal; for any other source type, the result comes back as the
        /// ConversionResult constructor left it.
        /// </summary>
        public override ConversionResult Convert(ConversionParameter pPara)
        {
            /** Create Result Object. **/
            var result = new ConversionResult(pPara);

            /** Get Source Journal. **/
            var sourceJournal = pPara.SourceModel as JournalModels.StandardJournal.Current.StandardJournal;
            // The as-cast gives null both for a null SourceModel and for a model of another type,
            // and either case skips all conversion.
            if (sourceJournal != null)
            {
                /** Create IDEA Journal. **/
                var audicon = new AudiconAKODK(sourceJournal.RegisterInfo);

                /** Cashpoint. **/
                var cashpointRow = this.RegisterInfo2CashreigsterRow(sourceJournal.RegisterInfo);
                // The register row is added before any closing or transaction row, so it precedes
                // all report data in the target.
                audicon.AddRow(cashpointRow);

                // Result is assigned before the receipts are processed. The rows added below still
                // reach the caller because they go into this same object.
                result.Result = audicon;

                /** Receipt Handling. **/
                if (sourceJournal.Receipts != null)
                {
                    /** Create Reports. **/
                    var reports = sourceJournal.Receipts.GroupByFinancialReport(1, true, false);

                    if (reports != null)
                    {
                        // These three locals are declared outside the loop and overwritten on each
                        // pass. Each pass holds the current report, its closing row and its
                        // receipts.
                        FinancialReport financialReport;
                        CashpointClosingRow cashpointClosingRow;
                        ReceiptList sortedReceipts;

                        foreach (var tuple in reports)
                        {
                            /** Get Parameters. **/
                            financialReport = tuple.Key;
                            // Each report's closing row is added before the transaction rows of
                            // its receipts.
                            cashpointClosingRow = this.FinancialReport2CashpointClosingRow(financialReport, sourceJournal.TaxpayerInfo, sourceJournal.RegisterInfo);
                            audicon.AddRow(cashpointClosingRow);

                            sortedReceipts = tuple.Value;
                            foreach (var receipt in sortedReceipts)
                            {
                                /** Transactions. **/
                                var transactionRow = Receipt2TransactionRow(receipt, financialReport);
                                // The transaction row is added with 0 as the second argument,
                                // while payment rows below pass the report's ReportID in that
                                // position.
                                audicon.AddRow(transactionRow, 0);

                                /** Lines. **/
                                if (receipt is RegistrationReceiptWithPositions)
                                {
                                    var asRegistrationReceipt = receipt as RegistrationReceiptWithPositions;
                                    // The transaction row is passed in so each line can copy its
                                    // SEQUENZNUMMER.
                                    var linesRows = Receipt2Lines(asRegistrationReceipt, financialReport, transactionRow);
                                    audicon.AddRow(linesRows);

                                    /** LinesVat. **/
                                    if (receipt is JournalModels.StandardJournal.Current.Receipt.Registration.Abstract.TaxableReceipt)
                                    {
                                        var asTaxableReceipt = receipt as JournalModels.StandardJournal.Current.Receipt.Registration.Abstract.TaxableReceipt;

                                        // The target's Vat table is passed so each tax rate can be
                                        // turned into that table's key.
                                        var linesVatRows = this.Receipt2TransactionVatRow(asTaxableReceipt, transactionRow, audicon.Vat);
                                        audicon.AddRow(linesVatRows);
                                    }
                                }

                                /** DataPayment. **/
                                if (receipt is PayableReceipt)
                                {
                                    var payable = receipt as PayableReceipt;
                                    var dataPaymentRows = this.Receipt2DataPaymentRows(payable, transactionRow, financialReport);
                                    // Unlike the transaction rows, the payment rows are added with
                                    // the report's ReportID as the second argument.
                                    audicon.AddRow(dataPaymentRows, financialReport.ReportID);
                                }
                            }
                        }
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// Builds one payment row per payment element of the receipt. If the receipt, its payment
        /// or its element list is null, the list comes back empty rather than null.
        /// </summary>
        private Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.DataPayment.DatapaymentRows Receipt2DataPaymentRows(PayableReceipt payable, TransactionRow pBelongsToTransactionRow, FinancialReport pBelongsToReport)
        {
            var result = new Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.DataPayment.DatapaymentRows();

            if (payable != null && payable.ReceiptPayment != null && payable.ReceiptPayment.Elements != null)
            {
                foreach (var element in payable.ReceiptPayment.Elements)
                {
                    // Each row starts as a payment in base currency: the element's Amount goes to
                    // BASISWAEH_BETRAG and the currency is EUR. The sequence number and report
                    // number link the row to its transaction and closing.
                    var dataPayment = new Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.DataPayment.DataPaymentRow()
                    {
                        BASISWAEH_BETRAG = element.Amount,
                        SEQNUMMER = pBelongsToTransactionRow.SEQUENZNUMMER,
                        ZAHLART_NAME = element.PaymentTypeName,
                        ZAHLART_TYP = this.CashflowType2ZahlartTyp(element.CashflowType),
                        Z_NR = pBelongsToReport.ReportID,
                        Z_KASSE_ID = 1,
                        ZAHLWAEH_CODE = CurrencyCode.EUR
                    };

                    // Only foreign currency elements replace the currency code and fill the amount
                    // in the paid currency. Every other element keeps EUR and leaves that amount
                    // unset.
                    if (element is ForeignCurrencyPaymentElement)
                    {
                        var asForeign = element as ForeignCurrencyPaymentElement;
                        dataPayment.ZAHLWAEH_CODE = asForeign.Currency.CurrencyCode;
                        dataPayment.ZAHLSAEH_BETRAG = asForeign.ValueForeignCurrency;
                    }

                    result.Add(dataPayment);
                }
            }

            return result;
        }

        /// <summary>
        /// Maps a cash flow type to an AKO payment kind. Cash and ForeignCurrency map to Bar;
        /// ElectronicCash maps to ECKarte; Credit, Check, Coupon and Other map to Unbar; and
        /// Unknown maps to Keine.
        /// </summary>
        private Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Payment.ZahlartTyp CashflowType2ZahlartTyp(CashFlowType pType)
        {
            switch (pType)
            {
                case CashFlowType.Cash:
                    return Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Payment.ZahlartTyp.Bar;

                case CashFlowType.ElectronicCash:
                    return Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Payment.ZahlartTyp.ECKarte;

                case CashFlowType.Credit:
                    return Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Payment.ZahlartTyp.Unbar;

                case CashFlowType.Unknown:
                    return Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Payment.ZahlartTyp.Keine;

                case CashFlowType.Check:
                    return Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Payment.ZahlartTyp.Unbar;

                case CashFlowType.ForeignCurrency:
                    return Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Payment.ZahlartTyp.Bar;

                case CashFlowType.Coupon:
                    return Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Payment.ZahlartTyp.Unbar; //Nicht eindeutig in der Schnittstelle
                
                case CashFlowType.Other:
                    return Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Payment.ZahlartTyp.Unbar; //Nicht eindeutig in der Schnittstelle.              

                // Only a value outside the named members, such as an integer cast to the enum,
                // reaches this branch. It throws, and since Convert does not catch the exception,
                // the whole conversion stops.
                default:
                    throw new ArgumentOutOfRangeException("pType");
            }
        }

        /// <summary>
        /// Builds one line row per position of the receipt. Each line copies the report number and
        /// the transaction's sequence number, so the lines can be joined back to their receipt.
        /// </summary>
        private static Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Lines.LineRows Receipt2Lines(RegistrationReceiptWithPositions positionalReceipt, FinancialReport pBelongsToReport, Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Transactons.TransactionRow pBelongsToTransactionRow)
        {
            var result = new Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Lines.LineRows();
            // This is the INHOUSE default for receipts that are not taxable.
            var inHouse = "0";

            if (positionalReceipt is JournalModels.StandardJournal.Current.Receipt.Registration.Abstract.TaxableReceipt)
            {
                var taxableReceipt = positionalReceipt as JournalModels.StandardJournal.Current.Receipt.Registration.Abstract.TaxableReceipt;
                // The INHOUSE column takes the inverse of the take-out flag as "1" or "0", and every
                // line of the receipt shares it. Receipts that are not taxable keep "0".
                inHouse = BooleanToNumericString(!taxableReceipt.Taxes.IsTakeOutReceipt);
            }

            // With null positions the method returns an empty list, and the transaction row stays
            // without lines.
            if (positionalReceipt.Positions != null)
            {
                /** Positions. **/
                foreach (var position in positionalReceipt.Positions)
                {
                    // Every line starts with factor 1 and the register id "1". P_STORNO holds "1"
                    // or "0" from the position's cancel flag.
                    var lineRow = new Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Lines.LineRow()
                    {
                        Z_NR = pBelongsToReport.ReportID,
                        INHOUSE = inHouse,
                        POS_ZEILE = position.PositionNumber,
                        TEXT = position.PositionText,
                        P_STORNO = BooleanToNumericString(position.IsCanceled),
                        FAKTOR = 1,
                        SEQNUMMER = pBelongsToTransactionRow.SEQUENZNUMMER,
                        POS_KASSE_ID = "1"
                    };

                    // Only the first matching type branch fills the amount. A position that
                    // matches none of them keeps STK_BRUTTO unset but is still added.
                    if (position is ATaxableItemPosition)
                    {
                        var asItemPosition = position as ATaxableItemPosition;
                        // Item positions also fill the article number, quantity, fixed unit text
                        // and product group. The other position kinds leave these columns empty.
                        lineRow.ART_NR = asItemPosition.Item.ID.ToString();
                        lineRow.EINHEIT = "Stück";
                        lineRow.FAKTOR = 1;
                        lineRow.MENGE = asItemPosition.Multiplier;
                        lineRow.WARENGR = asItemPosition.Item.BelongsToGroupName;
                        lineRow.WARENGR_ID = asItemPosition.Item.BelongsToGroupID;
                        // STK_BRUTTO holds the unit price, found by dividing the position total by
                        // its multiplier. For example, Amount 7.50 with Multiplier 3 gives 2.50,
                        // and MENGE holds 3.
                        lineRow.STK_BRUTTO = asItemPosition.Amount / asItemPosition.Multiplier;
                    }
                    else if (position is ChargeDiscountPosition)
                    {
                        var asDiscountPosition = position as ChargeDiscountPosition;
                        // Charge or discount positions, pay-in or pay-out positions, and cancel
                        // positions copy their Amount unchanged as the line amount.
                        lineRow.STK_BRUTTO = asDiscountPosition.Amount;
                    }
                    else if (position is PayinPayoutPosition)
                    {
                        var asPaidInOutPosition = position as PayinPayoutPosition;
                        lineRow.STK_BRUTTO = asPaidInOutPosition.Amount;
                    }
                    else if (position is ACancelPosition)
                    {
                        var asCanceledPosition = position as ACancelPosition;
                        lineRow.STK_BRUTTO = asCanceledPosition.Amount;
                    }

                    // The business case is chosen by the helper below. GVNAME records the
                    // position's runtime class name, whatever kind it is.
                    lineRow.GVTYP = StandardJournalToAudiconAKO.GetBusinessCaseByPositionType(position);
                    lineRow.GVNAME = position.GetType().Name;
                    result.Add(lineRow);
                }
            }

            return result;
        }

        /// <summary>
        /// Picks the business case from the position kind and the sign of its amount. Positions
        /// that are not items, pay-ins or pay-outs, or charges or discounts, such as cancel
        /// positions, fall through to Umsatz. The type checks here run in a different order than in
        /// Receipt2Lines.
        /// </summary>
        private static GVTyp GetBusinessCaseByPositionType(ARegistrationReceiptPosition position)
        {
            if (position is ATaxableItemPosition)
            {
                return GVTyp.Umsatz;
            }
            else if (position is PayinPayoutPosition)
            {
                var asPayout = position as PayinPayoutPosition;

                // Only a strictly positive amount counts as a pay-in. An amount of 0, like any
                // negative one, is reported as Auszahlung.
                if (asPayout.Amount > 0)
                {
                    return GVTyp.Einzahlung;
                }
                else
                {
                    return GVTyp.Auszahlung;
                }
            }
            else if (position is ChargeDiscountPosition)
            {
                var asDiscount = position as ChargeDiscountPosition;

                // The sign rule is the same for charges and discounts: for example, +2.00 gives
                // Aufschlag, while -2.00 or 0 gives Rabatt.
                if (asDiscount.Amount > 0)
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
        /// Writes one VAT row for each tax rate of each taxable position. A position with three
        /// rates gives three rows, so there is no summing per rate. Positions that are not taxable,
        /// and null lists, add nothing.
        /// </summary>
        private Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.LinesVat.LinesVatRows Receipt2TransactionVatRow(JournalModels.StandardJournal.Current.Receipt.Registration.Abstract.TaxableReceipt asTaxable, TransactionRow pBelongsToTransactionRow, Vat pVatTable)
        {
            var result = new LinesVatRows();

            if (asTaxable != null && asTaxable.Positions != null)
            {
                foreach (var position in asTaxable.Positions)
                {
                    if (position is ATaxablePosition)
                    {
                        var asTaxablePos = position as ATaxablePosition;
                        if (asTaxablePos.Taxrates != null)
                        {
                            foreach (var tax in asTaxablePos.Taxrates)
                            {
                                // The key starts at 0 and is overwritten by whichever Vat table
                                // lookup applies.
                                var uSchlüssel = 0;

                                // A known tax rate type is looked up by type. Only when the type
                                // is NA is the numeric rate used to find the key.
                                if (tax.TaxrateType != TaxrateTypes.NA)
                                {
                                    uSchlüssel = pVatTable.GetIDByType(tax.TaxrateType);
                                }
                                else
                                {
                                    uSchlüssel = pVatTable.GetIDByRate(tax.Rate);
                                }

                                // Gross, net and tax amounts are copied from the rate entry as
                                // they are, and the row is joined to its receipt through the
                                // sequence number.
                                var linesVatRow = new LinesVatRow()
                                {
                                    SEQNUMMER = pBelongsToTransactionRow.SEQUENZNUMMER,
                                    BRUTTO = tax.GrossAmount,
                                    NETTO = tax.NetAmount,
                                    UST = tax.TaxAmount,
                                    Z_KASSE_ID = "1",
                                    UST_SCHLUESSEL = uSchlüssel,
                                };
                                result.Add(linesVatRow);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the transaction row for one receipt from its header, its notes and, for taxable
        /// receipts, its tax totals. The row's SEQUENZNUMMER is not set here, yet the line, VAT and
        /// payment rows copy it afterwards.
        /// </summary>
        private static Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Transactons.TransactionRow Receipt2TransactionRow(AReceipt transaction, FinancialReport pBelongsToReport)
        {
            // Dates and times in fixed formats, with seconds, whatever the machine's culture.
            var result = new TransactionRow()
            {
                AKO_BONTYP = "0",
                BON_NR = transaction.Header.ReceiptNumber,
                Z_NR = pBelongsToReport.ReportID,
                BON_START_DATUM = transaction.Header.StartDateTime.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture),
                BON_ENDE_DATUM = transaction.Header.EndDateTime.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture),
                BON_START_ZEIT = transaction.Header.StartDateTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture),
                BON_ENDE_ZEIT = transaction.Header.EndDateTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture),
            };

            // BON_STORNO is "1" only for a cancelable receipt whose Canceled flag is set. Every
            // other receipt gets "0".
            if (transaction is CancelableReceipt)
            {
                var asCancelableReceipt = transaction as CancelableReceipt;
                result.BON_STORNO = BooleanToNumericString(asCancelableReceipt.Canceled);
            }
            else
            {
                result.BON_STORNO = "0";
            }

            // BESCHREIBUNG records the receipt's runtime class name.
            result.BESCHREIBUNG = transaction.GetType().Name;

            // The clerk id is stored as text, and the buyer type is fixed to Kunde for every
            // receipt.
            result.BEDIENER_ID = transaction.Header.ClerkInfo.ClerkID.ToString();
            result.BEDIENER_NAME = transaction.Header.ClerkInfo.ClerkName;
            // The notes are written in whatever form their ToString returns.
            result.NOTIZ = transaction.GetNotes().ToString();
            result.Z_KASSE_ID = "1";
            result.KUNDE_TYP = BuyerType.Kunde;

            // The gross total is filled only for taxable receipts and comes from the receipt's tax
            // summary. Other receipts leave UMS_BRUTTO at its default.
            if (transaction is JournalModels.StandardJournal.Current.Receipt.Registration.Abstract.TaxableReceipt)
            {
                var sumInfo = transaction as JournalModels.StandardJournal.Current.Receipt.Registration.Abstract.TaxableReceipt;
                result.UMS_BRUTTO = sumInfo.Taxes.GetTotalGrossAmount();
            }

            return result;
        }

        /// <summary>
        /// Encodes a flag as "1" for true and "0" for false. This one helper serves the cancel
        /// flags of receipts and positions as well as the inverted take-out flag for INHOUSE.
        /// </summary>
        private static string BooleanToNumericString(bool canceled)
        {
            if (canceled)
            {
                return "1";
            }

            return "0";
        }

        /// <summary>
        /// Builds the single register row. Currency and register id are fixed, and brand, model,
        /// serial and software version come from the journal's register info.
        /// </summary>
        private Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Cashregister.CashregisterRow RegisterInfo2CashreigsterRow(RegisterInfo registerInfo)
        {
            var row = new CashregisterRow()
            {
                KASSE_BASISWAEHRUNG_CODE = CurrencyCode.EUR,
                KASSE_BRAND = registerInfo.Brand,
                KASSE_ID = "1",
                KASSE_MODELL = registerInfo.CashregisterModel,
                KASSE_SERIENNR = registerInfo.Serial,
                KASSE_SOFTWARE_BRAND = "",
                KASSE_SOFTWARE_VERSION = registerInfo.SoftwareVersion
            };

            return row;
        }

        /// <summary>
        /// Builds one closing row per financial report. It covers the report's time stamp, its
        /// receipt number range, the taxpayer data when present, and payment totals summed by cash
        /// flow type.
        /// </summary>
        private Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.CashpointClosing.CashpointClosingRow FinancialReport2CashpointClosingRow(FinancialReport financialReport, Common_Journal.General.TaxpayerInfo.TaxpayerInfo pTInfo, Common_Journal.JournalModels.General.RegisterInfo pRegisterInfo)
        {
            // Closing date and time come from the report's end time, in fixed formats.
            var tWhenClosingCreated = financialReport.Header.EndDateTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            // The closing date and time both come from the report's end time, in the same fixed
            // formats as the transaction rows.
            var dWhenCreated = financialReport.Header.EndDateTime.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
            var kasseID = pRegisterInfo.Serial;

            // The sequence range runs from the lowest to the highest receipt number among the
            // report's receipts. For example, receipts 41, 42 and 45 give START 41 and END 45.
            var row = new CashpointClosingRow()
            {
                ENDE_SEQUENZNUMMER = financialReport.ContainingReceipts.GetHeighestReceiptNumber(),
                START_SEQUENZNUMMER = financialReport.ContainingReceipts.GetLowestReceiptNumber(),
                ERSTELLUNG_ZEIT = tWhenClosingCreated,
                Z_ERSTELLUNG = dWhenCreated,
                Z_NR = financialReport.ReportID,
                LAND = CountryCode.DEU,
                Z_KASSE_ID = "1"
            };

            // MODELL_VERSION is filled only when a target model is known; otherwise it stays
            // unset.
            if (TargetModel != null)
            {
                row.MODELL_VERSION = this.TargetModel.GetVersionAsString();
            }

            var tInfo = pTInfo;

            // Name, VAT id and tax number are set only when taxpayer info is supplied, and the
            // address columns only when that info has an address.
            if (tInfo != null)
            {
                row.NAME = tInfo.Name;
                row.USTID = tInfo.VatID;
                row.STNR = tInfo.TaxpayerID;

                if (tInfo.Adress != null)
                {
                    row.ORT = tInfo.Adress.City;
                    row.PLZ = tInfo.Adress.PostalCode;
                    row.STRASSE = tInfo.Adress.Street;
                }
            }

            // The payment totals come back keyed by cash flow type. If the lookup returns null,
            // both sum columns stay unset.
            var payments = financialReport.ContainingReceipts.GetPaymentTypeValues();

            if (payments != null)
            {
                // Types that are missing from the totals count as 0 toward the cash sum.
                var cash = 0.0M;

                if (payments.ContainsKey(CashFlowType.Cash))
                {
                    cash = payments[CashFlowType.Cash];
                }

                var foreignCurrency = 0.0M;

                if (payments.ContainsKey(CashFlowType.ForeignCurrency))
                {
                    foreignCurrency = payments[CashFlowType.ForeignCurrency];
                }

                var sum = 0.0M;

                // The total adds up every payment type in the dictionary, whatever its kind.
                foreach (var pay in payments)
                {
                    sum += pay.Value;
                }

                // The cash sum counts the same two types that CashflowType2ZahlartTyp maps to Bar.
                // For example, Cash 100, ForeignCurrency 20 and ElectronicCash 50 give
                // SUMME_BARZAHLUNGEN 120 and SUMME_ZAHLUNGEN 170.
                row.SUMME_BARZAHLUNGEN = cash + foreignCurrency;
                row.SUMME_ZAHLUNGEN = sum;
            }

            return row;
        }
        #endregion   
    }
}
