/*
 * Checks the Z_GV_Typ table for rows that share the same key attributes. DoValidation fetches that
 * table from the model and passes it to CheckBcTable. CheckBcTable walks the groups from
 * GetRowsAggregatedByKeyAttributes and reports an error for more than one row, an info for exactly
 * one and a warning for none. Each finding points at the table and at the row of the group's first
 * entry. A model without tables, or without that table, gives no findings.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.AggregationTest
{
    public class CPCAggregationTest : ADSFinVKTest
    {
        public CPCAggregationTest(DSFinVK pModel) : base("Z AggregationTest (maybe not stable)",
            "Test, if values in the Z-Tables are aggregated", pModel)
        {
        }

        public override void DoValidation()
        {
            // Returns before InitMainProcess, so no process start or end is reported in this case.
            if (Model == null || Model.Tables == null)
            {
                return;
            }

            AIDEADescriptionTableList tableList = Model.Tables;
            InitMainProcess(AppliedTestName, 10);

            tableList.GetByTableType(typeof(Z_WahrungTable));
            tableList.GetByTableType(typeof(Z_ZahlartTable));
            Z_GV_TypTable? bcTypes =
                tableList.GetByTableType(typeof(Z_GV_TypTable)) as Z_GV_TypTable;
            CheckBcTable(bcTypes);
            ReportProcessEnded();
        }

        private void CheckBcTable(Z_GV_TypTable? pTable)
        {
            if (pTable == null)
            {
                return;
            }

            foreach (KeyValuePair<string, List<GVTypRow>> tableKeyWithRows in pTable.GetRowsAggregatedByKeyAttributes())
            {
                string tableKeyAttrs = tableKeyWithRows.Key;
                List<GVTypRow>? rows = tableKeyWithRows.Value;

                if (rows != null)
                {
                    // This origin, which has no table reference, is kept when the table has no
                    // rows or no metadata.
                    DataOriginInfo dataOrigin = new DataOriginInfo(this);

                    if (pTable.Rows != null && pTable.TableMetadata != null)
                    {
                        GVTypRow? row = rows[0];

                        // IndexOf gives a zero-based index, or -1 when the row is not in Rows;
                        // adding 1 makes it one-based, so a row that is not found is reported as
                        // row 0.
                        int pos = pTable.Rows.IndexOf(row);
                        dataOrigin = new DataOriginInfo(this)
                        {
                            TableReference = new()
                            {
                                Name = pTable.TableMetadata.Name,
                                Row = pos + 1
                            }
                        };
                    }

                    if (rows.Count > 1)
                    {
                        AddValidationError("There are 2 values for the key attributes " + tableKeyAttrs, null,
                            dataOrigin);
                    }
                    else if (rows.Count == 1)
                    {
                        AddValidationInfo("There is 1 row for keyAttribute " + tableKeyAttrs, null, dataOrigin);
                    }
                    else
                    {
                        AddValidationWarning("There is no row for keyAttribute" + tableKeyAttrs, null, dataOrigin);
                    }
                }
            }
        }
    }
}
