/*
 * Checks field 8 of every PLU record for a value that parses, ignoring case, as a PluType. Each
 * PLU advances progress by one. A valid type gives an info entry and an empty value gives a
 * warning. An unparsable value, or a record with fewer than nine fields, gives an error. Records
 * with null content are only counted in progress.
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
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Validation.Tests
{
    public class PluContainsPLUTypeTest : AP1P2BasedModelTest
    {
        public PluContainsPLUTypeTest(P1P2BasedModel pP1P2BasedModel) : base(pP1P2BasedModel, @"PluType-Test", @"Checks if every PLU-entry contains a valid PLUType") { }

        public override void DoValidation()
        {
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
                    Combined.IDEADescriptionStandard.General.DataOriginInfo lDataOrigin = GetDataOrigin(lRecord, this.P1P2BasedModel.RecordList);

                    // Field 8 is the ninth field, so nine fields are required; a shorter record is
                    // an error, while an empty field is only a warning.
                    if (lRecord.Content.Count >= 9)
                    {
                        string lPluType = lRecord.Content.GetContentAsString(8);

                        if (string.IsNullOrEmpty(lPluType))
                        {
                            AddValidationWarning("the pluType was not found", null, lDataOrigin);
                        }
                        else
                        {
                            try
                            {
                                // Enum.Parse ignores case here and also accepts integer text, so
                                // only the success or failure of this call decides between info
                                // and error.
                                PluType lPluTypeEnum = (PluType)System.Enum.Parse(typeof(PluType),lPluType, true);

                                AddValidationInfo("PLUtype is valid: " + lPluType, null, lDataOrigin);
                            }
                            catch (Exception)
                            {
                                ValidationDetails lValueMissmatch = new ValidationDetails();
                                // The expected side of the mismatch lists four members, written
                                // out from the enum, set against the text actually found.
                                string lMessageToPrint = @"Valid scope: " + PluType.Normal.ToString() + ", " + PluType.Gutschein.ToString() + @" " + PluType.Pfand.ToString() + @" " + PluType.Agentur.ToString();
                                lValueMissmatch.Missmatch = new StringMissmatch(lMessageToPrint, lPluType);

                                AddValidationError("Plu-type has not valid value", lValueMissmatch, lDataOrigin);
                            }
                        }
                    }
                    else
                    {
                        AddValidationError("the pluType was not found", null, lDataOrigin);
                    }
                }
            }

            ReportProcessEnded();
        }
    }
}
