/*
 * Compares each data table of an EVVAVEX model with its description in the scheme metadata.
 * DoValidation looks up the metadata for the receipt, position, taxes, report and cashflow tables
 * by table name, one progress step each, and hands every pair to MatchTableAgainstMetadata. That
 * method compares the column counts, then checks every metadata column against the table and every
 * visible table column against the metadata. Each column found is reported as info and each
 * missing one as an error, all through the base class helpers under the test's name.
 */
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Cashflow;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Position;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Receipt;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Report;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Taxes;
using Common_Journal.JournalModels.Metadata.DataSet.Media.Table;

namespace Common_Journal.JournalModels.Validation.Tests;

/// <summary>
/// [IDEAMetadataTest]
/// Check, if the GoBd metadata matches with the journal
/// Date of creation: 06-02-2023
/// </summary>
public class IDEAMetadataTest : AMDIDEAValidationTest
{
    #region Properties
    /// <summary>
    /// Set once in the constructor; DoValidation reads all five tables and their SchemeMetadata
    /// from it.
    /// </summary>
    private EVVAVEXDataModel Model { get; set; }
    #endregion

    public IDEAMetadataTest(EVVAVEXDataModel pModel) : base("IDEA-Metadata-Validation", "Validates the Metadadata against the Data-Tables")
    {
        Model = pModel;
    }

    /// <inheritdoc />
    public override void DoValidation()
    {
        // Five steps, one for each table below.
        InitMainProcess(AppliedTestName, 5); // Offer the consuming layers the ability to show a progress indicator

        //Check each data-table
        #region 1. Receipts

        var receiptMetadata = Model.SchemeMetadata.DataSet.Media.GetTableByName(Model.ReceiptTable.TableName);
        // A table whose name is not found in the metadata passes null metadata on, and the match
        // step reports it as an error.
        MatchTableAgainstMetadata(Model.ReceiptTable,receiptMetadata);

        ReportMainProgress(1); // Offer the consuming engine the ability to show a progress indicator
        #endregion

        #region 2. Position

        var positionMetadata = Model.SchemeMetadata.DataSet.Media.GetTableByName(Model.PositionTable.TableName);
        MatchTableAgainstMetadata(Model.PositionTable, positionMetadata);

        ReportMainProgress(1);

        #endregion

        #region 3. Taxes

        var taxesMetadata = Model.SchemeMetadata.DataSet.Media.GetTableByName(Model.Taxes.TableName);
        MatchTableAgainstMetadata(Model.Taxes, taxesMetadata);

        ReportMainProgress(1);

        #endregion

        #region 4. Report

        var reportMetadata = Model.SchemeMetadata.DataSet.Media.GetTableByName(Model.ReportTable.TableName);
        MatchTableAgainstMetadata(Model.ReportTable, reportMetadata);

        ReportMainProgress(1);

        #endregion

        #region 5. Cashflow


        var cashflowMetadata = Model.SchemeMetadata.DataSet.Media.GetTableByName(Model.Cashflow.TableName);
        MatchTableAgainstMetadata(Model.Cashflow, cashflowMetadata);

        ReportMainProgress(1);

        #endregion

        ReportProcessEnded();
    }

    #region Tools
    /// <summary>
    /// Compare the table-information agains the metadata from the carrier file
    /// </summary>
    /// <param name="pDataTable"></param>
    /// <param name="pTableMetadata"></param>
    private void MatchTableAgainstMetadata(AIDEADescriptionTable pDataTable , Table? pTableMetadata )
    {
        // A null or empty table is skipped entirely, so it gets no report even when its metadata
        // is missing.
        if (pDataTable == null || pDataTable.GetRowCount() == 0)
        {
            return; // Why should we take care about an empty table?
        }


        string msg_MetaDefined = pDataTable.TableName + ": Column described in metadata does not exists: ";
        string msg_TableFound = pDataTable.TableName + ":Column described in found: ";

        // Every finding for a table points at row 1 of that table, since the checks concern
        // columns rather than rows.
        var origin = new DataOriginInfo()
        {
            TableReference = new TableOriginInfo(pDataTable.TableName, 1)
        };

        if (pTableMetadata == null)
        {
            // Returning here means no column checks run for a table without metadata.
            AddValidationError(pDataTable.TableName + ": table is not described in metadata", new ValidationDetails(), origin);
            return;
        }

        // is the count of columns equal

        var contextDataDeclaredColumns = pDataTable.GetAllVisibleColumns();

        // Only visible columns are counted. The data count is stored as the expected value and the
        // metadata count as the current one, so 12 visible columns against 11 described ones gives
        // a mismatch error showing both numbers.
        int contextDataColumnCount = contextDataDeclaredColumns.Count;
        int metaDataColumnCount = pTableMetadata.VariableLength.VariableColumn.Count;
        ValidationDetails? details = new ValidationDetails();
        details.AddExpectedAndCurrentValue(contextDataColumnCount, metaDataColumnCount);

        if (details.HasValueMissmatch())
        {
            AddValidationError("column-count of metadata does not match with column-count in data", details, origin);
        }
        else
        {
            AddValidationInfo("column-count of metadata matches with column-count in data", details, origin);
        }

        details = new ValidationDetails();

        // Every metadata column is looked up by name in the data table, and null entries are
        // skipped. The same details object is passed to every message in this loop.
        foreach (var metaDataColumn in pTableMetadata.VariableLength.VariableColumn)
        {
            if (metaDataColumn == null)
            {
                continue;
            }

            var metaColumnName = metaDataColumn.Name;



            if (!pDataTable.ColumnExists(metaDataColumn.Name))
            {
                AddValidationError(msg_MetaDefined + metaColumnName, details, origin);
            }
            else
            {
                AddValidationInfo(msg_TableFound + metaColumnName, details, origin);
            }


        }


        // The reverse direction: every visible column that has a name must be defined in the
        // metadata, so a column missing on one side is reported by the other side's loop.
        foreach (var contextDataColumn in contextDataDeclaredColumns)
        {
            if (contextDataColumn == null || string.IsNullOrEmpty(contextDataColumn.Name))
            {
                continue;
            }

            var dataAppliedColumnName = contextDataColumn.Name;



            if (pTableMetadata.ColumnDefined(contextDataColumn.Name))
            {
                AddValidationInfo("column in data-table is defined in metadata: " + dataAppliedColumnName, new ValidationDetails(),
                    origin);
            }
            else
            {
                AddValidationError("column in data-table is not defined in metadata: " + dataAppliedColumnName, new ValidationDetails(),
                    origin);
            }

        }


    }

    #endregion


}
