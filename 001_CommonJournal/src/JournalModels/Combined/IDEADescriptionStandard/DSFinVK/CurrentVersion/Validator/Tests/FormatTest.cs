/*
 * Checks the column values of the DSFinV-K tables in the model against format rules and records
 * errors, warnings and info messages through the base class. DoValidation fetches thirteen tables
 * by type in a fixed order, hands each one to its own validator, and reports progress after each
 * step. Each table validator walks its rows, builds a DataOriginInfo that names the table and the
 * 1-based row, and passes single cell strings to shared helpers for dates, enums, booleans,
 * Base64, currency codes, tax keys, VAT IDs and numbers. Most helpers skip empty values
 * themselves. The plain date check and the currency check report empty input as an error, so each
 * caller decides which fields are optional by whether it guards the call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Transactions.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten.Rows;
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
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Ust.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen.Row;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.Meta;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests
{
    /// <summary>
    /// Runs as one test over a whole DSFinVK model; every finding is added through the base class's
    /// AddValidationError, AddValidationWarning and AddValidationInfo together with the row origin.
    /// </summary>
    public class FormatTest : ADSFinVKTest
    {
        /// <summary>
        /// Hands the test name, a description and the model to ADSFinVKTest; the constructor itself
        /// does no work.
        /// </summary>
        public FormatTest(DSFinVK pModel) : base(
            "Format-Test",
            "Checks if the columns are containing the correct formats specified in DSFinV-K-Spec",
            pModel
        )
        {

        }

        /// <summary>
        /// A missing table is not reported here, because each table validator returns early when
        /// its table or its rows are null.
        /// </summary>
        public override void DoValidation()
        {
            // Without a model or a table collection nothing is checked, and progress is neither
            // started nor ended.
            if (Model == null || Model.Tables == null)
                return;
            // The step count 13 matches the thirteen ReportMainProgress calls below, one per
            // table; adding or removing a table means changing this number too.
            InitMainProcess(AppliedTestName, 13);

            // GetByTableType combined with "as" yields null when the table is absent or of another
            // type, and the validator then skips it.
            StammKassenTable stammKassenTable = Model.Tables.GetByTableType(typeof(StammKassenTable)) as StammKassenTable;
            ValidateStammKassenTable(stammKassenTable);
            ReportMainProgress();

            StammAbschlussTable stammAbschlussTable = Model.Tables.GetByTableType(typeof(StammAbschlussTable)) as StammAbschlussTable;
            ValidateStammAbschluss(stammAbschlussTable);
            ReportMainProgress();

            Stamm_OrteTable stammOrteTable = Model.Tables.GetByTableType(typeof(Stamm_OrteTable)) as Stamm_OrteTable;
            Validate(stammOrteTable);
            ReportMainProgress();

            Stamm_UstTable stammUstTable = Model.Tables.GetByTableType(typeof(Stamm_UstTable)) as Stamm_UstTable;
            Validate(stammUstTable);
            ReportMainProgress();

            StammTSETable stammTSETable = Model.Tables.GetByTableType(typeof(StammTSETable)) as StammTSETable;
            Validate(stammTSETable);
            ReportMainProgress();

            Z_GV_TypTable gvTypeTable = Model.Tables.GetByTableType(typeof(Z_GV_TypTable)) as Z_GV_TypTable;
            Validate(gvTypeTable);
            ReportMainProgress();

            Z_WahrungTable currencyTable = Model.Tables.GetByTableType(typeof(Z_WahrungTable)) as Z_WahrungTable;
            Validate(currencyTable);
            ReportMainProgress();

            Z_ZahlartTable paymentTypeTable = Model.Tables.GetByTableType(typeof(Z_ZahlartTable)) as Z_ZahlartTable;
            Validate(paymentTypeTable);
            ReportMainProgress();

            BonKopfTable bonkopfTable = Model.Tables.GetByTableType(typeof(BonKopfTable)) as BonKopfTable;
            Validate(bonkopfTable);
            ReportMainProgress();

            BonKopf_ZahlartenTable bonKopfZahlarten = Model.Tables.GetByTableType(typeof(BonKopf_ZahlartenTable)) as BonKopf_ZahlartenTable;
            Validate(bonKopfZahlarten);
            ReportMainProgress();

            BonPosTable bonPosArtikel = Model.Tables.GetByTableType(typeof(BonPosTable)) as BonPosTable;
            Validate(bonPosArtikel);
            ReportMainProgress();

            BonPos_UstTable posUst = Model.Tables.GetByTableType(typeof(BonPos_UstTable)) as BonPos_UstTable;
            Validate(posUst);
            ReportMainProgress();

            TSETransaktionenTable transactionTable = Model.Tables.GetByTableType(typeof(TSETransaktionenTable)) as TSETransaktionenTable;
            Validate(transactionTable);
            ReportMainProgress();

            // Closes the progress opened by InitMainProcess once all thirteen steps have been
            // reported.
            ReportProcessEnded();
        }

        /// <summary>
        /// Checks TSE transaction rows: the signature must be Base64, the process type must name an
        /// AoProcessDataType member, and both start and end time must match the TSE date format.
        /// </summary>
        private void Validate(TSETransaktionenTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
                return;

            foreach (TSETransaktionenRow transaktionRow in pTable.Rows)
            {
                // Row is the position found by IndexOf plus one, so messages use 1-based row
                // numbers; the same pattern is repeated in every table validator.
                DataOriginInfo nfoRow = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name, Row = pTable.Rows.IndexOf(transaktionRow) + 1
                    }
                };
                // ValidateKeyValues checks Z_ERSTELLUNG only when it is filled, so an empty
                // creation time passes for this table.
                ValidateKeyValues(transaktionRow, nfoRow);

                ValidateBase64EncodedOcted(transaktionRow.TSE_TA_SIG, nfoRow, "TSE_TA_SIG");
                // The enum check gets the value returned by GetProcessTypeWithoutVersion rather
                // than the raw process type column.
                string processtype = transaktionRow.GetProcessTypeWithoutVersion();
                ValidateEnum(
                    processtype,
                    nfoRow,
                    typeof(AoProcessDataType));
                // Unlike most helpers, this check reports an empty start or end time as an error,
                // because the date parser rejects empty input.
                ValidateRFC3339DateWithTimeAndMilliseconds(transaktionRow.TSE_TA_START, nfoRow);
                ValidateRFC3339DateWithTimeAndMilliseconds(transaktionRow.TSE_TA_ENDE, nfoRow);
            }
        }
        /// <summary>
        /// Checks the gross, net and tax amounts of tax lines against this table's column metadata.
        /// </summary>
        private void Validate(BonPos_UstTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
                return;

            foreach (BonPosUstRow bonPosUstRow in pTable.Rows)
            {
                DataOriginInfo nfoRow = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name, Row = pTable.Rows.IndexOf(bonPosUstRow) + 1
                    }
                };

                ValidateKeyValues(bonPosUstRow, nfoRow);
                // The column supplies the expected number of decimals and the table supplies the
                // decimal and grouping symbols; if GetColumnByName yields null, only the parse
                // check runs and the precision part is skipped.
                ValidateNumericValue(bonPosUstRow.POS_BRUTTO, nfoRow, 
                    pTable.TableMetadata.GetColumnByName("POS_BRUTTO"), pTable.TableMetadata);
                ValidateNumericValue(bonPosUstRow.POS_NETTO, nfoRow, 
                    pTable.TableMetadata.GetColumnByName("POS_NETTO"), pTable.TableMetadata);
                ValidateNumericValue(bonPosUstRow.POS_UST, nfoRow, 
                    pTable.TableMetadata.GetColumnByName("POS_UST"), pTable.TableMetadata);
            }
        }
        /// <summary>
        /// Checks line items: the business case type, the two 0/1 flags P_STORNO and INHAUS, and
        /// three numeric columns.
        /// </summary>
        private void Validate(BonPosTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
                return;

            foreach (BonPosRow bonPosRow in pTable.Rows)
            {
                DataOriginInfo nfoRow = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name, Row = pTable.Rows.IndexOf(bonPosRow) + 1
                    }
                };

                ValidateKeyValues(bonPosRow, nfoRow);
                // GV_TYP goes through ValidateEnum, so hyphens in the cell are matched against
                // underscores in BCTypeEnum member names.
                ValidateEnum(bonPosRow.GV_TYP, nfoRow, typeof(BCTypeEnum));
                ValidateBoolean(bonPosRow.P_STORNO, nfoRow);
                ValidateBoolean(bonPosRow.INHAUS, nfoRow);
                ValidateNumericValue(bonPosRow.MENGE, nfoRow, 
                    pTable.TableMetadata.GetColumnByName("MENGE"), pTable.TableMetadata);
                ValidateNumericValue(bonPosRow.FAKTOR, nfoRow, 
                    pTable.TableMetadata.GetColumnByName("FAKTOR"), pTable.TableMetadata);
                ValidateNumericValue(bonPosRow.STK_BR, nfoRow, 
                    pTable.TableMetadata.GetColumnByName("STK_BR"), pTable.TableMetadata);
            }
        }
        /// <summary>
        /// Checks payment lines: the payment type enum, the currency of the payment, and both
        /// amounts.
        /// </summary>
        private void Validate(BonKopf_ZahlartenTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
                return;

            foreach (BonKopf_ZahlartRow bonkopfZahlarten in pTable.Rows)
            {
                DataOriginInfo nfoRow = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name, Row = pTable.Rows.IndexOf(bonkopfZahlarten) + 1
                    }
                };
                ValidateKeyValues(bonkopfZahlarten, nfoRow);

                ValidateEnum(bonkopfZahlarten.ZAHLART_TYP, nfoRow, typeof(PaymentTypeEnum));
                // An empty currency code is an error here, and any code other than EUR also adds a
                // warning; see ValidateCurrencyCode.
                ValidateCurrencyCode(bonkopfZahlarten.ZAHLWAEH_CODE, nfoRow);
                ValidateNumericValue(
                    bonkopfZahlarten.BASISWAEH_BETRAG, 
                    nfoRow, 
                    pTable.TableMetadata.GetColumnByName("BASISWAEH_BETRAG"), pTable.TableMetadata);
                ValidateNumericValue(
                    bonkopfZahlarten.ZAHLWAEH_BETRAG, 
                    nfoRow, 
                    pTable.TableMetadata.GetColumnByName("ZAHLWAEH_BETRAG"), pTable.TableMetadata);
            }
        }
        /// <summary>
        /// Checks TSE master rows. There is no ValidateKeyValues call, so Z_ERSTELLUNG is checked
        /// directly, and an empty creation time is reported as an error.
        /// </summary>
        private void Validate(StammTSETable pTable)
        {
            if (pTable == null || pTable.Rows == null)
                return;

            foreach (StammTSERow stammTSERow in pTable.Rows)
            {
                DataOriginInfo nfoRow = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name, Row = pTable.Rows.IndexOf(stammTSERow) + 1
                    }
                };
                ValidateRFC3339Date(stammTSERow.Z_ERSTELLUNG, nfoRow);
                ValidateEnum(stammTSERow.TSE_PD_ENCODING, nfoRow, typeof(ProcessDataEncodingEnum));
                ValidateEnum(stammTSERow.TSE_ZEITFORMAT, nfoRow, typeof(TimeFormat));
                ValidateBase64EncodedOcted(stammTSERow.TSE_PUBLIC_KEY, nfoRow, "TSE_PUBLIC_KEY");
                ValidateBase64EncodedOcted(stammTSERow.TSE_SERIAL, nfoRow, "TSE_SERIAL");
                // The five certificate parts are joined and checked as a single Base64 string, so
                // how the value is split across columns does not affect the Base64 check; null
                // parts add nothing to the concatenation.
                string cert = stammTSERow.TSE_ZERTIFIKAT_I + 
                              stammTSERow.TSE_ZERTIFIKAT_II + 
                              stammTSERow.TSE_ZERTIFIKAT_III + 
                              stammTSERow.TSE_ZERTIFIKAT_IV + 
                              stammTSERow.TSE_ZERTIFIKAT_V;
                ValidateBase64EncodedOcted(cert, nfoRow, "TSE_ZERTIFIKAT_I / TSE_ZERTIFIKAT_II");

                // Each part is also limited to 1000 characters on its own; a 1001-character part
                // yields an error whatever the Base64 result is, and each of the five parts is
                // checked separately.
                if (!string.IsNullOrEmpty(stammTSERow.TSE_ZERTIFIKAT_I) && stammTSERow.TSE_ZERTIFIKAT_I.Length > 1000)
                    AddValidationError(
                        "TSE_ZERTIFIKAT_I is longer then 1000 chars",
                        null,
                        nfoRow);

                if (!string.IsNullOrEmpty(stammTSERow.TSE_ZERTIFIKAT_II) && stammTSERow.TSE_ZERTIFIKAT_II.Length > 1000)
                    AddValidationError(
                        "TSE_ZERTIFIKAT_II is longer then 1000 chars",
                        null,
                        nfoRow);

                if (!string.IsNullOrEmpty(stammTSERow.TSE_ZERTIFIKAT_III) && stammTSERow.TSE_ZERTIFIKAT_III.Length > 1000)
                    AddValidationError(
                        "TSE_ZERTIFIKAT_III is longer then 1000 chars",
                        null,
                        nfoRow);

                if (!string.IsNullOrEmpty(stammTSERow.TSE_ZERTIFIKAT_IV) && stammTSERow.TSE_ZERTIFIKAT_IV.Length > 1000)
                    AddValidationError(
                        "TSE_ZERTIFIKAT_IV is longer then 1000 chars",
                        null,
                        nfoRow);

                if (!string.IsNullOrEmpty(stammTSERow.TSE_ZERTIFIKAT_V) && stammTSERow.TSE_ZERTIFIKAT_V.Length > 1000)
                    AddValidationError(
                        "TSE_ZERTIFIKAT_V is longer then 1000 chars",
                        null,
                        nfoRow);
                ValidateEnum(stammTSERow.TSE_SIG_ALGO, nfoRow, typeof(SignatureAlgorithm));
            }
        }
        /// <summary>
        /// Checks payment type totals: the type must be a PaymentTypeEnum member and the amount
        /// must be numeric with the configured precision.
        /// </summary>
        private void Validate(Z_ZahlartTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
                return;

            foreach (Z_ZahlartRow zahlartRow in pTable.Rows)
            {
                DataOriginInfo nfoRow = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name, Row = pTable.Rows.IndexOf(zahlartRow) + 1
                    }
                };
                // Only Z_ERSTELLUNG is covered by the key check; an empty value is allowed.
                ValidateKeyValues(zahlartRow, nfoRow);

                ValidateEnum(zahlartRow.ZAHLART_TYP, nfoRow, typeof(PaymentTypeEnum));
                ValidateNumericValue(
                    zahlartRow.Z_ZAHLART_BETRAG,
                    nfoRow, 
                    pTable.TableMetadata.GetColumnByName("Z_ZAHLART_BETRAG"), pTable.TableMetadata);
            }
        }
        /// <summary>
        /// Checks currency totals: the currency code of each row and its amount.
        /// </summary>
        private void Validate(Z_WahrungTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
                return;

            foreach (Z_WahrungRow zwaehrungRow in pTable.Rows)
            {
                DataOriginInfo nfoRow = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name, Row = pTable.Rows.IndexOf(zwaehrungRow) + 1
                    }
                };
                ValidateKeyValues(zwaehrungRow, nfoRow);

                ValidateCurrencyCode(zwaehrungRow.ZAHLART_WAEH, nfoRow);
                ValidateNumericValue(
                    zwaehrungRow.ZAHLART_BETRAG_WAEH, 
                    nfoRow,
                    pTable.TableMetadata.GetColumnByName("ZAHLART_BETRAG_WAEH"), pTable.TableMetadata);
            }
        }
        /// <summary>
        /// Checks locations: the country must be a CountryCode member and the VAT ID must have a
        /// valid length. An empty country or VAT ID passes, but an empty creation time does not.
        /// </summary>
        private void Validate(Stamm_OrteTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
                return;

            foreach (StammOrteRow stammOrteRow in pTable.Rows)
            {
                DataOriginInfo nfoRow = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name, Row = pTable.Rows.IndexOf(stammOrteRow) + 1
                    }
                };
                ValidateEnum(stammOrteRow.LOC_LAND, nfoRow, typeof(CountryCode));
                ValidateUstID(stammOrteRow.LOC_USTID, nfoRow);
                ValidateRFC3339Date(stammOrteRow.Z_ERSTELLUNG, nfoRow);
            }
        }
        /// <summary>
        /// Checks closing master rows: country, VAT ID, taxonomy version, business day as a date
        /// only, creation time, and the two payment sums.
        /// </summary>
        private void ValidateStammAbschluss(StammAbschlussTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
                return;

            foreach (StammabschlussRow stammAbschlussRow in pTable.Rows)
            {
                DataOriginInfo nfoRow = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name, Row = pTable.Rows.IndexOf(stammAbschlussRow) + 1
                    }
                };
                ValidateEnum(stammAbschlussRow.LAND, nfoRow, typeof(CountryCode));
                ValidateUstID(stammAbschlussRow.USTID, nfoRow);
                // A version that is not of the form A.B.C only warns, while a non-numeric part is
                // an error.
                ValidateTaxonomyVersion(stammAbschlussRow.TAXONOMIE_VERSION, nfoRow);
                // An empty business day is skipped, while an empty Z_ERSTELLUNG on the next line
                // is an error.
                ValidateRFC3339WithoutTime(stammAbschlussRow.Z_BUCHUNGSTAG, nfoRow);
                ValidateRFC3339Date(stammAbschlussRow.Z_ERSTELLUNG, nfoRow);
                ValidateNumericValue(
                    stammAbschlussRow.Z_SE_BARZAHLUNGEN, 
                    nfoRow, 
                    pTable.TableMetadata.GetColumnByName("Z_SE_BARZAHLUNGEN"), pTable.TableMetadata);
                ValidateNumericValue(
                    stammAbschlussRow.Z_SE_ZAHLUNGEN, 
                    nfoRow, 
                    pTable.TableMetadata.GetColumnByName("Z_SE_ZAHLUNGEN"), pTable.TableMetadata);
            }
        }
        /// <summary>
        /// Checks VAT master rows: creation time, the pairing of tax key and rate, and the rate as
        /// a number.
        /// </summary>
        private void Validate(Stamm_UstTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
                return;

            foreach (Stamm_UstRow stammUstRow in pTable.Rows)
            {
                DataOriginInfo nfoRow = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name, Row = pTable.Rows.IndexOf(stammUstRow) + 1
                    }
                };

                ValidateRFC3339Date(stammUstRow.Z_ERSTELLUNG, nfoRow);
                // The key is compared against the fixed table only when the rate text is
                // non-empty; an unparsable rate is reported by the numeric check on the next call,
                // not here.
                ValidateDefinedTaxrate(stammUstRow.UST_SCHLUESSEL, stammUstRow.UST_SATZ, nfoRow);
                ValidateNumericValue(stammUstRow.UST_SATZ, nfoRow, 
                    pTable.TableMetadata.GetColumnByName("UST_SATZ"), 
                    pTable.TableMetadata);
            }
        }

        /// <summary>
        /// Checks cash register master rows: the base currency, which must be set, the 0/1 flag
        /// KEINE_UST_ZUORDNUNG, and the creation time.
        /// </summary>
        private void ValidateStammKassenTable(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen.StammKassenTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
                return;

            foreach (StammKassenRow stammkasseRow in pTable.Rows)
            {
                DataOriginInfo nfoRow = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name, Row = pTable.Rows.IndexOf(stammkasseRow) + 1
                    }
                };

                // An empty base currency is an error, and a currency other than EUR gets a warning
                // asking for confirmation.
                ValidateCurrencyCode(stammkasseRow.KASSE_BASISWAEH_CODE, nfoRow);
                ValidateBoolean(stammkasseRow.KEINE_UST_ZUORDNUNG, nfoRow);

                ValidateRFC3339Date(stammkasseRow.Z_ERSTELLUNG, nfoRow);
            }
        }

        /// <summary>
        /// Checks business case totals: creation time, business case type, and the gross, net and
        /// tax sums.
        /// </summary>
        private void Validate(Z_GV_TypTable pTable)
        {
            // The null-conditional check covers both a missing table and a table without rows, the
            // same as the longer checks in the other validators.
            if (pTable?.Rows == null)
                return;

            foreach (GVTypRow zGVTypRow in pTable.Rows)
            {
                DataOriginInfo nfoRow = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name, Row = pTable.Rows.IndexOf(zGVTypRow) + 1
                    }
                };
                ValidateKeyValues(zGVTypRow, nfoRow);

                ValidateRFC3339Date(zGVTypRow.Z_ERSTELLUNG, nfoRow);
                ValidateEnum(zGVTypRow.GV_TYP, nfoRow, typeof(BCTypeEnum));
                ValidateNumericValue(
                    zGVTypRow.Z_UMS_BRUTTO, 
                    nfoRow,
                    pTable.TableMetadata.GetColumnByName("Z_UMS_BRUTTO"), pTable.TableMetadata);
                ValidateNumericValue(
                    zGVTypRow.Z_UMS_NETTO, 
                    nfoRow, 
                    pTable.TableMetadata.GetColumnByName("Z_UMS_NETTO"), pTable.TableMetadata);
                ValidateNumericValue(
                    zGVTypRow.Z_UST, 
                    nfoRow, 
                    pTable.TableMetadata.GetColumnByName("Z_UST"), pTable.TableMetadata);
            }
        }

        /// <summary>
        /// Checks receipt heads: the start and end times, the cancel flag, customer country and
        /// type, receipt type, the customer's VAT ID, and the gross sum.
        /// </summary>
        private void Validate(BonKopfTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
                return;

            foreach (BonkopfRow bonkopfRow in pTable.Rows)
            {
                DataOriginInfo nfoRow = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name, Row = pTable.Rows.IndexOf(bonkopfRow) + 1
                    }
                };
                ValidateKeyValues(bonkopfRow, nfoRow);

                // BON_ENDE is mandatory, so an empty value reports an error; BON_START is checked
                // only when it is present.
                ValidateRFC3339Date(bonkopfRow.BON_ENDE, nfoRow);
                //Temporär da das Feld BON_START keinen sinvollen Inhalt eintzr. Wird in ValidateRFc3339Date geprüft
                if (!string.IsNullOrEmpty(bonkopfRow.BON_START))
                    ValidateRFC3339Date(bonkopfRow.BON_START, nfoRow);
                ValidateBoolean(bonkopfRow.BON_STORNO, nfoRow);
                ValidateEnum(bonkopfRow.KUNDE_LAND, nfoRow, typeof(CountryCode));
                ValidateEnum(bonkopfRow.KUNDE_TYP, nfoRow, typeof(BuyerType));
                ValidateEnum(bonkopfRow.BON_TYP, nfoRow, typeof(TransactionType));
                ValidateUstID(bonkopfRow.KUNDE_USTID, nfoRow);
                ValidateNumericValue(
                    bonkopfRow.UMS_BRUTTO,
                    nfoRow,
                    pTable.TableMetadata.GetColumnByName("UMS_BRUTTO"), pTable.TableMetadata);
            }
        }

        #region  // Helpers and Local Stuff

        /// <summary>
        /// Checks that a cell names a member of pEnumType, where the cell text uses "-" at the
        /// places where member names use "_". Empty input or a null type skips the check.
        /// </summary>
        private void ValidateEnum(string pAsString, DataOriginInfo pNfo, Type pEnumType)
        {
            if (string.IsNullOrEmpty(pAsString))
                return;
            if (pEnumType == null)
                return;

            try
            {
                // Input that already contains "_" is rejected before parsing, since after the
                // hyphen swap it would otherwise match a member name directly. For example, "A_B"
                // is an error, while "A-B" is tried as "A_B".
                string replacedPattern;
                //Replace - by _ because some fields may use _ as delimiter
                if (pAsString.Contains("_"))
                {
                    // invalid value
                    string log = pAsString + " is not a valid value for " + pEnumType.Name;
                    string vals = CreateValidEnumValuesAsString(pEnumType);
                    log += vals;
                    AddValidationError(log, null, pNfo);
                    return;
                }
                replacedPattern = pAsString.Replace("-", "_");

                // The first attempt is case-sensitive; any failure, including text that fits no
                // member at all, falls into the catch below.
                Enum.Parse(pEnumType, replacedPattern);
            }
            catch (Exception)
            {
                //to may because of case errors
                try
                {
                    // The retry ignores case but uses the original text without the hyphen swap,
                    // so it only succeeds for values without hyphens. A success there gives a
                    // warning instead of an error.
                    Enum.Parse(pEnumType, pAsString, true);
                }
                catch (Exception)
                {
                    // invalid value
                    string log = pAsString + " is not a valid value for " + pEnumType.Name;
                    string vals = CreateValidEnumValuesAsString(pEnumType);
                    log += vals;
                    AddValidationError(log, null, pNfo);
                    return;
                }
                // may in wrong case
                AddValidationWarning(pAsString 
                                     + " would be a valid value, when not checked caseSensitive " 
                                     + pEnumType.Name, null, pNfo);

            }
        }

        /// <summary>
        /// Builds the tail of the enum error message: ". Valid values:" followed by each member on
        /// its own line.
        /// </summary>
        private static string CreateValidEnumValuesAsString(Type pEnumType)
        {
            string vals = "";
            Array values = Enum.GetValues(pEnumType);
            vals += ". Valid values: \n";
            foreach (object val in values)
            {
                // Underscores are turned back into hyphens, so the list shows the same spelling
                // that ValidateEnum accepts.
                string repEnumString = val.ToString().Replace("_", "-");
                vals += repEnumString + "\n";
            }
            return vals;
        }



        /// <summary>
        /// Shared check for rows derived from ADSFinVKRow.
        /// </summary>
        private void ValidateKeyValues(ADSFinVKRow pRow, DataOriginInfo pNfo)
        {
             if (pRow == null)
                return;
             // An empty Z_ERSTELLUNG is allowed here, whereas tables that call ValidateRFC3339Date
             // on the column directly reject it.
             if (!string.IsNullOrEmpty(pRow.Z_ERSTELLUNG))
                ValidateRFC3339Date(pRow.Z_ERSTELLUNG, pNfo);
        }

        // ReSharper disable once InconsistentNaming
        private void ValidateBase64EncodedOcted(string pAsString, DataOriginInfo pNfo, string pFieldName)
        {
            // Empty values are skipped, so an empty signature, key or serial passes; any other
            // value must pass IsBase64, and a failure names the field in the message.
            if (string.IsNullOrEmpty(pAsString))
                 return;
            if (!IsBase64(pAsString))
            {
                AddValidationError("String is no base64-encoded string: Field " + pFieldName, null, pNfo);
            }
        }

        /// <summary>
        /// Accepts only the exact, case-sensitive texts "UTF-8" and "ASCII", which produce an info
        /// message; every other non-empty value is an error.
        /// </summary>
        private void ValidateProcessDataEncoding(string pAsString, DataOriginInfo pNfo)
        {
            if (string.IsNullOrEmpty(pAsString))
                return;

            if (pAsString == "UTF-8" || pAsString == "ASCII")
            {
                AddValidationInfo("ProcessData-Encoding matches with expected value: " + pAsString, null, pNfo);
                return;
            }
            AddValidationError("ProcessData-Encoding does not match with the defined enum-values", null, pNfo);
        }
        /// <summary>
        ///     Prüft, ob die übergebene Zeichenkette ein mit base64 kodiertes Bytearray ist.
        /// </summary>
        /// <param name="pAsString">Regex ist nicht ganz perfekt, aber gut genug.</param>
        /// <returns></returns>
        public static bool IsBase64(string pAsString)
        {
            //null or empty we interpret as non base64
            if (string.IsNullOrEmpty(pAsString) || pAsString.Length % 4 != 0 || pAsString.Contains(" ") || pAsString.Contains("\t") || pAsString.Contains("\r") || pAsString.Contains("\n"))
                return false;
            // After the guard above (length a multiple of four, and no spaces, tabs or line
            // breaks), the string must both decode with Convert.FromBase64String and pass the
            // character check. For example, "abc" fails the length rule, and "ab=c" makes the
            // decoder throw, so the method returns false.
            try
            {
                // ReSharper disable once UnusedVariable
                byte[] bytes = System.Convert.FromBase64String(pAsString);
                // The decoded bytes are not used; the decode only serves as a second opinion next
                // to the regex.
                if (!IsBase64String(pAsString))
                    return false;
                return true;
            }
            catch (Exception)
            {
                
            }
            return false;
        }

        /// <summary>
        /// Checks the characters and the length of a base64 string.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private static bool IsBase64String(string s)
        {
            // Trim removes leading and trailing whitespace, and the length rule is applied again
            // after trimming.
            s = s.Trim();
            // The pattern allows only letters, digits, "+" and "/", followed by at most three "="
            // at the end, so any "=" inside the text fails.
            return (s.Length % 4 == 0) && Regex.IsMatch(s, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None);
        }


        /// <summary>
        /// Compares a tax key with the rate it must have, according to the fixed table below.
        /// </summary>
        private void ValidateDefinedTaxrate(int pTaxID, string pRate, DataOriginInfo pNfo)
        {
            if (string.IsNullOrEmpty(pRate))
                return;

            // If parsing fails, readRate stays 0, so keys 5 to 7 still match and keys 1 to 4
            // produce a mismatch warning; the parse error itself is left to ValidateNumericValue.
            decimal readRate = default(decimal);
            try
            {
                // decimal.Parse without a format provider uses the current culture's decimal and
                // group symbols.
                readRate = decimal.Parse(pRate);
            }
            catch (Exception)
            {
                // do not report, is done in ValidateNumericValue
            }

            // Keys 1 to 7 are the only known keys, and 5, 6 and 7 all expect zero; the dictionary
            // is rebuilt on every call.
            Dictionary<int, decimal> pTaxrates = new Dictionary<int, decimal>()
            {
                {1, new decimal(19)}, 
                {2, new decimal(7)}, 
                {3, new decimal(10.7)}, 
                {4, new decimal(5.5)}, 
                {5, decimal.Zero}, 
                {6, decimal.Zero}, 
                {7, decimal.Zero}

            };

            // An unknown key is an error, and a known key with a different rate only a warning.
            // For example, key 1 with "19" passes, key 1 with "16" warns, and key 9 is an error.
            // Decimal comparison ignores trailing zeros, so a parsed 19.00 equals 19.
            if (!pTaxrates.ContainsKey(pTaxID))
                AddValidationError(
                    "Taxdefinitions do not contain TaxID: "
                    +  pTaxID.ToString(), null, pNfo);
            else if (pTaxrates[pTaxID] != readRate)
                AddValidationWarning(
                    "TaxrateID does not fit the official definitions"
                    , null, pNfo);
        }

        // ReSharper disable once InconsistentNaming
        private void ValidateNumericValue(
            string pAsString, 
            DataOriginInfo pNfo, 
            VariableColumn pMetadata = null, 
            Table pTable = null)
        {
            // Empty values skip every check, including the parse.
            if (string.IsNullOrEmpty(pAsString))
                return;
            // Parsing uses the current culture. If it fails, or anything else throws inside this
            // block, only the generic parse error below is recorded.
            try
            {
                // ReSharper disable once UnusedVariable
                decimal res = decimal.Parse(pAsString);

                //only check digits, let parsing methods handle empty and invalid tokens
                string useAsDigits = pAsString.Replace("+", "");
                // Signs are removed so that they are not read as separators in the scan below.
                useAsDigits = useAsDigits.Replace("-", "");

                //additionally check for right precision
                if (pMetadata?.Numeric != null)
                {
                    // The precision check runs only when the column has numeric metadata; Accuracy
                    // is compared with the count of digits after the decimal symbol.
                    int accuracy = pMetadata.Numeric.Accuracy;
                    //check for correct formats
                    char wantedDecimal = ' ';
                    // Both symbols default to a space when the table is missing or defines none,
                    // so any separator found then fails the comparison unless it is a space.
                    char wantedDigitGrouping = ' ';
                    string tablename = "UnknownTable";
                    if(pTable != null)
                    {
                        tablename = pTable.Name;
                        // Only the first character of each configured symbol is used.
                        if ((!string.IsNullOrEmpty(pTable.DecimalSymbol)) &&
                            pTable.DecimalSymbol.Length > 0)
                            wantedDecimal = pTable.DecimalSymbol[0];

                        if ((!string.IsNullOrEmpty(pTable.DigitGroupingSymbol)) &&
                            pTable.DigitGroupingSymbol.Length > 0)
                            wantedDigitGrouping = pTable.DigitGroupingSymbol[0];
                    }

                    // The string is scanned from the right. Digits are counted until the first
                    // non-digit, which is taken as the decimal symbol; every later non-digit must
                    // be the grouping symbol.
                    IEnumerable<char> numberString = useAsDigits.Reverse();
                    int counter = 0;
                    bool beforeDecimal = true;
                    bool hadDecimalFlag = false;

                    foreach (char chr in numberString)
                    {
                        // Worked example with decimal "," and grouping ".": "1.234,5" reversed is
                        // "5,432.1". One digit is counted, "," matches the decimal symbol and "."
                        // matches the grouping symbol, so counter ends at 1.
                        if (Char.IsDigit(chr) && beforeDecimal)
                            counter++;
                        else
                        {
                            if (beforeDecimal)
                            {
                                hadDecimalFlag = true;
                                // The first non-digit from the right is compared with the decimal
                                // symbol. With decimal "," the text "1.234" reports "." here,
                                // because a lone grouping symbol is read as the decimal position.
                                if (chr != wantedDecimal)
                                {
                                    ValidationDetails typeDetail = new ValidationDetails()
                                    {
                                        Missmatch = new StringMissmatch(wantedDecimal.ToString(), chr.ToString())
                                    };
                                    AddValidationError(
                                        "DecimalSymbol defined in metadata does not match number in "
                                        + tablename + " " + pMetadata.Name, typeDetail, pNfo);
                                }
                            }
                            else
                            {
                                // Digits to the left of the decimal symbol are simply passed over.
                                // Any other character must be the grouping symbol, and each
                                // mismatch adds its own error.
                                if (chr != wantedDigitGrouping && !Char.IsDigit(chr))
                                {
                                    ValidationDetails typeDetail = new ValidationDetails()
                                    {
                                        Missmatch = new StringMissmatch(wantedDigitGrouping.ToString(), chr.ToString())
                                    };
                                    AddValidationError(
                                        "GroupingSymbol defined in metadata does not match number in "
                                        + tablename + " " + pMetadata.Name, typeDetail, pNfo);

                                }
                            }
                            // Set at the first non-digit, so every later character goes to the
                            // grouping branch.
                            beforeDecimal = false;
                        }
                    }

                    
                    var details = new ValidationDetails();
                    // A number without any separator has zero decimals. For example, "1234" with
                    // Accuracy 2 gives expected 2 and found 0.
                    if (!hadDecimalFlag)
                        counter = 0;

                    // Stores the expected accuracy and the counted digits; a warning, not an
                    // error, follows only when the details report a mismatch. For example,
                    // "1234,56" with Accuracy 2 records 2 and 2.
                    details.AddExpectedAndCurrentValue(accuracy, counter);
                    if (details.HasValueMissmatch())
                    {
                        AddValidationWarning("Precision defined in metadata does not match number in "
                                             + tablename + " " + pMetadata.Name, details, pNfo);
                    }
                }
            }
            catch (Exception)
            {
                // The same message covers a failed decimal parse and any exception thrown during
                // the metadata checks above.
                AddValidationError("could not parse value as decimal", null, pNfo);
            }
        }

        /// <summary>
        /// Checks that a taxonomy version is three dot-separated whole numbers; empty input is
        /// skipped.
        /// </summary>
        private void ValidateTaxonomyVersion(string pVersionAsString, DataOriginInfo pNfo)
        {
            if (string.IsNullOrEmpty(pVersionAsString))
                return;

            //A.B.C kann nur Zahlen enthalten
            string[] parts = pVersionAsString.Split('.');
            // A wrong part count only warns, and the loop still checks every part. For example,
            // "2.2" only warns, while "2.x.0" is an error.
            if (parts.Length != 3)
            {
                AddValidationWarning("TaxonomyVersion should be in expected format  ([Version].[SubVersion].[FixLevel])", null, pNfo);
            }
            // Each part must parse as Int16, so values above 32767 or empty parts, as in "2..0",
            // are errors; the loop stops at the first failure, so at most one error is recorded.
            foreach (string s in parts)
            {
                try
                {
                    // ReSharper disable once UnusedVariable
                    Int16 res = Int16.Parse(s);
                }
                catch (Exception)
                {
                    AddValidationError("TaxonomyVersion should be in expected format  ([Version].[SubVersion].[FixLevel])", null, pNfo);
                    break;
                }
            }
        }

        /// <summary>
        /// Checks only the length: 9 or 11 characters pass with an info message, and any other
        /// non-empty length is an error; the characters themselves are not examined.
        /// </summary>
        private void ValidateUstID(string pRowUstid, DataOriginInfo pNfo)
        {
            if (string.IsNullOrEmpty(pRowUstid))
                return;
            //https://de.wikipedia.org/wiki/Umsatzsteuer-Identifikationsnummer
            if (pRowUstid.Length != 9 && pRowUstid.Length != 11)
                AddValidationError("USTID has not the expected length. The UST-ID has to be 9 (without country-prefix) or 11 (with country-prefix) chars long", null, pNfo);
            else
                AddValidationInfo("ustID has the expected length", null, pNfo);
        }

        /// <summary>
        /// Tries the full format first, then the same format without seconds. A match on the second
        /// gives a warning, and no match gives an error. Empty or null input fails both, so it is
        /// always an error, which is why callers guard optional fields.
        /// </summary>
        private void ValidateRFC3339Date(string pDateAsString, DataOriginInfo pNfo)
        {
            string format = DSFinVKTimeFormats.Normal;
            // DSFinVKTimeFormats.Normal is tried first, so a fully valid value adds no message at
            // all.
            if (!ValidateDateStringByFormat(pDateAsString, format, pNfo))
            {
                //Austausch da Sekunden fehlen im DFinV-K-Datensatz
                //https://de.wikipedia.org/wiki/RFC_3339
                if (!ValidateDateStringByFormat(pDateAsString,DSFinVKTimeFormats.NormalWithoutSeconds, pNfo))
                {
                    string log = "Date is not in the correct format. " + format + " or " + DSFinVKTimeFormats.NormalWithoutSeconds + " is valid.";
                    AddValidationError(log, null, pNfo);
                }
                else
                {
                    string log = "Date is valid without seconds";
                    AddValidationWarning(log, null, pNfo);
                }
            }
        }

        /// <summary>
        /// Adds no message itself; it returns whether ParseExact accepts the text in the invariant
        /// culture, and false for empty input, leaving the message to the caller.
        /// </summary>
        private bool ValidateDateStringByFormat(string pDateString, string pFormatString, DataOriginInfo pNfo)
        {
            if (string.IsNullOrEmpty(pDateString))
                return false;

            try
            {
                // The parsed value is discarded; only whether ParseExact throws matters.
                DateTime res = DateTime.ParseExact(pDateString, pFormatString, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts only the TSE date format, with no fallback. Empty input is an error here too,
        /// because ValidateDateStringByFormat returns false for it.
        /// </summary>
        private void ValidateRFC3339DateWithTimeAndMilliseconds(string pAsString, DataOriginInfo pNfo)
        {
            //DSFinV-K defined this in a strange manner :/
            //https://de.wikipedia.org/wiki/RFC_3339
            string format = DSFinVKTimeFormats.TSEDate;
            if (!ValidateDateStringByFormat(pAsString, format, pNfo))
                AddValidationError("Date is not in the correct format. " + format + " is valid.", null, pNfo);
        }

        /// <summary>
        /// Checks a date-only value against NormalWithoutTime; unlike ValidateRFC3339Date, empty
        /// input is skipped here.
        /// </summary>
        private void ValidateRFC3339WithoutTime(string pDateAsString, DataOriginInfo pNfo)
        {
            string format = DSFinVKTimeFormats.NormalWithoutTime;
            // An empty business day is not written by the export and is skipped.
            if (!string.IsNullOrEmpty(pDateAsString) && !ValidateDateStringByFormat(pDateAsString, format, pNfo))
                AddValidationError("Date is not in the correct format. " + format + " is valid.", null, pNfo);
        }

        /// <summary>
        /// Only the exact strings "0" and "1" pass, so "true", " 1" or "01" are errors; empty input
        /// is skipped.
        /// </summary>
        private void ValidateBoolean(string pAsString, DataOriginInfo pNfo)
        {
            if (string.IsNullOrEmpty(pAsString))
                return;
            if (pAsString != "0" && pAsString != "1")
                AddValidationError("Boolean has unexpected value (should be 0 or 1)", null, pNfo);
        }

        /// <summary>
        /// Unlike the other helpers, this check treats an empty code as an error.
        /// </summary>
        private void ValidateCurrencyCode(string pCodeAsString, DataOriginInfo pNfo)
        {
            if (!string.IsNullOrEmpty(pCodeAsString))
            {
                CurrencyCode code = CurrencyCode.Unknown;
                try
                {
                    // Enum.Parse is case-sensitive here, so "eur" is an error; after a failed
                    // parse the code stays Unknown.
                    code = (CurrencyCode)Enum.Parse(typeof(CurrencyCode), pCodeAsString);
                }
                catch (Exception)
                {
                    AddValidationError("The currency-code does not match to the values defined in ISOXXX", null, pNfo);
                }
                // Every code other than EUR adds a warning, including Unknown after a failed
                // parse. An invalid code therefore yields both an error and a warning, while a
                // valid non-EUR code yields an info message and a warning.
                if (code != CurrencyCode.Unknown)
                    AddValidationInfo("CurrencyCode matches with one of the specified values", null, pNfo);

                //EUR-Indikator
                if (code != CurrencyCode.EUR)
                    AddValidationWarning("BaseCurrency is set to " + code + ". is this correct?", null, pNfo);
            }
            else
                AddValidationError("CurrencyCode not set", null, pNfo);
        }
        #endregion // Helpers and Local Stuff

    }
}
