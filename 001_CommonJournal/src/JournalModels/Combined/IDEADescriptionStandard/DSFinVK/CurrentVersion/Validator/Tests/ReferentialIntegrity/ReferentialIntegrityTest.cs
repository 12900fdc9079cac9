/*
 * Checks referential integrity across the DSFinVK tables of one model: for each parent and child
 * table pair, every row of the child table must carry key values that the parent table can
 * resolve. DoValidation fetches each table by name, casts it to its concrete table class, and
 * calls one CheckForeignKeys overload per pair; the compile-time types of those casts decide which
 * overload runs. Each overload walks the child rows, builds an origin that names the child table
 * and the 1-based row, and passes three or four key fields to the parent's ContainsKeys. The
 * results are collected through the inherited AddValidationInfo, AddValidationWarning and
 * AddValidationError methods. Progress steps are reported between InitMainProcess and
 * ReportProcessEnded, so those calls keep that order.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Orte;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_TSE;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Ust;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.ReferentialIntegrity
{
    /// <summary>
    /// Test, to have all foreignkeys have some effect in the datamodel
    /// </summary>
    public class ReferentialIntegrityTest : ADSFinVKTest
    {
        /// <summary>
        /// Passes a fixed test name and description to the base test, together with the model that
        /// DoValidation later reads through Model; nothing is checked at construction time.
        /// </summary>
        public ReferentialIntegrityTest(DSFinVK pModel)
            : base("Referential integrity-Test", "Tests, if all foreignKeys in the datamodel are leading to anything", pModel)
        {
        }

        /// <summary>
        /// Runs thirteen pair checks in a fixed order. The order only affects the sequence of the
        /// recorded entries, because no check reads the result of another one.
        /// </summary>
        public override void DoValidation()
        {
            // Reads Model once into a local so that the null checks and all table lookups below
            // work on the same instance.
            var model = Model;
            // Without a model or a table collection there is nothing to compare. The test then
            // returns before InitMainProcess, so it reports neither progress nor an end for this
            // run.
            if (model == null || model.Tables == null)
            {
                return;
            }
            // Starts the progress tracking that the ReportMainProgress calls below advance, so it
            // has to run before any of them.
            InitMainProcess(AppliedTestName, 3);

            // Each lookup uses the as operator, so a table that is missing or has another class
            // becomes null instead of throwing. The overloads skip a null parent and treat a null
            // child as having no rows, so such a pair adds no entry at all.
            var table_StammKassenTable =
                model.Tables.GetByName("Stamm_Kassen") as StammKassenTable;
            var table_StammAbschlussTable =
                model.Tables.GetByName("Stamm_Abschluss") as StammAbschlussTable;
            var table_Stamm_OrteTable =
                model.Tables.GetByName("Stamm_Orte") as Stamm_OrteTable;
            var table_Stamm_UstTable =
                model.Tables.GetByName("Stamm_Ust") as Stamm_UstTable;
            var table_Z_GV_TypTable =
                model.Tables.GetByName("Z_GV_TYP") as Z_GV_TypTable;
            var table_StammTSETable =
                model.Tables.GetByName("Stamm_TSE") as StammTSETable;
            // The lookup string keeps the umlaut while the class name does not. The string has to
            // match the name under which the table collection holds the table, or this variable
            // stays null and every check that uses it is skipped.
            var table_Z_WahrungTable =
                model.Tables.GetByName("Z_Währungen") as Z_WahrungTable;
            var table_BonKopfTable =
                model.Tables.GetByName("Bonkopf") as BonKopfTable;
            var table_BonKopf_AbrKreisTable =
                model.Tables.GetByName("BonKopf_AbrKreis") as BonKopf_AbrKreisTable;
            var table_BonKopf_ZahlartenTable =
                model.Tables.GetByName("BonKopf_Zahlarten") as BonKopf_ZahlartenTable;
            // BonPos and BonPos_Ust are cast to namespace-qualified types. These types have to
            // match the parameter types of the overloads that take them, or the calls below would
            // bind differently or fail to compile.
            var table_BonPosTable =
                model.Tables.GetByName("BonPos") as Tables.BonPosTable.BonPosTable;
            var table_BonPos_UstTable =
                model.Tables.GetByName("BonPos_Ust") as Tables.BonPosUST.BonPos_UstTable;
            var table_TSETransaktionenTable =
                model.Tables.GetByName("TSE_Transaktionen") as TSETransaktionenTable;


            #region --- test ---

            // Stamm_Kassen is the parent of Stamm_Abschluss here. Because of the static types of
            // the two variables, this call binds to the only overload that also compares the row
            // counts of both tables.
            CheckForeignKeys(table_StammKassenTable, table_StammAbschlussTable);
            // Every pair advances the main progress by one step, whether the check ran, was
            // skipped because of a null table, or found problems.
            ReportMainProgress(1);
            // Stamm_Orte rows are matched against Stamm_Kassen with the three shared keys.
            CheckForeignKeys(table_StammKassenTable, table_Stamm_OrteTable);
            ReportMainProgress(1);
            // This call and the next three check the Stamm_Ust, Z_GV_TYP, Stamm_TSE and
            // Z_Währungen rows against Stamm_Abschluss, each with the same three keys Z_KASSE_ID,
            // Z_ERSTELLUNG and Z_NR.
            CheckForeignKeys(table_StammAbschlussTable, table_Stamm_UstTable);
            ReportMainProgress(1);
            CheckForeignKeys(table_StammAbschlussTable, table_Z_GV_TypTable);
            ReportMainProgress(1);
            CheckForeignKeys(table_StammAbschlussTable, table_StammTSETable);
            ReportMainProgress(1);
            CheckForeignKeys(table_StammAbschlussTable, table_Z_WahrungTable);
            ReportMainProgress(1);
            // Bonkopf first acts as a child of Stamm_Abschluss with three keys. It then becomes
            // the parent for the four calls that follow, which add BON_ID as a fourth key.
            CheckForeignKeys(table_StammAbschlussTable, table_BonKopfTable);
            ReportMainProgress(1);
            // BonKopf_AbrKreis and BonKopf_Zahlarten rows must each resolve to a Bonkopf row by
            // all four keys.
            CheckForeignKeys(table_BonKopfTable, table_BonKopf_AbrKreisTable);
            ReportMainProgress(1);
            CheckForeignKeys(table_BonKopfTable, table_BonKopf_ZahlartenTable);
            ReportMainProgress(1);
            // BonPos and BonPos_Ust rows are matched against Bonkopf in the same four-key way.
            CheckForeignKeys(table_BonKopfTable, table_BonPosTable);
            ReportMainProgress(1);
            CheckForeignKeys(table_BonKopfTable, table_BonPos_UstTable);
            ReportMainProgress(1);
            // TSE_Transaktionen is checked twice: against Stamm_TSE using TSE_ID, then against
            // Bonkopf using BON_ID. A single transaction row can therefore add two separate
            // entries, one from each check.
            CheckForeignKeys(table_StammTSETable, table_TSETransaktionenTable);
            ReportMainProgress(1);
            CheckForeignKeys(table_BonKopfTable, table_TSETransaktionenTable);
            ReportMainProgress(1);

            #endregion --- test ---
            // Closes the progress run. It is reached only when the model and its tables exist,
            // because the early return above skips it.
            ReportProcessEnded();
        }

        #region --- help functions ---

        /// <summary>
        /// Checks that every TSE_Transaktionen row points to an existing Bonkopf row through
        /// Z_KASSE_ID, Z_ERSTELLUNG, Z_NR and BON_ID. A null parent ends the method without any
        /// entry, so a missing Bonkopf table produces no error for the transactions.
        /// </summary>
        private void CheckForeignKeys(BonKopfTable pMainTable, TSETransaktionenTable pSubTable)
        {
            if (pMainTable == null)
            {
                return;
            }

            // A null child table, a null row list and an empty row list all produce no entries.
            // With zero rows the loop never runs.
            if (pSubTable != null && pSubTable.Rows != null)
            {
                for (int i = 0; i < pSubTable.Rows.Count; i++)
                {
                    // The index and the row are read together. The index is used only to number
                    // the origin, and rows are read but never changed.
                    var row = pSubTable.Rows[i];
                    // Null rows are skipped without an entry, but the index still advances, so
                    // reported row numbers keep matching list positions. For example, a null row
                    // at index 1 leaves the next row reported as row 3.
                    if (row != null)
                    {
                        //--- setup origin ---
                        var origin = new DataOriginInfo(this)
                        {
                            TableReference = new TableOriginInfo
                            {
                                Name = pSubTable.TableMetadata.Name,
                                Row = i + 1
                            }
                        };
                        //--- check ---
                        string z_kasse_id = row.Z_KASSE_ID;
                        // The key values are taken exactly as the row holds them, with no trimming
                        // or parsing here, so any normalisation of keys is up to ContainsKeys.
                        string z_erstellung = row.Z_ERSTELLUNG;
                        string z_nr = row.Z_NR;
                        string bon_id = row.BON_ID;
                        // The parent's row list is checked once for each child row. A parent with
                        // null rows therefore adds one warning per non-null child row: 5 child
                        // rows give 5 warnings that differ only in their origin.
                        if (pMainTable.Rows != null)
                        {
                            // The keys are passed in the order Z_KASSE_ID, Z_ERSTELLUNG, Z_NR,
                            // BON_ID. Changing that order changes which parent rows can match.
                            if (pMainTable.ContainsKeys(z_kasse_id, z_erstellung, z_nr, bon_id))
                            {
                                // A match is recorded as info, so a fully consistent child table
                                // still adds one entry per row. The message uses runtime type
                                // names rather than the names used in the lookup.
                                AddValidationInfo(pMainTable.GetType().Name + " contains keys of " + row.GetType().Name, null, origin);
                            }
                            else
                            {
                                // An unresolved key set is an error for this one row. The origin
                                // points to the child table and its 1-based row, so index 0 is
                                // reported as row 1.
                                AddValidationError(pMainTable.GetType().Name + " do not contain keys of " + row.GetType().Name, null, origin);
                            }
                        }
                        else
                        {
                            // This warning is attached to the child row's origin, even though it
                            // describes the parent table.
                            AddValidationWarning(pMainTable.GetType().Name + " does not contain rows. ", null, origin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches TSE_Transaktionen rows against Stamm_TSE on three levels. All four keys
        /// including TSE_ID give info, only the first three keys give a warning, and no match gives
        /// an error.
        /// </summary>
        private void CheckForeignKeys(StammTSETable pMainTable, TSETransaktionenTable pSubTable)
        {
            if (pMainTable == null)
            {
                return;
            }

            if (pSubTable != null && pSubTable.Rows != null)
            {
                // Rows are visited by index so that each entry can carry the 1-based row number of
                // the transaction.
                for (int i = 0; i < pSubTable.Rows.Count; i++)
                {
                    var row = pSubTable.Rows[i];
                    // A null transaction row is skipped without any entry.
                    if (row != null)
                    {
                        //--- setup origin ---
                        var origin = new DataOriginInfo(this)
                        {
                            TableReference = new TableOriginInfo
                            {
                                Name = pSubTable.TableMetadata.Name,
                                Row = i + 1
                            }
                        };
                        //--- check ---
                        string z_kasse_id = row.Z_KASSE_ID;
                        string z_erstellung = row.Z_ERSTELLUNG;
                        string z_nr = row.Z_NR;
                        // In this overload TSE_ID takes the place of BON_ID as the fourth key.
                        string tse_id = row.TSE_ID;
                        // A Stamm_TSE table without a row list yields one warning per transaction
                        // row instead of trying either lookup.
                        if (pMainTable.Rows != null)
                        {
                            // The four-key lookup runs first. The three-key lookup is tried only
                            // when it fails, so a row with a resolvable TSE_ID never reaches the
                            // warning branch.
                            if (pMainTable.ContainsKeys(z_kasse_id, z_erstellung, z_nr, tse_id))
                            {
                                AddValidationInfo(pMainTable.GetType().Name + " contains keys of " + row.GetType().Name, null, origin);
                            }
                            else if (pMainTable.ContainsKeys(z_kasse_id, z_erstellung, z_nr))
                            {
                                // Example: a row whose Z_KASSE_ID, Z_ERSTELLUNG and Z_NR match a
                                // Stamm_TSE row, but whose TSE_ID matches none, lands here as a
                                // warning rather than an error.
                                AddValidationWarning(pMainTable.GetType().Name + " do contain keys of " + row.GetType().Name + " but the TSE_ID cannot be resolved", null, origin);

                            }
                            else
                            {
                                // Reached only when no parent row matches even the three shared
                                // keys; both lookups have failed at this point.
                                AddValidationError(pMainTable.GetType().Name + " do not contain keys of " + row.GetType().Name, null, origin);
                            }
                        }
                        else
                        {
                            // This is the same row-level warning the other overloads use when the
                            // parent has no row list.
                            AddValidationWarning(pMainTable.GetType().Name + " does not contain rows. ", null, origin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the four-key Bonkopf rule to BonPos_Ust rows. This body repeats the other
        /// Bonkopf overloads line for line and differs only in its parameter type, so a change to
        /// the checking logic has to be made in each copy.
        /// </summary>
        private void CheckForeignKeys(BonKopfTable pMainTable, BonPos_UstTable pSubTable)
        {
            if (pMainTable == null)
            {
                return;
            }

            // Nothing is recorded when the BonPos_Ust table or its row list is null.
            if (pSubTable != null && pSubTable.Rows != null)
            {
                for (int i = 0; i < pSubTable.Rows.Count; i++)
                {
                    // Each row is read by position so that its index can become the origin row
                    // number.
                    var row = pSubTable.Rows[i];
                    if (row != null)
                    {
                        //--- setup origin ---
                        var origin = new DataOriginInfo(this)
                        {
                            TableReference = new TableOriginInfo
                            {
                                Name = pSubTable.TableMetadata.Name,
                                Row = i + 1
                            }
                        };
                        //--- check ---
                        string z_kasse_id = row.Z_KASSE_ID;
                        string z_erstellung = row.Z_ERSTELLUNG;
                        string z_nr = row.Z_NR;
                        // BON_ID is compared together with the three shared keys. A matching
                        // BON_ID alone, under a different Z_KASSE_ID, Z_ERSTELLUNG or Z_NR, does
                        // not resolve.
                        string bon_id = row.BON_ID;
                        if (pMainTable.Rows != null)
                        {
                            // Only an exact four-key hit counts; unlike the Stamm_TSE overload,
                            // there is no partial-match warning here.
                            if (pMainTable.ContainsKeys(z_kasse_id, z_erstellung, z_nr, bon_id))
                            {
                                AddValidationInfo(pMainTable.GetType().Name + " contains keys of " + row.GetType().Name, null, origin);
                            }
                            else
                            {
                                // One error is added per unresolved BonPos_Ust row, located by
                                // table name and 1-based row.
                                AddValidationError(pMainTable.GetType().Name + " do not contain keys of " + row.GetType().Name, null, origin);
                            }
                        }
                        else
                        {
                            // This warning is repeated for every non-null BonPos_Ust row while
                            // Bonkopf has no row list.
                            AddValidationWarning(pMainTable.GetType().Name + " does not contain rows. ", null, origin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks BonPos rows against Bonkopf by the same four keys. The qualified parameter type
        /// matches the cast used for the BonPos lookup in DoValidation.
        /// </summary>
        private void CheckForeignKeys(BonKopfTable pMainTable, Tables.BonPosTable.BonPosTable pSubTable)
        {
            if (pMainTable == null)
            {
                return;
            }

            // Without a BonPos row list there is nothing to resolve and nothing is recorded.
            if (pSubTable != null && pSubTable.Rows != null)
            {
                for (int i = 0; i < pSubTable.Rows.Count; i++)
                {
                    var row = pSubTable.Rows[i];
                    // Null BonPos rows are passed over, and their positions still count toward
                    // later row numbers.
                    if (row != null)
                    {
                        //--- setup origin ---
                        var origin = new DataOriginInfo(this)
                        {
                            TableReference = new TableOriginInfo
                            {
                                Name = pSubTable.TableMetadata.Name,
                                Row = i + 1
                            }
                        };
                        //--- check ---
                        string z_kasse_id = row.Z_KASSE_ID;
                        string z_erstellung = row.Z_ERSTELLUNG;
                        string z_nr = row.Z_NR;
                        // BON_ID completes the four-part key that the Bonkopf parent is searched
                        // with.
                        string bon_id = row.BON_ID;
                        if (pMainTable.Rows != null)
                        {
                            // A single call decides between info and error; there is no
                            // partial-match level.
                            if (pMainTable.ContainsKeys(z_kasse_id, z_erstellung, z_nr, bon_id))
                            {
                                AddValidationInfo(pMainTable.GetType().Name + " contains keys of " + row.GetType().Name, null, origin);
                            }
                            else
                            {
                                // The error carries no details object, only the message and the
                                // row origin.
                                AddValidationError(pMainTable.GetType().Name + " do not contain keys of " + row.GetType().Name, null, origin);
                            }
                        }
                        else
                        {
                            // Emitted once per non-null BonPos row when Bonkopf has no row list.
                            AddValidationWarning(pMainTable.GetType().Name + " does not contain rows. ", null, origin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks BonKopf_Zahlarten rows against Bonkopf by the four keys, with the same null
        /// handling as the other Bonkopf overloads.
        /// </summary>
        private void CheckForeignKeys(BonKopfTable pMainTable, BonKopf_ZahlartenTable pSubTable)
        {
            if (pMainTable == null)
            {
                return;
            }

            // An absent payment table or row list ends the check silently.
            if (pSubTable != null && pSubTable.Rows != null)
            {
                for (int i = 0; i < pSubTable.Rows.Count; i++)
                {
                    var row = pSubTable.Rows[i];
                    // Only non-null rows are checked; skipped rows still consume a row number.
                    if (row != null)
                    {
                        //--- setup origin ---
                        var origin = new DataOriginInfo(this)
                        {
                            TableReference = new TableOriginInfo
                            {
                                Name = pSubTable.TableMetadata.Name,
                                Row = i + 1
                            }
                        };
                        //--- check ---
                        string z_kasse_id = row.Z_KASSE_ID;
                        string z_erstellung = row.Z_ERSTELLUNG;
                        string z_nr = row.Z_NR;
                        // The fourth key ties the row to one receipt within its Z_KASSE_ID,
                        // Z_ERSTELLUNG and Z_NR group.
                        string bon_id = row.BON_ID;
                        if (pMainTable.Rows != null)
                        {
                            // ContainsKeys on Bonkopf decides the outcome for this row alone.
                            if (pMainTable.ContainsKeys(z_kasse_id, z_erstellung, z_nr, bon_id))
                            {
                                AddValidationInfo(pMainTable.GetType().Name + " contains keys of " + row.GetType().Name, null, origin);
                            }
                            else
                            {
                                // Each unresolved BonKopf_Zahlarten row gets its own error.
                                AddValidationError(pMainTable.GetType().Name + " do not contain keys of " + row.GetType().Name, null, origin);
                            }
                        }
                        else
                        {
                            // With no Bonkopf rows, each child row is reported as a warning
                            // instead.
                            AddValidationWarning(pMainTable.GetType().Name + " does not contain rows. ", null, origin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks BonKopf_AbrKreis rows against Bonkopf by the four keys, following the same
        /// pattern as the other Bonkopf overloads.
        /// </summary>
        private void CheckForeignKeys(BonKopfTable pMainTable, BonKopf_AbrKreisTable pSubTable)
        {
            if (pMainTable == null)
            {
                return;
            }

            // A null BonKopf_AbrKreis table or row list produces no entries.
            if (pSubTable != null && pSubTable.Rows != null)
            {
                for (int i = 0; i < pSubTable.Rows.Count; i++)
                {
                    var row = pSubTable.Rows[i];
                    if (row != null)
                    {
                        //--- setup origin ---
                        var origin = new DataOriginInfo(this)
                        {
                            TableReference = new TableOriginInfo
                            {
                                Name = pSubTable.TableMetadata.Name,
                                Row = i + 1
                            }
                        };
                        //--- check ---
                        string z_kasse_id = row.Z_KASSE_ID;
                        string z_erstellung = row.Z_ERSTELLUNG;
                        string z_nr = row.Z_NR;
                        // BON_ID is read from the child row, just as in the other Bonkopf
                        // overloads.
                        string bon_id = row.BON_ID;
                        if (pMainTable.Rows != null)
                        {
                            // All four keys have to resolve for the info entry.
                            if (pMainTable.ContainsKeys(z_kasse_id, z_erstellung, z_nr, bon_id))
                            {
                                AddValidationInfo(pMainTable.GetType().Name + " contains keys of " + row.GetType().Name, null, origin);
                            }
                            else
                            {
                                // An unresolved row is recorded as an error at its 1-based
                                // position.
                                AddValidationError(pMainTable.GetType().Name + " do not contain keys of " + row.GetType().Name, null, origin);
                            }
                        }
                        else
                        {
                            // The warning is repeated per child row while Bonkopf has no row list.
                            AddValidationWarning(pMainTable.GetType().Name + " does not contain rows. ", null, origin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Here Bonkopf is the child. Each Bonkopf row must match a Stamm_Abschluss row on three
        /// keys, and BON_ID plays no part.
        /// </summary>
        private void CheckForeignKeys(StammAbschlussTable pMainTable, BonKopfTable pSubTable)
        {
            if (pMainTable == null)
            {
                return;
            }

            // A null or row-less Bonkopf table ends the check without entries.
            if (pSubTable != null && pSubTable.Rows != null)
            {
                for (int i = 0; i < pSubTable.Rows.Count; i++)
                {
                    var row = pSubTable.Rows[i];
                    if (row != null)
                    {
                        //--- setup origin ---
                        var origin = new DataOriginInfo(this)
                        {
                            TableReference = new TableOriginInfo
                            {
                                Name = pSubTable.TableMetadata.Name,
                                Row = i + 1
                            }
                        };
                        //--- check ---
                        string z_kasse_id = row.Z_KASSE_ID;
                        string z_erstellung = row.Z_ERSTELLUNG;
                        // Only three keys are read, so many Bonkopf rows can resolve to the same
                        // Stamm_Abschluss row.
                        string z_nr = row.Z_NR;
                        if (pMainTable.Rows != null)
                        {
                            // The three-key form of ContainsKeys is used for every Stamm_Abschluss
                            // parent in this class.
                            if (pMainTable.ContainsKeys(z_kasse_id, z_erstellung, z_nr))
                            {
                                AddValidationInfo(pMainTable.GetType().Name + " contains keys of " + row.GetType().Name, null, origin);
                            }
                            else
                            {
                                // A Bonkopf row with no matching Stamm_Abschluss row is an error,
                                // located by its position in Bonkopf.
                                AddValidationError(pMainTable.GetType().Name + " do not contain keys of " + row.GetType().Name, null, origin);
                            }
                        }
                        else
                        {
                            // Reached for each Bonkopf row when Stamm_Abschluss has no row list.
                            AddValidationWarning(pMainTable.GetType().Name + " does not contain rows. ", null, origin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks Z_Währungen rows against Stamm_Abschluss by the three shared keys.
        /// </summary>
        private void CheckForeignKeys(StammAbschlussTable pMainTable, Z_WahrungTable pSubTable)
        {
            if (pMainTable == null)
            {
                return;
            }

            // Nothing is recorded when the currency table or its row list is null.
            if (pSubTable != null && pSubTable.Rows != null)
            {
                for (int i = 0; i < pSubTable.Rows.Count; i++)
                {
                    var row = pSubTable.Rows[i];
                    if (row != null)
                    {
                        //--- setup origin ---
                        var origin = new DataOriginInfo(this)
                        {
                            TableReference = new TableOriginInfo
                            {
                                Name = pSubTable.TableMetadata.Name,
                                Row = i + 1
                            }
                        };
                        //--- check ---
                        string z_kasse_id = row.Z_KASSE_ID;
                        string z_erstellung = row.Z_ERSTELLUNG;
                        // The three values read here form the complete key for this check.
                        string z_nr = row.Z_NR;
                        if (pMainTable.Rows != null)
                        {
                            // A three-key hit records info for this row; a miss records an error.
                            if (pMainTable.ContainsKeys(z_kasse_id, z_erstellung, z_nr))
                            {
                                AddValidationInfo(pMainTable.GetType().Name + " contains keys of " + row.GetType().Name, null, origin);
                            }
                            else
                            {
                                // The origin carries the table name taken from the child table's
                                // metadata.
                                AddValidationError(pMainTable.GetType().Name + " do not contain keys of " + row.GetType().Name, null, origin);
                            }
                        }
                        else
                        {
                            // One warning per child row when Stamm_Abschluss has no row list.
                            AddValidationWarning(pMainTable.GetType().Name + " does not contain rows. ", null, origin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks Stamm_TSE rows against Stamm_Abschluss by three keys. TSE_ID is not used in this
        /// direction.
        /// </summary>
        private void CheckForeignKeys(StammAbschlussTable pMainTable, StammTSETable pSubTable)
        {
            if (pMainTable == null)
            {
                return;
            }

            // A null Stamm_TSE table or row list adds no entries here, which also leaves no
            // entries from this pair.
            if (pSubTable != null && pSubTable.Rows != null)
            {
                for (int i = 0; i < pSubTable.Rows.Count; i++)
                {
                    var row = pSubTable.Rows[i];
                    if (row != null)
                    {
                        //--- setup origin ---
                        var origin = new DataOriginInfo(this)
                        {
                            TableReference = new TableOriginInfo
                            {
                                Name = pSubTable.TableMetadata.Name,
                                Row = i + 1
                            }
                        };
                        //--- check ---
                        string z_kasse_id = row.Z_KASSE_ID;
                        string z_erstellung = row.Z_ERSTELLUNG;
                        // Z_KASSE_ID, Z_ERSTELLUNG and Z_NR are the only key parts compared.
                        string z_nr = row.Z_NR;
                        if (pMainTable.Rows != null)
                        {
                            // There is no partial-match level here; the result is either info or
                            // error.
                            if (pMainTable.ContainsKeys(z_kasse_id, z_erstellung, z_nr))
                            {
                                AddValidationInfo(pMainTable.GetType().Name + " contains keys of " + row.GetType().Name, null, origin);
                            }
                            else
                            {
                                // An unresolved Stamm_TSE row is reported at its 1-based position.
                                AddValidationError(pMainTable.GetType().Name + " do not contain keys of " + row.GetType().Name, null, origin);
                            }
                        }
                        else
                        {
                            // Repeated per Stamm_TSE row while Stamm_Abschluss has no row list.
                            AddValidationWarning(pMainTable.GetType().Name + " does not contain rows. ", null, origin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks Z_GV_TYP rows against Stamm_Abschluss by three keys.
        /// </summary>
        private void CheckForeignKeys(StammAbschlussTable pMainTable, Z_GV_TypTable pSubTable)
        {
            if (pMainTable == null)
            {
                return;
            }

            // A missing Z_GV_TYP table or row list adds no entries.
            if (pSubTable != null && pSubTable.Rows != null)
            {
                for (int i = 0; i < pSubTable.Rows.Count; i++)
                {
                    var row = pSubTable.Rows[i];
                    if (row != null)
                    {
                        //--- setup origin ---
                        var origin = new DataOriginInfo(this)
                        {
                            TableReference = new TableOriginInfo
                            {
                                Name = pSubTable.TableMetadata.Name,
                                Row = i + 1
                            }
                        };
                        //--- check ---
                        string z_kasse_id = row.Z_KASSE_ID;
                        string z_erstellung = row.Z_ERSTELLUNG;
                        // Same three-key set as the other Stamm_Abschluss children.
                        string z_nr = row.Z_NR;
                        if (pMainTable.Rows != null)
                        {
                            // A hit adds info, and a miss falls through to the error below.
                            if (pMainTable.ContainsKeys(z_kasse_id, z_erstellung, z_nr))
                            {
                                AddValidationInfo(pMainTable.GetType().Name + " contains keys of " + row.GetType().Name, null, origin);
                            }
                            else
                            {
                                // One error is added for each Z_GV_TYP row without a parent.
                                AddValidationError(pMainTable.GetType().Name + " do not contain keys of " + row.GetType().Name, null, origin);
                            }
                        }
                        else
                        {
                            // One warning is added per Z_GV_TYP row while Stamm_Abschluss has no
                            // row list.
                            AddValidationWarning(pMainTable.GetType().Name + " does not contain rows. ", null, origin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks Stamm_Ust rows against Stamm_Abschluss by three keys.
        /// </summary>
        private void CheckForeignKeys(StammAbschlussTable pMainTable, Stamm_UstTable pSubTable)
        {
            if (pMainTable == null)
            {
                return;
            }

            // A null Stamm_Ust table or row list adds no entries.
            if (pSubTable != null && pSubTable.Rows != null)
            {
                for (int i = 0; i < pSubTable.Rows.Count; i++)
                {
                    var row = pSubTable.Rows[i];
                    if (row != null)
                    {
                        //--- setup origin ---
                        var origin = new DataOriginInfo(this)
                        {
                            TableReference = new TableOriginInfo
                            {
                                Name = pSubTable.TableMetadata.Name,
                                Row = i + 1
                            }
                        };
                        //--- check ---
                        string z_kasse_id = row.Z_KASSE_ID;
                        string z_erstellung = row.Z_ERSTELLUNG;
                        // The three keys are read as stored, without conversion.
                        string z_nr = row.Z_NR;
                        if (pMainTable.Rows != null)
                        {
                            // Resolution depends only on these three values.
                            if (pMainTable.ContainsKeys(z_kasse_id, z_erstellung, z_nr))
                            {
                                AddValidationInfo(pMainTable.GetType().Name + " contains keys of " + row.GetType().Name, null, origin);
                            }
                            else
                            {
                                // An unresolved Stamm_Ust row is an error at its own row origin.
                                AddValidationError(pMainTable.GetType().Name + " do not contain keys of " + row.GetType().Name, null, origin);
                            }
                        }
                        else
                        {
                            // The warning goes to each child row in turn while the parent has no
                            // row list.
                            AddValidationWarning(pMainTable.GetType().Name + " does not contain rows. ", null, origin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks Stamm_Orte rows against Stamm_Kassen by three keys.
        /// </summary>
        private void CheckForeignKeys(StammKassenTable pMainTable, Stamm_OrteTable pSubTable)
        {
            if (pMainTable == null)
            {
                return;
            }

            // Nothing is recorded for a null Stamm_Orte table or row list.
            if (pSubTable != null && pSubTable.Rows != null)
            {
                for (int i = 0; i < pSubTable.Rows.Count; i++)
                {
                    var row = pSubTable.Rows[i];
                    if (row != null)
                    {
                        //--- setup origin ---
                        var origin = new DataOriginInfo(this)
                        {
                            TableReference = new TableOriginInfo
                            {
                                Name = pSubTable.TableMetadata.Name,
                                Row = i + 1
                            }
                        };
                        //--- check ---
                        string z_kasse_id = row.Z_KASSE_ID;
                        string z_erstellung = row.Z_ERSTELLUNG;
                        // Stamm_Kassen is searched with the same three-key set as Stamm_Abschluss.
                        string z_nr = row.Z_NR;
                        if (pMainTable.Rows != null)
                        {
                            // A three-key hit on Stamm_Kassen records info for the row.
                            if (pMainTable.ContainsKeys(z_kasse_id, z_erstellung, z_nr))
                            {
                                AddValidationInfo(pMainTable.GetType().Name + " contains keys of " + row.GetType().Name, null, origin);
                            }
                            else
                            {
                                // An error is added per Stamm_Orte row without a Stamm_Kassen
                                // match.
                                AddValidationError(pMainTable.GetType().Name + " do not contain keys of " + row.GetType().Name, null, origin);
                            }
                        }
                        else
                        {
                            // A warning is added per Stamm_Orte row while Stamm_Kassen has no row
                            // list.
                            AddValidationWarning(pMainTable.GetType().Name + " does not contain rows. ", null, origin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the per-row three-key check of Stamm_Abschluss against Stamm_Kassen, then compares
        /// the row counts of both tables once.
        /// </summary>
        private void CheckForeignKeys(StammKassenTable pMainTable, StammAbschlussTable pSubTable)
        {
            if (pMainTable == null)
            {
                return;
            }

            // The row loop is skipped when Stamm_Abschluss or its row list is null, and the count
            // step below then returns early too.
            if (pSubTable != null && pSubTable.Rows != null)
            {
                for (int i = 0; i < pSubTable.Rows.Count; i++)
                {
                    var row = pSubTable.Rows[i];
                    if (row != null)
                    {
                        //--- setup origin ---
                        var origin = new DataOriginInfo(this)
                        {
                            TableReference = new TableOriginInfo
                            {
                                Name = pSubTable.TableMetadata.Name,
                                Row = i + 1
                            }
                        };
                        //--- check ---
                        string z_kasse_id = row.Z_KASSE_ID;
                        string z_erstellung = row.Z_ERSTELLUNG;
                        string z_nr = row.Z_NR;
                        if (pMainTable.Rows != null)
                        {
                            // Each Stamm_Abschluss row needs a Stamm_Kassen row with the same
                            // three keys.
                            if (pMainTable.ContainsKeys(z_kasse_id, z_erstellung, z_nr))
                            {
                                AddValidationInfo(pMainTable.GetType().Name + " contains keys of " + row.GetType().Name, null, origin);
                            }
                            else
                            {
                                // An unresolved Stamm_Abschluss row is an error at its row origin.
                                AddValidationError(pMainTable.GetType().Name + " do not contain keys of " + row.GetType().Name, null, origin);
                            }
                        }
                        else
                        {
                            // A warning is added per Stamm_Abschluss row while Stamm_Kassen has no
                            // row list.
                            AddValidationWarning(pMainTable.GetType().Name + " does not contain rows. ", null, origin);
                        }
                    }
                }
            }

            // The count comparison needs both row lists. A parent without rows ends here, after
            // the per-row warnings, with no table-level entry.
            if (pMainTable.Rows == null || pSubTable == null || pSubTable.Rows == null)
            {
                return;
            }
            // The counts are full list sizes, so null rows that the loop skipped are still
            // counted.
            int mainCount = pMainTable.Rows.Count;
            int subCount = pSubTable.Rows.Count;
            //--- setup detail ---
            var detail = new ValidationDetails();
            // The Stamm_Kassen count goes in as the expected value and the Stamm_Abschluss count
            // as the current value.
            detail.AddExpectedAndCurrentValue(mainCount, subCount);
            // Whether the two counts form a mismatch is decided by ValidationDetails. A mismatch
            // adds the warning and returns, so the info entry below is added only when no mismatch
            // is found.
            if (detail.HasValueMissmatch())
            {
                // Passes the details but no origin, because the entry concerns whole tables rather
                // than a single row.
                AddValidationWarning("There are more row in stamm-kassen as in stamm_abschluss. This is unusual...", detail, null);
                return;
            }
            // Reached only without a mismatch. The info carries the same details, so both counts
            // remain visible in the result.
            AddValidationInfo(
                "stamm-kassen-count matches with stamm-abschluss-count", detail, null);
        }

        #endregion--- help functions ---
    }
}
