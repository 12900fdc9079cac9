/*
 * Checks every BonPos_Ust row of a DSFinVK model and reports whether only one of its net and gross
 * amounts is non-zero. A row with both amounts set gets a validation error; every other row gets
 * an info entry. Each row's result is tied to its one-based row number in the table, and progress
 * is reported per row until the process is ended.
 */
using Common_Journal.Helper;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests
{
    public class BonPosUst_ImplicitExplicitTest : ADSFinVKTest
    {
        public BonPosUst_ImplicitExplicitTest(DSFinVK pModel) : base("BonPos-Taxes implicit or explicit",
            "Checks, if only one amount is filled to determine, if the input type is explicit or implicit-taxes",
            pModel)
        {

        }

        /// <summary>
        /// When the table is missing or has no row list, only an info entry is added, and no
        /// progress process is started.
        /// </summary>
        public override void DoValidation()
        {
            if (Model == null || Model.Tables == null)
                return;

            BonPos_UstTable? bonPosUstTable = Model.Tables.GetByTableType(typeof(BonPos_UstTable)) as BonPos_UstTable;

            if (bonPosUstTable == null || bonPosUstTable.Rows == null)
            {
                AddValidationInfo($"Table {nameof(BonPos_UstTable)} not found or table empty", null, null);
                return;
            }

            InitMainProcess(AppliedTestName, bonPosUstTable.Rows.Count);

            foreach (BonPosUstRow tableRow in bonPosUstTable.Rows)
            {
                // IndexOf returns the first position of that row object, and it is then turned
                // into a one-based number for the origin. For example, the first row is reported
                // as row 1.
                int rowNumber = bonPosUstTable.Rows.IndexOf(tableRow);

                DataOriginInfo origin = new DataOriginInfo(this);
                origin.TableReference = new TableOriginInfo()
                {
                    Name = bonPosUstTable.TableMetadata.Name,
                    Row = rowNumber + 1
                };

                decimal netAmount   = tableRow.GetNetAmountAsDecimal();
                decimal grossAmount = tableRow.GetGrossAmountAsDecimal();

                // Both amounts being zero also counts as determinable here. For example, net 0 and
                // gross 0 gives the info entry, while net 10 and gross 11.9 gives the error.
                if (netAmount != 0 && grossAmount != 0)
                {
                    AddValidationError($"only one value should be filled (NetAmount OR GrossAmount)", null, origin);
                }
                else
                {
                    AddValidationInfo($"inputType (incl. or excl. vat) is determinable", null, origin);
                }

                ReportMainProgress(1);
            }

            ReportProcessEnded();
        }
    }
}
