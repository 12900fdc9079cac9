/*
 * Checks every PLU record of a P1/P2-based journal for a department reference, read from content
 * fields 6 (group name) and 7 (group number). Each PLU advances progress by one. A record with
 * fewer than eight fields is an error, while an empty name or a zero number is only a warning.
 * Records with null content are counted in progress but are neither checked nor reported.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Permissions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Validation.Tests
{
    public class EJAllPluContainsDepartmentTest : AP1P2BasedModelTest
    {
        public EJAllPluContainsDepartmentTest(P1P2BasedModel pP1P2BasedModel) : base(pP1P2BasedModel, @"PLU containing DepartmentInfo-Test", @"Checks, if the PLU is containing the department-info (or the group, the PLU is belonging to)") { }

        public override void DoValidation()
        {
            // With no model or record list, nothing is reported and no progress process is
            // started.
            if (this.P1P2BasedModel == null || this.P1P2BasedModel.RecordList == null)
            {
                return;
            }

            P1P2BasedRecordList lPLUs = this.P1P2BasedModel.RecordList.GetRecordsByContentType(P2ContentType.Plu);

            if (lPLUs == null)
            {
                return;
            }

            InitMainProcess(this.AppliedTestName, lPLUs.Count);

            foreach (P1P2BasedRecord lRecord in lPLUs)
            {
                ReportMainProgress(1);
                if (lRecord.Content != null)
                {
                    // The origin is resolved against the full record list rather than the filtered
                    // PLU list.
                    Combined.IDEADescriptionStandard.General.DataOriginInfo lDataOrigin = GetDataOrigin(lRecord, this.P1P2BasedModel.RecordList);

                    // Index 7 is the eighth field, so at least eight fields are needed before both
                    // reads.
                    if (lRecord.Content.Count >= 8)
                    {
                        string lGroupName = lRecord.Content.GetContentAsString(6);
                        int lGroupNumber = lRecord.Content.GetContentAsInt(7);

                        if (string.IsNullOrEmpty(lGroupName))
                        {
                            AddValidationWarning("the groupName of the PLU to department-reference is empty", null, lDataOrigin);
                        }

                        // A group number of 0 is taken to mean empty or non-numeric, so a genuine
                        // group 0 also draws this warning.
                        if (lGroupNumber == 0)
                        {
                            AddValidationWarning("the groupNumber is empty or not a number", null, lDataOrigin);
                        }
                    }
                    else
                    {
                        AddValidationError("PLU does not contain departmentInformation", null, lDataOrigin);
                    }
                }
            }

            ReportProcessEnded();
        }
    }
}
