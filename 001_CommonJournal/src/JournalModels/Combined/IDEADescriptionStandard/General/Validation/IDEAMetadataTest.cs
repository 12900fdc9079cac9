/*
 * Checks each data table of the model against its metadata description. DoValidation returns early
 * on a null model or a null or empty table list. Otherwise it opens a progress run sized to the
 * table count, advances it once per table and closes it, and tables without TableMetadata are
 * counted but not checked. For each remaining table, MatchTableAgainstMetadata reports whether the
 * column counts agree, whether each metadata column exists in the data, and whether each
 * exportable data column is defined in the metadata. Every finding is added as an info or error
 * entry tied to the table's origin info.
 */
using Common_Journal.TypeBase;
using Helper_Versioning;
using System;
using System.Net.Mail;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Validation
{
    public class IDEAMetadataTest : AIDEADescriptionModelTest
    {
        public IDEAMetadataTest(AIDEADescriptionModel pModel) : base("IDEA-Metadata-Validation", "Validates the Metadadata against the Data-Tables", pModel)
        {

        }

        public override void DoValidation()
        {
            if (Model == null)
            {
                return;
            }
            if (Model.Tables == null)
            {
                return;
            }
            if (Model.Tables.Count < 1)
            {
                return;
            }
            InitMainProcess(AppliedTestName, Model.Tables.Count);
            if (Model != null && Model.Tables != null)
            {
                foreach (AIDEADescriptionTable table in Model.Tables)
                {
                    // Progress advances before the metadata check, so tables without metadata
                    // still count toward the total.
                    ReportMainProgress(1);
                    if (table.TableMetadata != null)
                    {
                        MatchTableAgainstMetadata(table);
                    }
                }
            }
            ReportProcessEnded();
        }

        private void MatchTableAgainstMetadata(AIDEADescriptionTable pDataTable)
        {
            if (pDataTable == null)
            {
                return;
            }
            // Tables with no rows are skipped entirely, so nothing is reported for them, even when
            // their metadata has no column list.
            if (pDataTable.GetRowCount() == 0)
            {
                return;
            }
            if (pDataTable.TableMetadata == null)
            {
                return;
            }
            DataOriginInfo lDataOriginInfo = new DataOriginInfo(this)
            {
                TableReference =
                        new TableOriginInfo(pDataTable.TableMetadata.Name, 1, 0)
            };

            var lValidationDetails = new ValidationDetails();
            // A missing VariableLength or column list is reported as a single error and ends the
            // check, because there is nothing to compare columns against.
            if (pDataTable.TableMetadata.VariableLength==null)
            {
                AddValidationError("No metadata defined for table " + pDataTable.TableMetadata.Name, lValidationDetails, lDataOriginInfo);
                return;
            }
            if (pDataTable.TableMetadata.VariableLength.VariableColumn == null)
            {
                AddValidationError("No metadata defined for table " + pDataTable.TableMetadata.Name, lValidationDetails, lDataOriginInfo);
                return;
            }

            var lFoundNotDefined = pDataTable.TableMetadata.Name + ": " + "Column described in metadata does not exists: ";
            var lFoundNotPresent = pDataTable.TableMetadata.Name + ":" + "Column described in found: ";


            var lExportableProperties = pDataTable.GetAllExportableColumns();
            // Expected is the number of exportable properties in the data, and current is the
            // number of metadata columns. For example, 8 properties against 7 columns is reported
            // as a mismatch error.
            var lColumnCountExpected = lExportableProperties.Count;
            var lColumnCountCurrent = pDataTable.TableMetadata.VariableLength.VariableColumn.Count;

            lValidationDetails.AddExpectedAndCurrentValue(lColumnCountExpected, lColumnCountCurrent);
            if (lValidationDetails.HasValueMissmatch() == true)
            {
                AddValidationError("column-count of metadata does not match with column-count in data", lValidationDetails, lDataOriginInfo);
            }
            else
            {
                AddValidationInfo("column-count of metadata matches with column-count in data", lValidationDetails, lDataOriginInfo);
            }

            // A fresh details object keeps the count pair out of the per-column messages below,
            // and all of those messages share this one instance.
            lValidationDetails = new ValidationDetails();

            foreach (Metadata.DataSet.Media.Table.VariableColumn column in pDataTable.TableMetadata.VariableLength.VariableColumn)
            {
                if (column != null)
                {
                    string lColumnName = column.Name;
                    // Existence here is decided by the data table's ColumnExists, while the
                    // reverse check below uses the metadata's ColumnDefined, so the two lookups
                    // are independent.
                    if (pDataTable.ColumnExists(column.Name) == false)
                    {
                        AddValidationError(lFoundNotDefined + lColumnName, lValidationDetails, lDataOriginInfo);
                    }
                    else
                    {
                        AddValidationInfo(lFoundNotPresent + lColumnName, lValidationDetails, lDataOriginInfo);
                    }
                }
            }

            foreach (PropertyInfo property in lExportableProperties)
            {
                // For the reverse direction, every exportable property with a non-empty name must
                // match a metadata column by exact name, and each of these messages gets its own
                // empty ValidationDetails.
                if (property != null && !string.IsNullOrEmpty(property.Name))
                {
                    if (pDataTable.TableMetadata.ColumnDefined(property.Name))
                    {
                        AddValidationInfo("column in data-table is defined in metadata: " + property.Name, new ValidationDetails(), lDataOriginInfo);
                    }
                    else
                    {
                        AddValidationError("column in data-table is not defined in metadata: " + property.Name, new ValidationDetails(), lDataOriginInfo);
                    }
                }
            }
        }
    }
}
