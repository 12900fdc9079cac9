/*
 * Compares row counts of DSFinV-K tables against related master tables and gives hints rather than
 * firm rules. Stamm_OrteTable and StammAbschlussTable are expected to have exactly as many rows as
 * StammKassenTable. Z_WahrungTable, Z_ZahlartTable and BonKopfTable are expected to have at least
 * as many rows as StammAbschlussTable. A pair is checked only when both of its tables are found,
 * and CheckTable records one info or error for each pair checked.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Orte;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Validation;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.TablesFilledTest
{
    public class TablesFilledTest : ADSFinVKTest
    {
        public TablesFilledTest(DSFinVK pModel)
            : base("Tables filled (maybe not stable)",
                "Checks, if all tables that should contain data are containing data. This test is just giving hints. there " +
                "Are cases, where some tables must not be filled"
                , pModel)
        {

        }

        /// <summary>
        /// Without a model or table list the test returns before progress starts, so nothing is
        /// recorded.
        /// </summary>
        public override void DoValidation()
        {
            if (Model == null || Model.Tables == null)
            {
                return;
            }

            AIDEADescriptionTableList tTableList = Model.Tables;

            InitMainProcess(AppliedTestName, 10);

            StammKassenTable tStammKassenTable =
                tTableList.GetByTableType(typeof(StammKassenTable)) as StammKassenTable;
            Stamm_OrteTable tStammOrtTable =
                tTableList.GetByTableType(typeof(Stamm_OrteTable)) as Stamm_OrteTable;
            StammAbschlussTable tStammAbschlussTable =
                tTableList.GetByTableType(typeof(StammAbschlussTable)) as StammAbschlussTable;
            Z_WahrungTable tZWährungTable =
                tTableList.GetByTableType(typeof(Z_WahrungTable)) as Z_WahrungTable;
            Z_ZahlartTable tZZahlartTable =
                tTableList.GetByTableType(typeof(Z_ZahlartTable)) as Z_ZahlartTable;
            BonKopfTable tBonkopfZahlartenTableNew =
                tTableList.GetByTableType(typeof(BonKopfTable)) as BonKopfTable;
            tTableList.GetByTableType(typeof(BonKopf_ZahlartenTable));

            ReportMainProgress();

            // A missing table on either side skips that check silently. For example, without
            // StammKassenTable neither of the first two checks runs, and no record names the
            // missing table.
            if (tStammKassenTable != null && tStammOrtTable != null)
            {
                CheckTable(tStammOrtTable, tStammKassenTable.GetRowCount());
            }

            if (tStammKassenTable != null && tStammAbschlussTable != null)
            {
                CheckTable(tStammAbschlussTable, tStammKassenTable.GetRowCount());
            }

            if (tStammAbschlussTable != null && tZWährungTable != null)
            {
                CheckTable(tZWährungTable, tStammAbschlussTable.GetRowCount(), true);
            }

            if (tStammAbschlussTable != null && tZZahlartTable != null)
            {
                CheckTable(tZZahlartTable, tStammAbschlussTable.GetRowCount(), true);
            }

            if (tStammAbschlussTable != null && tBonkopfZahlartenTableNew != null)
            {
                CheckTable(tBonkopfZahlartenTableNew, tStammAbschlussTable.GetRowCount(), true);
            }
            ReportProcessEnded();
        }

        /// <summary>
        /// Records one result per table. In exact mode the counts must be equal; in minimum mode a
        /// larger count also passes. Example with 3 expected: 3 rows passes in both modes, 5 rows
        /// passes only in minimum mode, and 2 rows fails in both. The origin names the table but no
        /// row.
        /// </summary>
        private void CheckTable(AIDEADescriptionTable pTable, int pExpectedRowCount, bool pIsMinimumRowCount = false)
        {
            string tMinString = pIsMinimumRowCount ? "(minCount)" : "";
            // A null table records an error with neither details nor origin.
            if (pTable == null)
            {
                AddValidationError("Table does not exist", null, null);
                return;
            }

            DataOriginInfo dataOriginInfo = new DataOriginInfo()
            {
                TableReference = new TableOriginInfo()
            };

            // Without metadata the origin keeps a table reference that has no name.
            if (pTable.TableMetadata != null)
            {

                dataOriginInfo.TableReference.Name = pTable.TableMetadata.Name;
            }


            ValidationDetails tValueMissmatch = new ValidationDetails()
            {
                Missmatch = new ValueMissmatch(pExpectedRowCount, pTable.GetRowCount())
            };
            if (tValueMissmatch.HasValueMissmatch())
            {
                // This branch is reached only when the counts differ, so a minimum check passes
                // here only when the table has strictly more rows than expected.
                if (pIsMinimumRowCount && pTable.GetRowCount() > pExpectedRowCount)
                {
                    AddValidationInfo("RowCount is as expected" + tMinString, tValueMissmatch, dataOriginInfo);
                }
                else
                {
                    AddValidationError("RowCount in table does not match the expected row count. " + tMinString, tValueMissmatch, dataOriginInfo);
                }
            }
            else
            {
                AddValidationInfo("RowCount is as expected" + tMinString, tValueMissmatch, dataOriginInfo);
            }
        }


    }
}
