/*
 * Reports changes of record type between consecutive records inside a receipt. Every classified
 * non-header record from the second onward is compared with the record directly before it. A
 * different P1 record type yields an error and a note, except a change from
 * ProgrammingCommunicationCom to ReportCommunicationCom, which yields a warning. A record whose
 * predecessor is a CommandWithoutReceipt is never reported.
 */
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests.General;

namespace Common_Journal.JournalModels.P1P2BasedModel.EJALL.Validation.Tests
{
    public class EjAllStructureUnexpectedRecordTypeChanges : AP1P2BasedModelValidation
    {
        const string baseMessage = "unexpected record-type-change";
        const string baseMessage2 = "expcted record-type-change";
        EJAll Model { get; set; }

        public EjAllStructureUnexpectedRecordTypeChanges(EJAll pEJALL) : base(pEJALL, "Structure-Unexpected-Record-Type-Change", "Test, if there are unexpected type changes within a receipt")
        {
            Model = pEJALL;
        }

        public override void DoValidation()
        {
            CheckUnexpectedRecordTypeChanges();
        }

        void CheckUnexpectedRecordTypeChanges()
        {
            P1P2BasedRecordList records = Model.GetAllRecords();
            if (records == null) return;
            InitMainProcess(AppliedTestName, records.Count);
            ValidationDetails noDetails = new ValidationDetails();

            // The loop starts at 1 because each record is compared with its predecessor. Every
            // visited record is counted as validated, whether it is skipped or not.
            for (int i = 1; i < records.Count; i++)
            {
                ReportMainProgress(1);
                IncreaseValidatedElementCount(1);
                P1P2BasedRecord current = records[i];
                // Records without a classification are skipped, as are headers.
                if (current != null && current.Classification != null
                    && !P1P2BasedModelQueryHelper.IsRecordWithoutHeader(current) && current.Classification.ContentType != P2ContentType.Header)
                {
                    // A header is never the current record, so a type change at the start of a new
                    // receipt is not reported, although a header can be the predecessor.
                    P1P2BasedRecord prev = records[i - 1];
                    if (prev != null && prev.Classification != null)
                    {
                        DataOriginInfo origin = CreateDataOriginFromRecord(current, records);
                        origin.ByteRange = current.DataOrigin.ByteRange;

                        P1ContentType currentType = current.Classification.RecordType;
                        P1ContentType prevType = prev.Classification.RecordType;
                        // Example: prev ResetPlu and current ResetTotal give the error text
                        // "unexpected record-type-change. changed from ResetPlu to ResetTotal".
                        string subMessage = ". changed from " + prevType + " to " + currentType;

                        // A CommandWithoutReceipt predecessor suppresses both the warning and the
                        // error for the record that follows it.
                        if (prevType != P1ContentType.CommandWithoutReceipt)
                        {
                            if (prevType == P1ContentType.ProgrammingCommunicationCom && currentType == P1ContentType.ReportCommunicationCom)
                            {
                                //this kind of errors seems..not to be real errors..Meaning the report is still useable.. so issue a warning
                                AddValidationWarning("wrong classification found" + subMessage, noDetails, origin);
                                current.AddNote(NoteSender.Validation, "wrong classification found");
                            }
                            else if (prevType != currentType)
                            {
                                AddValidationError(baseMessage + subMessage, noDetails, origin);
                                current.AddNote(NoteSender.Validation, baseMessage);
                            }
                        }
                    }
                }
            }
            ReportProcessEnded();
        }
    }
}
