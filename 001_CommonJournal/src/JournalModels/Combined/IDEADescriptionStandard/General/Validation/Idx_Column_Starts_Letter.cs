/*
 * Checks that every exportable column of each table with metadata has a name starting with a
 * letter, reporting one info or error entry per column. DoValidation returns early on a null model
 * or table list and runs a progress count of one step per table. It builds one origin info per
 * table, and updates that info's Column to each column's position before adding the entry.
 */
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Validation
{
    public class Idx_Column_Starts_Letter : AIDEADescriptionModelTest
    {
        public Idx_Column_Starts_Letter(AIDEADescriptionModel pModel) : base("P325: Idx_Column_Starts_Letter", "Feldname muss mit einem Buchstaben beginnen.", pModel)
        {
        }

        public override void DoValidation()
        {
            // The details object is created before the null checks and shared by every message
            // this test adds.
            ValidationDetails lValidationDetails = new ValidationDetails();
            if (Model == null)
            {
                return;
            }
            if (Model.Tables == null)
            {
                return;
            }

            InitMainProcess(AppliedTestName, Model.Tables.Count);

            foreach (AIDEADescriptionTable table in Model.Tables)
            {
                ReportMainProgress(1);
                if (table.TableMetadata != null)
                {
                    DataOriginInfo lDataOriginInfo = new DataOriginInfo(this)
                    {
                        TableReference =
                            new TableOriginInfo()
                            {
                                Name = table.TableMetadata.Name,
                            }
                    };
                    var columns = table.GetAllExportableColumns();
                    if (columns != null)
                        foreach (var propInfo in columns)
                        {
                            // IndexOf looks the property up again to get its position, so the
                            // third column gives 2.
                            lDataOriginInfo.TableReference.Column = columns.IndexOf(propInfo);
                            if (ColumnNameStartsWithLetter(propInfo.Name))
                            {
                                AddValidationInfo("ColumnName starts with letter " + propInfo.Name, lValidationDetails, lDataOriginInfo);
                            }
                            else
                            {
                                AddValidationError("ColumnName does not start with letter " + propInfo.Name, lValidationDetails, lDataOriginInfo);
                            }
                        }
                }
            }

            ReportProcessEnded();
        }

        private static bool ColumnNameStartsWithLetter(string pName)
        {
            // Null or empty names fail. Otherwise only the first character is tested with
            // char.IsLetter, which accepts any Unicode letter, so "_id" and "1a" fail while a name
            // starting with "é" passes.
            if (string.IsNullOrEmpty(pName))
                return false;
            string val = pName;
            foreach (char c in val)
            {
                return char.IsLetter(pName[0]);
            }
            return false;
        }
    }
}
