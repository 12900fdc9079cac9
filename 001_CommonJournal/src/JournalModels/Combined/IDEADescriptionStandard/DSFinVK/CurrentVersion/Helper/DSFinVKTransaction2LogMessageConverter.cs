/*
 * Builds a transaction LogMessage from one DSFinV-K receipt header row and the export tables that
 * belong to it. Convert first takes the client ID from the cash register master table. It then
 * reads the TSE transaction row and the TSE master row to fill protocol data, the signature and
 * the process type. That process type selects, through ProcessDataFactory, either invoice data
 * built from the receipt's tax and payment rows, or order-receipt positions built from the
 * position rows. Every lookup is keyed by the receipt's Z_NR, Z_ERSTELLUNG and Z_KASSE_ID, plus
 * BON_ID or TSE_ID for per-receipt or per-TSE rows. The private helpers turn the export's strings
 * into enums, numbers and byte lists.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten.Rows;
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten;
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonkopf_Ust.Rows;
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonkopf_Ust;
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable.Rows;
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable;
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows;
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen;
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen.Rows;
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_TSE;
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen.Row;
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen;
    using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
    using CytaNex.Helper.ByteList;
    using CytaNex.LogMessages.Meta;
    using SignatureAlgorithm = CytaNex.LogMessages.Meta.SignatureAlgorithm;
    using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
    using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
    using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
    using CytaNex.LogMessages;
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
    using CytaNex.LogMessages.ApplicationData;
    using CytaNex.LogMessages.ApplicationData.General;
    using CytaNex.LogMessages.ApplicationData.Transaction;
    using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific;
    using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;
    using CytaNex.LogMessages.ProtocolData;
    using CytaNex.LogMessages.Sig;

    /// <summary>
    /// Holds no state; every method is static and works only on its arguments, so calls may run in
    /// any order and concurrently.
    /// </summary>
    public static class DSFinVKTransaction2LogMessageConverter
    {
        /// <summary>
        /// Throws ArgumentNullException for a null argument and ArgumentException when the cash
        /// register table is absent. Every other table is optional, and a missing table or row only
        /// leaves its fields unset. ProcessData is built only when a TSE row supplies a non-empty
        /// process type.
        /// </summary>
        public static LogMessage Convert(BonkopfRow pTransaction, AIDEADescriptionTableList pTables)
        {
            #region parameter check

            if (pTables == null)
            {
                throw new ArgumentNullException(nameof(pTables));
            }
            if (pTransaction == null)
            {
                throw new ArgumentNullException(nameof(pTransaction));
            }
            #endregion

            // The message is typed as a transaction log and gets its CertifiedDataTransaction
            // before any lookup, so a receipt without any TSE data still returns a message with
            // these two parts.
            LogMessage lRetLogMsg = new LogMessage()
            {
                ApplicationData = new ApplicationData()
                {
                    CertifiedDataType = CertifiedDataType.LogTra
                }
            };

            CertifiedDataTransaction lCertifiedDataTransaction = new CertifiedDataTransaction();
            lRetLogMsg.ApplicationData.CertifiedData = lCertifiedDataTransaction;

            // Client ID
            // get Cashregister_Kassen_ID from 
            StammKassenTable lStammKassenTable = pTables.GetByTableType(typeof(StammKassenTable)) as StammKassenTable;
            // Only this table is required; if no row matches the three keys, ClientID simply stays
            // unset.
            if (lStammKassenTable == null)
            {
                throw new ArgumentException("CashregisterTable not set");
            }
            StammKassenRow lStammKassenRow = lStammKassenTable.GetRowByKeys(
                pTransaction.Z_NR,
                pTransaction.Z_ERSTELLUNG,
                pTransaction.Z_KASSE_ID);
            if (lStammKassenRow != null)
            {
                lCertifiedDataTransaction.ClientID = lStammKassenRow.KASSE_SERIENNR;
            }

            // ab Version 2.2
            StammTSETable lTSEStammTable =                pTables.GetByTableType(typeof(StammTSETable)) as StammTSETable;
            TSETransaktionenTable lTSETransactionTable =
                pTables.GetByTableType(typeof(TSETransaktionenTable)) as TSETransaktionenTable;
            // Both TSE tables must be present. If either is missing, protocol data, signature,
            // transaction number and process type all stay unset, and the process data block
            // further down is skipped as a result.
            if ((lTSETransactionTable != null) && (lTSEStammTable != null))
            {
                TSETransaktionenRow lTSERow = lTSETransactionTable.GetRowByKeys(pTransaction.Z_NR,
                    pTransaction.Z_ERSTELLUNG, pTransaction.Z_KASSE_ID, pTransaction.BON_ID);
                if (lTSERow != null)
                {
                    // ProtocolData is created only once a TSE row has been found, so a message
                    // without TSE data carries no protocol data at all.
                    if (lRetLogMsg.ProtocolData == null)
                    {
                        lRetLogMsg.ProtocolData = new ProtocolData();
                    }

                    // long.Parse throws FormatException on non-numeric text; only an empty or null
                    // value is skipped.
                    if (!string.IsNullOrEmpty(lTSERow.TSE_TANR))
                    {
                        // (BT-TAN, BE) TptTransactionNumber
                        lCertifiedDataTransaction.TransactionID = long.Parse(lTSERow.TSE_TANR);
                    }

                    // (BT-TLTIME, BM) 
                    lRetLogMsg.ProtocolData.LogTime = DateTime.Parse(lTSERow.TSE_TA_ENDE);
                    // TSE_TA_ENDE is not checked for emptiness, so an empty or unreadable end time
                    // makes DateTime.Parse throw with the current culture. A time without zone
                    // information is read as local time and shifted to UTC here.
                    lRetLogMsg.ProtocolData.LogTime = lRetLogMsg.ProtocolData.LogTime.ToUniversalTime();

                    if (!string.IsNullOrEmpty(lTSERow.TSE_TA_SIGZ))
                    {
                        // (BT-SZ, BN) 
                        lRetLogMsg.ProtocolData.SignatureCounter = long.Parse(lTSERow.TSE_TA_SIGZ);
                    }

                    // The TSE master row is matched by the TSE_ID taken from the transaction row,
                    // not by a field of the receipt.
                    StammTSERow lTSEStammRow = lTSEStammTable.GetByKeys(pTransaction.Z_NR,
                        pTransaction.Z_ERSTELLUNG,
                        pTransaction.Z_KASSE_ID,
                        lTSERow.TSE_ID);
                    // The serial number is Base64-decoded into bytes. An algorithm string that
                    // does not match the enum becomes the enum's default value instead of failing.
                    if (lTSEStammRow != null)
                    {
                        // (BT-SNR, BO)
                        lRetLogMsg.ProtocolData.SerialNumber =
                            DecodeBase64HexString2ByteList(lTSEStammRow.TSE_SERIAL);

                        // (BT-RVLR, BB) TptAsymmetricSignatureAlgorithm 
                        lRetLogMsg.ProtocolData.SignatureAlgorithm =
                            String2SignatureAlgo(lTSEStammRow.TSE_SIG_ALGO);
                    }

                    // The signature is attached only when present. Invalid Base64 throws
                    // FormatException.
                    if (!string.IsNullOrEmpty(lTSERow.TSE_TA_SIG))
                    {
                        // (BT-SIG, AX) 
                        lRetLogMsg.Signature =
                            new Signature()
                            {
                                SignatureValue = DecodeBase64HexString2ByteList(lTSERow.TSE_TA_SIG)
                            };
                    }

                    // (BT-CTYP, BG) 
                    if (!string.IsNullOrEmpty(lTSERow.TSE_TA_VORGANGSART))
                    {
                        // The raw string is kept next to its enum value.
                        // ProcessTypeString2ProcessType throws for any string other than its three
                        // known values, which aborts the whole conversion.
                        string lProcessTypeAsString = lTSERow.TSE_TA_VORGANGSART;
                        lCertifiedDataTransaction.ProcessDataType =
                            new ProcessDataDataType()
                            {
                                AsEnum = ProcessTypeString2ProcessType(lProcessTypeAsString),
                                AsString = lProcessTypeAsString
                            };
                    }
                }
            }

            // (BT-CTD, BI)
            if (lCertifiedDataTransaction.ProcessDataType != null)
            {
                // The factory chooses the concrete process data class. Only the invoice and
                // order-receipt kinds are filled below; any other kind is still attached at the
                // end, as the factory returned it.
                AProcessData lProcessData = ProcessDataFactory.GetByProcessDataType(lCertifiedDataTransaction.ProcessDataType.AsEnum);

                // if the data is typed as an invoice
                if (lProcessData is InvoiceProcessData)
                {
                    InvoiceProcessData lInvoiceProcessData = lProcessData as InvoiceProcessData;
                    // BON_TYP is parsed case-insensitively, and an unknown value throws out of
                    // Convert.
                    lInvoiceProcessData.DSFinVKProcessType = BonTyp2Transactiontype(pTransaction.BON_TYP);

                    // Assigned here and again after the branches; both assignments refer to the
                    // same object.
                    lCertifiedDataTransaction.ProcessData = lInvoiceProcessData;

                    // Invoice.XML.Taxes
                    Bonkopf_UstTable lReceiptTaxesTable = pTables.GetByTableType(typeof(Bonkopf_UstTable)) as Bonkopf_UstTable;
                    if (lReceiptTaxesTable != null)
                    {
                        // Taxes stays unset when the tax table is missing. With the table present
                        // but no rows, the builder still returns seven zero entries.
                        var lReceiptTaxesRows = lReceiptTaxesTable.GetRowsByKey(
                            pTransaction.Z_NR,
                            pTransaction.Z_ERSTELLUNG,
                            pTransaction.Z_KASSE_ID, 
                            pTransaction.BON_ID);

                        lInvoiceProcessData.Taxes = BuildInvoiceTaxesFromRows(lReceiptTaxesRows);
                    }

                    // Invoice.XML.PaymentAmounts
                    BonKopf_ZahlartenTable lPaymentTable = pTables.GetByTableType(typeof(BonKopf_ZahlartenTable)) as BonKopf_ZahlartenTable;
                    if (lPaymentTable != null)
                    {
                        var lPaymentRows = lPaymentTable.GetRowsByKeys(
                            pTransaction.Z_NR,
                            pTransaction.Z_ERSTELLUNG,
                            pTransaction.Z_KASSE_ID,
                            pTransaction.BON_ID);

                        // PaymentAmounts stays unset when the payment table is missing.
                        lInvoiceProcessData.PaymentAmounts = BuildInvoicePaymentAmountsFromRows(lPaymentRows);
                    }
                }
                // if the data is typed as an order receipt
                else if (lProcessData is ProcessDataOrderReceipt)
                {
                    ProcessDataOrderReceipt lProcessOrderData = lProcessData as ProcessDataOrderReceipt;

                    // bon pos
                    BonPosTable lPosTable = pTables.GetByTableType(typeof(BonPosTable)) as BonPosTable;
                    if (lPosTable != null)
                    {
                        var lPosRows = lPosTable.GetRowsByKeys(
                            pTransaction.Z_NR,
                            pTransaction.Z_ERSTELLUNG,
                            pTransaction.Z_KASSE_ID,
                            pTransaction.BON_ID);

                        // A null row collection leaves Positions null. An empty collection yields
                        // an empty PositionList.
                        if (lPosRows != null)
                        {
                            lProcessOrderData.Positions = new PositionList();
                            foreach (var lParsedPosRow in lPosRows)
                            {
                                decimal lQuantity = 0;
                                if (!string.IsNullOrEmpty(lParsedPosRow.MENGE))
                                {
                            // Unlike payment amounts and taxes, the quantity is parsed with the
                            // current culture and without replacing commas. An empty value counts
                            // as 0.
                            lQuantity = decimal.Parse(lParsedPosRow.MENGE);
                                }
                            // The article text is wrapped in single quotes, so an empty text
                            // becomes two quote characters.
                            string lArticle = "'" + lParsedPosRow.ARTIKELTEXT + "'";
                            decimal lGtin = 0;
                                if (!string.IsNullOrEmpty(lParsedPosRow.STK_BR))
                                {
                            // The third value passed to Add comes from STK_BR, is also parsed with
                            // the current culture and defaults to 0 when empty.
                            lGtin = decimal.Parse(lParsedPosRow.STK_BR);
                                }
                            lProcessOrderData.Positions.Add(lQuantity, lArticle, lGtin);
                            }
                        }
                    }
                }

                // Runs for every kind returned by the factory, including kinds neither branch
                // handled.
                lCertifiedDataTransaction.ProcessData = lProcessData;
            }

            return lRetLogMsg;
        }

        /// <summary>
        /// Returns an empty PaymentAmounts for a null collection and skips null rows. Payment type
        /// and currency are parsed before the amount, so an unknown type or currency throws even
        /// when the amount is empty. Each amount goes to AddOrAggregateByType together with its
        /// type and currency; for example "12,50" is passed as 12.50.
        /// </summary>
        private static PaymentAmounts BuildInvoicePaymentAmountsFromRows(IReadOnlyCollection<BonKopf_ZahlartRow> pPaymentRows)
        {
            PaymentAmounts lRet = new PaymentAmounts();

            if (pPaymentRows != null)
            {
                foreach (BonKopf_ZahlartRow lParsedPaymentAmountRow in pPaymentRows)
                {
                    if (lParsedPaymentAmountRow != null)
                    {
                        DSFinVKPaymentType lPaymentType = PaymentTypeString2PaymentType(lParsedPaymentAmountRow.ZAHLART_TYP);
                        CurrencyCodes lCurrency = CurrencyCodeString2CurrencyCode(lParsedPaymentAmountRow.ZAHLWAEH_CODE);
                        decimal lAmount = 0;
                        if (!string.IsNullOrEmpty(lParsedPaymentAmountRow.ZAHLWAEH_BETRAG))
                        {
                            // A comma or a dot is read as the decimal separator on every machine.
                            // An empty amount counts as 0.
                            lAmount = decimal.Parse(lParsedPaymentAmountRow.ZAHLWAEH_BETRAG.Replace(",", "."), CultureInfo.InvariantCulture);
                        }

                        lRet.AddOrAggregateByType(lAmount, lPaymentType, lCurrency);
                    }
                }
            }

            return lRet;
        }

        /// <summary>
        /// Always visits the tax IDs 1 to 7, whether or not a row exists, so a missing row
        /// contributes 0 under its ID. Gross amounts are read with comma or dot as the decimal
        /// separator. Example: rows with key "5" = "10,00" and key "6" = "2,50" are both passed to
        /// AddOrAggregateByID under ID 7, as 10.00 and 2.50.
        /// </summary>
        private static TaxesList BuildInvoiceTaxesFromRows(List<BonkopfUstRow> pReceiptTaxesRows)
        {
            TaxesList lRet = new TaxesList() { };

            // relevant values set specifically in Datenfassung V1.1+ 
            for (int lParsedTaxInd = 0; lParsedTaxInd < 7; lParsedTaxInd++)
            {
                // The loop index runs from 0 to 6, giving export tax keys 1 to 7.
                int lParsedTaxID = lParsedTaxInd + 1;
                decimal lValue = 0;
                var lReceiptTaxRowSet = GetUstRowByID(lParsedTaxID, pReceiptTaxesRows);
                if (lReceiptTaxRowSet != null)
                {
                    if (!string.IsNullOrEmpty(lReceiptTaxRowSet.BON_BRUTTO))
                    {
                        lValue = decimal.Parse(lReceiptTaxRowSet.BON_BRUTTO.Replace(",", "."), CultureInfo.InvariantCulture);
                    }
                }

                // NULL group taxes are taxID 6 in the spec in DSFinVK V1.1
                // NULL group taxes are taxID 7 in the logmessage sigspec
                if (lParsedTaxID >= 5)
                {
                    // Keys 5, 6 and 7 all collapse into 7, so the list receives IDs 1 to 4 and 7
                    // only.
                    lParsedTaxID = 7;
                }

                lRet.AddOrAggregateByID(lValue, lParsedTaxID);
            }

            // now set the classsification in the list
            SetTaxIDClassification(lRet);

            return lRet;
        }

        /// <summary>
        /// Maps IDs 1 to 4 and 7 to their classifications; an entry with any other ID keeps the
        /// classification it already has. Null lists and null items are skipped.
        /// </summary>
        private static void SetTaxIDClassification(TaxesList pInvoiceTaxes)
        {
            if (pInvoiceTaxes != null)
            {
                foreach (var lParsedTaxItem in pInvoiceTaxes)
                {
                    // if NullTax --> TaxClassification.NullUmsatz
                    if (lParsedTaxItem != null)
                    {
                        if (lParsedTaxItem.TaxID == 1)
                        {
                            lParsedTaxItem.TaxClassification = TaxClassification.Standard;
                        }
                        if (lParsedTaxItem.TaxID == 2)
                        {
                            lParsedTaxItem.TaxClassification = TaxClassification.Lowered;
                        }
                        if (lParsedTaxItem.TaxID == 3)
                        {
                            lParsedTaxItem.TaxClassification = TaxClassification.AverageOther;
                        }
                        if (lParsedTaxItem.TaxID == 4)
                        {
                            lParsedTaxItem.TaxClassification = TaxClassification.Average;
                        }
                        if (lParsedTaxItem.TaxID == 7)
                        {
                            lParsedTaxItem.TaxClassification = TaxClassification.TaxrateNotDeterminable;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares the key text exactly with the integer's decimal form; for example ID 3 matches
        /// only "3", not "03" or " 3". The first matching row wins, so later duplicates are
        /// ignored. Returns null for a null list or when nothing matches.
        /// </summary>
        private static BonkopfUstRow GetUstRowByID(int pUstID, List<BonkopfUstRow> pUstRows)
        {
            if (pUstRows != null)
            {
                foreach (BonkopfUstRow lParsedRow in pUstRows)
                {
                    // at this point the converted ustid is needed i.o.t create the tax
                    // try to convert to int ustid 
                    if (lParsedRow != null)
                    {
                        if (lParsedRow.UST_SCHLUESSEL == pUstID.ToString())
                        {
                            return lParsedRow;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Enum member names cannot contain '-', so hyphens become underscores before the exact,
        /// case-sensitive parse; for example "ecdsa-plain-SHA256" becomes "ecdsa_plain_SHA256".
        /// Enum.Parse also accepts numeric strings.
        /// </summary>
        private static SignatureAlgorithm String2SignatureAlgo(string pAsString)
        {
            // replace the minus signs for unterscore
            string lReplacedString = pAsString.Replace("-", "_");

            try
            {
                // Any parse failure falls back to default(SignatureAlgorithm), so an unknown
                // algorithm goes unnoticed in the result.
                return (SignatureAlgorithm)Enum.Parse(typeof(SignatureAlgorithm), lReplacedString);
            }
            catch (Exception)
            {
                // return the default value
                return default(SignatureAlgorithm);
            }


        }

        /// <summary>
        /// Decodes standard Base64 into raw bytes and wraps them in a ByteList. It is used for both
        /// the TSE serial and the signature, and invalid input throws FormatException.
        /// </summary>
        private static ByteList DecodeBase64HexString2ByteList(string pTSERowTSESerial)
        {
            byte[] lDecodedBase64String = System.Convert.FromBase64String(pTSERowTSESerial);
            return new ByteList((IEnumerable<byte>)lDecodedBase64String);
        }

        private static DSFinVKProcessType BonTyp2Transactiontype(string pAsString)
        {
            try
            {
                // Case-insensitive parse; the catch rethrows unchanged, so an unknown or empty
                // receipt type propagates out of Convert.
                return (DSFinVKProcessType)Enum.Parse(typeof(DSFinVKProcessType), pAsString, true);
            }
            catch (Exception)
            {
                throw;
            }
        }

        // Invoice.XML.Payment.CurrencyCode
        private static CurrencyCodes CurrencyCodeString2CurrencyCode(string pCodeAsString)
        {
            try
            {
                // Case-insensitive parse of the currency code; an unknown or empty code throws out
                // of the payment builder and so out of Convert.
                return (CurrencyCodes)Enum.Parse(typeof(CurrencyCodes), pCodeAsString, true);
            }
            catch (Exception)
            {
                throw;
            }
        }

        // Invoice.XML.Payment.PaymentType
        private static DSFinVKPaymentType PaymentTypeString2PaymentType(string pZahlartTyp)
        {
            try
            {
                // Case-insensitive parse of the payment type; failures propagate unchanged, as
                // with the currency code.
                return (DSFinVKPaymentType)Enum.Parse(typeof(DSFinVKPaymentType), 
                    pZahlartTyp, true);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Only the three exact, case-sensitive strings are accepted, so "bestellung" or a trailing
        /// space leads to ArgumentOutOfRangeException.
        /// </summary>
        private static AoProcessDataType ProcessTypeString2ProcessType(string pProcessType)
        {
            // Invoice.Transaction.ProcessData
            if (pProcessType == "Kassenbeleg-V1")
            {
                return AoProcessDataType.Kassenbeleg;
            }
            else if (pProcessType == "Bestellung")
            {
                return AoProcessDataType.Bestellung;
            }
            else if (pProcessType == "SonstigerVorgang")
            {
                return AoProcessDataType.SonstigerVorgang;
            }

            throw new ArgumentOutOfRangeException(nameof(pProcessType), pProcessType, "Unknown process type");
        }
    }
}
