/*
 * Checks that the Z_NR values of the StammAbschlussTable rows, parsed as whole numbers, rise by
 * exactly one from row to row in stored order, starting at 1. A gap or a repeat records a warning
 * with the expected and actual values, while a matching row records nothing. Rows whose Z_NR
 * cannot be parsed are skipped and leave the previous number in place.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests
{
    public class ZReportIDTest : ADSFinVKTest
    {

        public ZReportIDTest(DSFinVK pModel)
            : base(
                "ZReportIDTest", "The cashpoint-closing number is consecutive and unique.", pModel)
        {

        }

        public override void DoValidation()
        {
            // A missing model, table list, table or row list ends the test before progress starts,
            // so nothing is recorded.
            if (Model == null || Model.Tables == null)
            {
                return;
            }

            StammAbschlussTable tStammAbschlussTable = Model.Tables.GetByTableType(typeof(StammAbschlussTable)) as StammAbschlussTable;
            if (tStammAbschlussTable == null)
            {
                return;
            }

            long LastReportID = 0;



            if (tStammAbschlussTable.Rows == null)
            {
                return;
            }

            InitMainProcess(AppliedTestName, tStammAbschlussTable.Rows.Count);
            foreach (StammabschlussRow stammAbschlussRow in tStammAbschlussTable.Rows)
            {
                ReportMainProgress();
                //get the expected id
                long tExpectedReportID = LastReportID + 1;

                // Create origin-nfo
                DataOriginInfo tOriginNfo = new DataOriginInfo(this)
                {
                    TableReference = new TableOriginInfo
                    {
                        Name = tStammAbschlussTable.TableMetadata.Name,
                        Row = tStammAbschlussTable.Rows.IndexOf(stammAbschlussRow) + 1
                    }
                };



                string tCurrentReportIDString = stammAbschlussRow.Z_NR;
                long tCurrentReportID;
                try
                {
                    // long.Parse throws on a null, empty, non-numeric or out-of-range value, and
                    // such a row is skipped. So 1, x, 2 passes, because 2 is compared with 1.
                    tCurrentReportID = long.Parse(tCurrentReportIDString);
                }
                catch (Exception)
                {
                    continue;
                }


                ValidationDetails tValueDetails = new ValidationDetails();
                tValueDetails.AddExpectedAndCurrentValue(tExpectedReportID, tCurrentReportID);

                // Example: for 1, 2, 2, 4 the second 2 warns (expected 3), and 4 also warns
                // (expected 3, following the repeated 2).
                if (tValueDetails.HasValueMissmatch())
                {
                    AddValidationWarning("Kassenabschlussnummer nicht wie erwaret", tValueDetails, tOriginNfo);
                }

                // The actual value carries forward even after a warning, so one gap such as 1, 2,
                // 5, 6 gives a single warning, for 5.
                LastReportID = tCurrentReportID;
            }

            ReportProcessEnded();

        }
    }
}
