/*
 * Flags a change of record type between neighbouring records inside a receipt of an EJAll journal.
 * Starting at the second record, each record is compared with the one before it. Headers, records
 * without classification and records the helper marks as without header are left out. A change is
 * an error unless the previous record is a command without receipt (never checked), or the change
 * goes from programming COM to report COM (a warning about a likely wrong classification). Each
 * reported record also gets a validation note.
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
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Validation.Tests
{
    public class EjAllStructureUnexpectedRecordTypeChanges : AP1P2BasedModelTest
    {
        /// <summary>
        /// The record list is read through this property rather than the base-class model; both are
        /// the object given to the constructor.
        /// </summary>
        EJAll Model { get; set; }

        public EjAllStructureUnexpectedRecordTypeChanges(EJAll pEJALL)
            : base(pEJALL, @"Structure-Unexpected-Record-Type-Change", @"Test, if there are unexpected type changes within a receipt") {
                this.Model = pEJALL;
            }

        private const String baseMessage = @"unexpected record-type-change";
        private const String baseMessage2 = @"expcted record-type-change";

        public override void DoValidation()
        {
            CheckUnexpectedRecordTypeChanges();
        }

        private void CheckUnexpectedRecordTypeChanges()
        {
            P1P2BasedRecordList lRecords = this.Model.RecordList;

            if (lRecords == null)
            {
                return;
            }
            /* Report Main-Progress-Start */
            InitMainProcess(this.AppliedTestName, lRecords.Count);

            // One details object is shared by every warning and error in the run, and it is never
            // filled.
            ValidationDetails lValueMissmatch = new ValidationDetails();

            // Starting at 1 keeps i - 1 valid. The first record has no predecessor, so it is
            // neither counted nor advanced in progress.
            for (int i = 1; i < lRecords.Count; i++)
            {
                ReportMainProgress(1);

                // Every index from 1 on is counted as validated, including records that the
                // condition below skips.
                IncreaseValidatedElementCount(1);

                P1P2BasedRecord lCurrent = lRecords[i];

                // Records without a classification are skipped, and headers are skipped because
                // a header starts a new receipt, where a type change is expected.
                if (lCurrent != null && lCurrent.Classification != null
                    && !P1P2BasedModelQueryHelper.IsRecordWithoutHeader(lCurrent)
                    && lCurrent.Classification.ContentType != P2ContentType.Header)
                {
                    P1P2BasedRecord lPreviousRecord = lRecords[i - 1];

                    if (lCurrent != null && lPreviousRecord != null && lPreviousRecord.Classification != null)
                    {
                        DataOriginInfo lDataOrigin = GetDataOrigin(lCurrent, lRecords);
                        // The byte range is replaced with the one stored on the record itself,
                        // overriding what GetDataOrigin set.
                        lDataOrigin.ByteRange = lCurrent.DataOrigin.ByteRange;

                        P1ContentType lCurrentType = lCurrent.Classification.RecordType;
                        P1ContentType lTypeBefore = lPreviousRecord.Classification.RecordType;

                        String lCurrentMessage = @". changed from " + lTypeBefore.ToString() + @" to " + lCurrentType.ToString();

                        // Example: ReportCommunicationCom after ProgrammingCommunicationCom gives
                        // a warning, ProgrammingCommunicationCom after ReportCommunicationCom
                        // gives an error, and any type after CommandWithoutReceipt gives nothing.
                        if (lTypeBefore != P1ContentType.CommandWithoutReceipt)
                        {
                            if(lTypeBefore == P1ContentType.ProgrammingCommunicationCom 
                                && lCurrentType == P1ContentType.ReportCommunicationCom)
                            {
                                /* Für den Fall, das Programm-COM-Bereich mit Report-COM-Bereich verwechselt werden*/
                                AddValidationWarning(@"wrong classification found" + lCurrentMessage, lValueMissmatch, lDataOrigin);
                                lCurrent.AddNote(NoteSender.Validation, @"wrong classification found");
                            }
                            else if (lTypeBefore != lCurrentType)
                            {
                                AddValidationError(baseMessage + lCurrentMessage, lValueMissmatch, lDataOrigin);
                                lCurrent.AddNote(NoteSender.Validation, baseMessage);
                            }
                        }
                    }
                }
            }
            /* Report Main-Progress-End */
            ReportProcessEnded();
        }
    }
}
