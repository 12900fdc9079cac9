/*
 * Checks a set of the model's tables for rows that share the same key-attribute values, and
 * reports each repeated row as an error. DoValidation fetches each table by its type and passes it
 * to the ValidateTable overload for that row type. That overload runs every row through
 * ValidateRow, which keeps a per-table list of the key strings seen so far. The list returned
 * holds each distinct key once, and CheckAttributeCountAgainstRows compares its size with the
 * table's row count, adding an info entry when they match. Progress goes to the base test's main
 * process as tables are checked.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis.Rows;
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
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.ReferentialIntegrity
{
    /// <summary>
    /// Two rows count as duplicates only when the strings returned by
    /// GetKeyAttributesValuesAsString are equal under ordinal, case-sensitive comparison, because
    /// List&lt;string&gt;.Contains uses default string equality.
    /// </summary>
    public class KeyAttributesUniqueTest : ADSFinVKTest
    {
        /// <summary>
        /// Hands the fixed test name and description, together with the model, to the base test.
        /// </summary>
        public KeyAttributesUniqueTest(DSFinVK pModel)
            : base("KeyAttributesUniqueTest",
                   "Tests, if the keyAttributes are unique",
                   pModel)
        {
        }

        /// <summary>
        /// Walks the Stamm_Kassen rows in order, so the first row with a given key is accepted and
        /// every later row with that key is reported. Returns the distinct key strings collected
        /// along the way, and DoValidation compares their count with the row count. For example,
        /// with keys "A", "B", "A" the third row is reported as row 3 and the list returned holds
        /// "A" and "B".
        /// </summary>
        private List<string> ValidateTable(StammKassenTable pTable)
        {
            // A missing table or row collection yields an empty list and no errors, so a caller
            // can always read Count from the result.
            if (pTable == null || pTable.Rows == null)
            {
                return new List<string>();
            }

            // A fresh list for each table keeps keys from different tables from colliding.
            // ValidateRow fills this list as the loop advances.
            var previousAttributes = new List<string>();

            foreach (StammKassenRow item in pTable.Rows)
            {
                // False means this row's key string is already in previousAttributes, because an
                // earlier row in this table used it.
                if (!ValidateRow(item, previousAttributes))
                {
                    // The origin ties the finding to this test. The table reference set next adds
                    // the table name and the row position.
                    var absoultPath = new DataOriginInfo(this);
                    // IndexOf gives the zero-based position of the first row equal to item, and
                    // adding 1 makes it 1-based. For example, index 2 becomes row 3.
                    absoultPath.TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name,
                        Row = pTable.Rows.IndexOf(item) + 1,
                    };

                    // No ValidationDetails are attached, because the location alone identifies the
                    // duplicate. The loop carries on, so every repeated row gets its own error.
                    AddValidationError("Keyattribute is used by multiple rows",
                                       null,
                                       absoultPath);
                }
            }

            // Holds only first occurrences, so its Count is below Rows.Count whenever a duplicate
            // or null row was met.
            return previousAttributes;
        }

        /// <summary>
        /// Runs the same duplicate scan over StammabschlussRow rows. DoValidation calls it second
        /// and then checks its count against the row count.
        /// </summary>
        private List<string> ValidateTable(StammAbschlussTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
            {
                return new List<string>();
            }

            var previousAttributes = new List<string>();

            foreach (StammabschlussRow item in pTable.Rows)
            {
                if (!ValidateRow(item, previousAttributes))
                {
                    var absoultPath = new DataOriginInfo(this);
                    absoultPath.TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name,
                        Row = pTable.Rows.IndexOf(item) + 1,
                    };

                    AddValidationError("Keyattribute is used by multiple rows",
                                       null,
                                       absoultPath);
                }
            }

            return previousAttributes;
        }

        /// <summary>
        /// Runs the same duplicate scan over Stamm_Orte rows. DoValidation calls it third, even
        /// when the table is missing, and then receives an empty list.
        /// </summary>
        private List<string> ValidateTable(Stamm_OrteTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
            {
                return new List<string>();
            }

            var previousAttributes = new List<string>();

            foreach (StammOrteRow item in pTable.Rows)
            {
                if (!ValidateRow(item, previousAttributes))
                {
                    var absoultPath = new DataOriginInfo(this);
                    absoultPath.TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name,
                        Row = pTable.Rows.IndexOf(item) + 1,
                    };

                    AddValidationError("Keyattribute is used by multiple rows",
                                       null,
                                       absoultPath);
                }
            }

            return previousAttributes;
        }

        /// <summary>
        /// Runs the same duplicate scan over TSE_Transaktionen rows. DoValidation calls it last,
        /// and only when the table and its rows exist.
        /// </summary>
        private List<string> ValidateTable(TSETransaktionenTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
            {
                return new List<string>();
            }

            var previousAttributes = new List<string>();

            foreach (TSETransaktionenRow item in pTable.Rows)
            {
                if (!ValidateRow(item, previousAttributes))
                {
                    var absoultPath = new DataOriginInfo(this);
                    absoultPath.TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name,
                        Row = pTable.Rows.IndexOf(item) + 1,
                    };

                    AddValidationError("Keyattribute is used by multiple rows",
                                       null,
                                       absoultPath);
                }
            }

            return previousAttributes;
        }

        /// <summary>
        /// Runs the same duplicate scan over BonPosUstRow rows. DoValidation calls it only after
        /// its own null checks, so the empty-list branch is not reached from there.
        /// </summary>
        private List<string> ValidateTable(BonPos_UstTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
            {
                return new List<string>();
            }

            var previousAttributes = new List<string>();

            foreach (BonPosUstRow item in pTable.Rows)
            {
                if (!ValidateRow(item, previousAttributes))
                {
                    var absoultPath = new DataOriginInfo(this);
                    absoultPath.TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name,
                        Row = pTable.Rows.IndexOf(item) + 1,
                    };

                    AddValidationError("Keyattribute is used by multiple rows",
                                       null,
                                       absoultPath);
                }
            }

            return previousAttributes;
        }

        /// <summary>
        /// Runs the same duplicate scan over BonPosRow rows, and reports each repeated row under
        /// the table's metadata name.
        /// </summary>
        private List<string> ValidateTable(BonPosTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
            {
                return new List<string>();
            }

            var previousAttributes = new List<string>();

            foreach (BonPosRow item in pTable.Rows)
            {
                if (!ValidateRow(item, previousAttributes))
                {
                    var absoultPath = new DataOriginInfo(this);
                    absoultPath.TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name,
                        Row = pTable.Rows.IndexOf(item) + 1,
                    };

                    AddValidationError("Keyattribute is used by multiple rows",
                                       null,
                                       absoultPath);
                }
            }

            return previousAttributes;
        }

        /// <summary>
        /// Runs the same duplicate scan over BonKopf_ZahlartRow rows, with errors carrying the
        /// table name and the 1-based row.
        /// </summary>
        private List<string> ValidateTable(BonKopf_ZahlartenTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
            {
                return new List<string>();
            }

            var previousAttributes = new List<string>();

            foreach (BonKopf_ZahlartRow item in pTable.Rows)
            {
                if (!ValidateRow(item, previousAttributes))
                {
                    var absoultPath = new DataOriginInfo(this);
                    absoultPath.TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name,
                        Row = pTable.Rows.IndexOf(item) + 1,
                    };

                    AddValidationError("Keyattribute is used by multiple rows",
                                       null,
                                       absoultPath);
                }
            }

            return previousAttributes;
        }

        /// <summary>
        /// Runs the same duplicate scan over BonKopf_AbrKreisRow rows. DoValidation calls it only
        /// when the table and its rows exist.
        /// </summary>
        private List<string> ValidateTable(BonKopf_AbrKreisTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
            {
                return new List<string>();
            }

            var previousAttributes = new List<string>();

            foreach (BonKopf_AbrKreisRow item in pTable.Rows)
            {
                if (!ValidateRow(item, previousAttributes))
                {
                    var absoultPath = new DataOriginInfo(this);
                    absoultPath.TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name,
                        Row = pTable.Rows.IndexOf(item) + 1,
                    };

                    AddValidationError("Keyattribute is used by multiple rows",
                                       null,
                                       absoultPath);
                }
            }

            return previousAttributes;
        }

        /// <summary>
        /// Runs the same duplicate scan over BonkopfRow rows, which DoValidation checks first among
        /// the receipt tables.
        /// </summary>
        private List<string> ValidateTable(BonKopfTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
            {
                return new List<string>();
            }

            var previousAttributes = new List<string>();

            foreach (BonkopfRow item in pTable.Rows)
            {
                if (!ValidateRow(item, previousAttributes))
                {
                    var absoultPath = new DataOriginInfo(this);
                    absoultPath.TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name,
                        Row = pTable.Rows.IndexOf(item) + 1,
                    };

                    AddValidationError("Keyattribute is used by multiple rows",
                                       null,
                                       absoultPath);
                }
            }

            return previousAttributes;
        }

        /// <summary>
        /// Runs the same duplicate scan over Z_WahrungRow rows. DoValidation calls it unguarded, so
        /// a missing table yields an empty list.
        /// </summary>
        private List<string> ValidateTable(Z_WahrungTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
            {
                return new List<string>();
            }

            var previousAttributes = new List<string>();

            foreach (Z_WahrungRow item in pTable.Rows)
            {
                if (!ValidateRow(item, previousAttributes))
                {
                    var absoultPath = new DataOriginInfo(this);
                    absoultPath.TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name,
                        Row = pTable.Rows.IndexOf(item) + 1,
                    };

                    AddValidationError("Keyattribute is used by multiple rows",
                                       null,
                                       absoultPath);
                }
            }

            return previousAttributes;
        }

        /// <summary>
        /// Runs the same duplicate scan over StammTSERow rows. DoValidation calls it only when the
        /// table exists, but its Rows can still be null, and then this returns an empty list.
        /// </summary>
        private List<string> ValidateTable(StammTSETable pTable)
        {
            if (pTable == null || pTable.Rows == null)
            {
                return new List<string>();
            }

            var previousAttributes = new List<string>();

            foreach (StammTSERow item in pTable.Rows)
            {
                if (!ValidateRow(item, previousAttributes))
                {
                    var absoultPath = new DataOriginInfo(this);
                    absoultPath.TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name,
                        Row = pTable.Rows.IndexOf(item) + 1,
                    };

                    AddValidationError("Keyattribute is used by multiple rows",
                                       null,
                                       absoultPath);
                }
            }

            return previousAttributes;
        }

        /// <summary>
        /// Runs the same duplicate scan over GVTypRow rows from the Z_GV_Typ table.
        /// </summary>
        private List<string> ValidateTable(Z_GV_TypTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
            {
                return new List<string>();
            }

            var previousAttributes = new List<string>();

            foreach (GVTypRow item in pTable.Rows)
            {
                if (!ValidateRow(item, previousAttributes))
                {
                    var absoultPath = new DataOriginInfo(this);
                    absoultPath.TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name,
                        Row = pTable.Rows.IndexOf(item) + 1,
                    };

                    AddValidationError("Keyattribute is used by multiple rows",
                                       null,
                                       absoultPath);
                }
            }

            return previousAttributes;
        }

        /// <summary>
        /// Runs the same duplicate scan over Stamm_UstRow rows, which DoValidation checks fourth.
        /// </summary>
        private List<string> ValidateTable(Stamm_UstTable pTable)
        {
            if (pTable == null || pTable.Rows == null)
            {
                return new List<string>();
            }

            var previousAttributes = new List<string>();

            foreach (Stamm_UstRow item in pTable.Rows)
            {
                if (!ValidateRow(item, previousAttributes))
                {
                    var absoultPath = new DataOriginInfo(this);
                    absoultPath.TableReference = new TableOriginInfo()
                    {
                        Name = pTable.TableMetadata.Name,
                        Row = pTable.Rows.IndexOf(item) + 1,
                    };

                    AddValidationError("Keyattribute is used by multiple rows",
                                       null,
                                       absoultPath);
                }
            }

            return previousAttributes;
        }

        /// <summary>
        /// Returns true and records the key when the row's key string is new, and returns false
        /// when the key is a repeat. Because it adds to the caller's list, call order matters: the
        /// first row with a key passes and later rows fail.
        /// </summary>
        private static bool ValidateRow(AIDEADescriptionRow pRow,
                                        List<string> pAttributeCache)
        {
            // A null row passes and adds nothing, so it is left out of the distinct keys while
            // still counting in Rows.Count. For example, three rows with one null give 2 against
            // 3, and CheckAttributeCountAgainstRows then adds no info entry.
            if (pRow == null)
            {
                return true;
            }

            // A list created here exists only for this call, so keys added to it never reach the
            // caller. The ValidateTable overloads always pass their own list.
            if (pAttributeCache == null)
            {
                pAttributeCache = new List<string>();
            }

            // The whole key is compared as one string, so the way GetKeyAttributesValuesAsString
            // joins several key columns decides which rows count as equal.
            var rowAttribute = pRow.GetKeyAttributesValuesAsString();

            // Contains scans the list from the start and compares each entry with ordinal string
            // equality, so "a" and "A" are different keys.
            if (!pAttributeCache.Contains(rowAttribute))
            {
                pAttributeCache.Add(rowAttribute);
                return true;
            }

            // Reaching this line means an earlier row in the same table produced the identical key
            // string.
            return false;
        }

        /// <summary>
        /// Checks the tables in a fixed order: the master tables first, then Stamm_TSE and
        /// Z_Währung, then the receipt and transaction tables. For each table it fetches it by
        /// type, runs the matching ValidateTable overload, and compares the distinct-key count with
        /// the row count when the table and its rows exist.
        /// </summary>
        public override void DoValidation()
        {
            // Reads the model once into a local that every table lookup below uses.
            DSFinVK model = Model;

            // Starts the main progress under the test name with 10 as the step total. Each table
            // check below reports one step, some of them only when their table is present.
            InitMainProcess(AppliedTestName, 10);

            //Stamm_Kasse
            var stamm_KassenTable = model.Tables.GetByTableType(typeof(StammKassenTable)) as StammKassenTable;

            // This result is checked against the row count straight away. Stamm_Kassen,
            // Stamm_Abschluss, Stamm_Orte, Stamm_Ust and Z_GV_Typ are read with Rows.Count
            // only when the table and its rows exist.
            List<string> allKassenAttributes = ValidateTable(stamm_KassenTable);
            // The guard keeps Rows.Count from being read on a missing table or row collection.
            // Skipping it leaves only the duplicate errors, if any, for this table.
            if (stamm_KassenTable != null && stamm_KassenTable.Rows != null)
                CheckAttributeCountAgainstRows(allKassenAttributes.Count,
                           stamm_KassenTable.Rows.Count,
                           stamm_KassenTable);

            // Progress is reported whether or not Stamm_Kassen was present.
            ReportMainProgress(1);

            //Stamm_Abschluss
            var stamm_Abschluss = model.Tables.GetByTableType(typeof(StammAbschlussTable)) as StammAbschlussTable;

            // The same variable is reused for every table, and each assignment replaces the
            // previous table's key list.
            allKassenAttributes = ValidateTable(stamm_Abschluss);
            if (stamm_Abschluss != null && stamm_Abschluss.Rows != null)
                CheckAttributeCountAgainstRows(allKassenAttributes.Count,
                           stamm_Abschluss.Rows.Count,
                           stamm_Abschluss);

            ReportMainProgress(1);

            //stamm_Orte
            var stamm_Orte = model.Tables.GetByTableType(typeof(Stamm_OrteTable)) as Stamm_OrteTable;

            // Stamm_Orte follows the same unguarded call with a guarded count check.
            allKassenAttributes = ValidateTable(stamm_Orte);
            if (stamm_Orte != null && stamm_Orte.Rows != null)
                CheckAttributeCountAgainstRows(allKassenAttributes.Count,
                           stamm_Orte.Rows.Count,
                           stamm_Orte);

            ReportMainProgress(1);

            //stamm_Ust
            var stamm_UST = model.Tables.GetByTableType(typeof(Stamm_UstTable)) as Stamm_UstTable;

            // Stamm_Ust follows the same pattern.
            allKassenAttributes = ValidateTable(stamm_UST);
            if (stamm_UST != null && stamm_UST.Rows != null)
                CheckAttributeCountAgainstRows(allKassenAttributes.Count,
                           stamm_UST.Rows.Count,
                           stamm_UST);

            ReportMainProgress(1);

            //z_GV_TypTable
            var z_GV_Typ = model.Tables.GetByTableType(typeof(Z_GV_TypTable)) as Z_GV_TypTable;

            // Z_GV_Typ is the last table handled with the unguarded pattern and an unconditional
            // progress step.
            allKassenAttributes = ValidateTable(z_GV_Typ);
            if (z_GV_Typ != null && z_GV_Typ.Rows != null)
                CheckAttributeCountAgainstRows(allKassenAttributes.Count,
                           z_GV_Typ.Rows.Count,
                           z_GV_Typ);

            ReportMainProgress(1);

            //stamm_TSE
            var stamm_TSE = model.Tables.GetByTableType(typeof(StammTSETable)) as StammTSETable;

            // Stamm_TSE is validated only when the table is present. Its progress step is reported
            // only when its rows exist as well.
            if (stamm_TSE != null)
            {
                allKassenAttributes = ValidateTable(stamm_TSE);

                // The key list is tested for null, but ValidateTable never returns null, so Rows
                // is what decides here.
                if (allKassenAttributes != null && stamm_TSE.Rows != null)
                {
                    CheckAttributeCountAgainstRows(allKassenAttributes.Count,
                                   stamm_TSE.Rows.Count,
                                   stamm_TSE);
                    ReportMainProgress(1);
                }
            }

            //TableZ_Währung
            var tableZ_Währung = model.Tables.GetByTableType(typeof(Z_WahrungTable)) as Z_WahrungTable;

            // Z_Währung is validated even when it is missing, in which case ValidateTable returns
            // an empty list.
            allKassenAttributes = ValidateTable(tableZ_Währung);

            // ValidateTable returns a list on every path, so this block runs whether or not
            // Z_Währung exists, and the receipt and transaction tables below are checked in either
            // case.
            if (allKassenAttributes != null)
            {
                if (tableZ_Währung != null && tableZ_Währung.Rows != null)
                {
                    CheckAttributeCountAgainstRows(allKassenAttributes.Count,
                                   tableZ_Währung.Rows.Count,
                                   tableZ_Währung);
                    ReportMainProgress(1);
                }

                //Transaktionen
                var tableBonKopf = model.Tables.GetByTableType(typeof(BonKopfTable)) as BonKopfTable;

                // From here on, ValidateTable is called only inside the null guard, so a missing
                // table produces neither errors nor a progress step.
                if (tableBonKopf != null && tableBonKopf.Rows != null)
                {
                    allKassenAttributes = ValidateTable(tableBonKopf);
                    CheckAttributeCountAgainstRows(allKassenAttributes.Count,
                                   tableBonKopf.Rows.Count,
                                   tableBonKopf);
                    ReportMainProgress(1);
                }

                var tableBonKopf_AbrKreis = model.Tables.GetByTableType(typeof(BonKopf_AbrKreisTable)) as BonKopf_AbrKreisTable;

                // BonKopf_AbrKreis is checked only when the table and its rows exist.
                if (tableBonKopf_AbrKreis != null && tableBonKopf_AbrKreis.Rows != null)
                {
                    allKassenAttributes = ValidateTable(tableBonKopf_AbrKreis);
                    CheckAttributeCountAgainstRows(allKassenAttributes.Count,
                                   tableBonKopf_AbrKreis.Rows.Count,
                                   tableBonKopf_AbrKreis);
                }

                // This step sits outside the guard above, so it is reported even when
                // BonKopf_AbrKreis is absent, unlike the steps of the neighbouring tables.
                ReportMainProgress(1);

                var tableBonPos = model.Tables.GetByTableType(typeof(BonPosTable)) as BonPosTable;

                // BonPos is checked and reports progress only when present.
                if (tableBonPos != null && tableBonPos.Rows != null)
                {
                    allKassenAttributes = ValidateTable(tableBonPos);
                    CheckAttributeCountAgainstRows(allKassenAttributes.Count,
                                   tableBonPos.Rows.Count,
                                   tableBonPos);
                    ReportMainProgress(1);
                }

                var tableBonPos_Ust = model.Tables.GetByTableType(typeof(BonPos_UstTable)) as BonPos_UstTable;

                // BonPos_Ust is checked and reports progress only when present.
                if (tableBonPos_Ust != null && tableBonPos_Ust.Rows != null)
                {
                    allKassenAttributes = ValidateTable(tableBonPos_Ust);
                    CheckAttributeCountAgainstRows(allKassenAttributes.Count,
                                   tableBonPos_Ust.Rows.Count,
                                   tableBonPos_Ust);
                    ReportMainProgress(1);
                }

                var tableTseTransaktionen = model.Tables.GetByTableType(typeof(TSETransaktionenTable)) as TSETransaktionenTable;

                // TSE_Transaktionen is the last table checked, and it reports progress only when
                // present.
                if (tableTseTransaktionen != null && tableTseTransaktionen.Rows != null)
                {
                    allKassenAttributes = ValidateTable(tableTseTransaktionen);
                    CheckAttributeCountAgainstRows(allKassenAttributes.Count,
                                   tableTseTransaktionen.Rows.Count,
                                   tableTseTransaktionen);
                    ReportMainProgress(1);
                }
            }

            // Closes the main progress once every table check has run, whatever number of steps
            // was reported.
            ReportProcessEnded();
        }

        /// <summary>
        /// Records an info entry, not an error, when the number of distinct key values equals the
        /// table's row count, for example 4 rows with 4 distinct keys. On a mismatch it adds
        /// nothing, because each repeated row already got its own error from ValidateTable.
        /// </summary>
        private void CheckAttributeCountAgainstRows(int pAttributesCount,
                                                    int pRowsCount,
                                                    AIDEADescriptionTable pTable)
        {
            var details = new ValidationDetails();
            // The distinct-key count goes in as the expected value and the row count as the
            // current value.
            details.AddExpectedAndCurrentValue(pAttributesCount, pRowsCount);

            // The info entry is added only when the details report no mismatch between the two
            // values.
            if (!details.HasValueMissmatch())
            {
                // The origin carries only the table name and no row, because the result concerns
                // the table as a whole.
                var absoultPath = new DataOriginInfo(this);

                absoultPath.TableReference = new TableOriginInfo()
                {
                    Name = pTable.TableMetadata.Name,
                };

                // The details are attached so that the two compared counts appear with the info
                // entry.
                AddValidationInfo("There is the same number of rows as keyAttribute-values",
                       details,
                       absoultPath);
            }
        }
    }
}
