/*
 * Flags receipts that have no content, meaning a header record followed directly by another header
 * or by the end of the record list. Such a header is reported as a warning when an empty receipt
 * is acceptable, and as an error otherwise. An empty receipt is acceptable when the header's
 * record type allows it, when the header is a report, or when a status clear follows two records
 * later. Either way a matching note is attached to the record. DoValidation runs a single pass,
 * which reports progress once per record between InitMainProcess and ReportProcessEnded.
 */
using System.IO;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests.General;

namespace Common_Journal.JournalModels.P1P2BasedModel.EJALL.Validation.Tests
{
    public class EjAllStructureContentTest : AP1P2BasedModelValidation
    {
        public EJAll Model { get; set; }

        public EjAllStructureContentTest(EJAll pEjAll) :
            base(pEjAll, "EjAll-Structure-Content", "Checks, of there are any receipt without content")
        {
            Model = pEjAll;
        }

        void ReceiptContentTest()
        {
            // Without a model or its file list nothing is checked and no progress process is
            // started.
            if (Model == null || Model.Files == null) return;

            P1P2BasedRecordList records = P1P2BasedModel.GetAllRecords();
            InitMainProcess(AppliedTestName, records.Count);

            if (records != null && records.Count > 0)
            {
                for (int i = 0; i < records.Count; i++)
                {
                    ReportMainProgress(1);

                    ValidationDetails details = new ValidationDetails();
                    P1P2BasedRecord current = records[i];
                    if (current != null)
                    {
                        P1P2BasedRecord next = null;
                        P1P2BasedRecord afterNext = null;
                        // next and afterNext stay null near the end of the list, and a null next
                        // counts as the end of the receipt.
                        if (i + 1 < records.Count)
                            next = records[i + 1];
                        if (i + 2 < records.Count)
                            afterNext = records[i + 2];

                        FileInfo orginFile = current.DataOrigin.OriginalFile;
                        // The origin points at the record by its record number and reuses its byte
                        // range, so the message can be traced back to the source file.
                        DataOriginInfo origin = new DataOriginInfo()
                        {
                            OriginalFile = orginFile,
                            TableReference = new OriginInfo.TableOriginInfo("", current.RecordNumber, 0)
                        };
                        origin.ByteRange = current.DataOrigin.ByteRange;

                        RecordClassification classification = current.Classification;
                        if (classification != null)
                        {
                            P2ContentType type = classification.ContentType;
                            if (type == P2ContentType.Header)
                            {
                                // Headers that IsReceiptWithoutContent already identifies are not
                                // reported by this test.
                                if (!P1P2BasedModelQueryHelper.IsReceiptWithoutContent(current))
                                {
                                    // Example: headers at positions 4 and 5 mean the receipt
                                    // opened at 4 holds no lines, so the header at 4 is reported.
                                    if (next == null || next.IsHeader())
                                    {
                                        if (ReceiptCanBeWithoutContent(current, next, afterNext))
                                        {
                                            AddValidationWarning("Receipt without content detected (allowed)", details, origin);
                                            current.AddNote(NoteSender.Validation, "Receipt without content detected (allowed)");
                                        }
                                        else
                                        {
                                            AddValidationError("Receipt without content detected", details, origin);
                                            current.AddNote(NoteSender.Validation, "Receipt without content detected");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            ReportProcessEnded();
        }

        public override void DoValidation()
        {
            ReceiptContentTest();
        }

        /// <summary>
        /// Decides whether an empty receipt is acceptable, first from the header's own record type
        /// and report status, and last from the record two places after it. The checks run in order
        /// and the first match returns true.
        /// </summary>
        static bool ReceiptCanBeWithoutContent(P1P2BasedRecord pCurrentRecord, P1P2BasedRecord pNextRecord, P1P2BasedRecord pNextRecord2)
        {
            if (pCurrentRecord == null || pCurrentRecord.Classification == null) return false;
            RecordClassification classifier = pCurrentRecord.Classification;

            if (P1P2BasedModelQueryHelper.IsEjDump(classifier.RecordType))
                return true;

            if (classifier.RecordType == P1ContentType.ProgrammingCommunicationSDCard ||
                classifier.RecordType == P1ContentType.ProgrammingDataLoadFromSDCard)
                return true;

            if (classifier.RecordType == P1ContentType.MemoryAllocation)
                return true;

            if (classifier.RecordType == P1ContentType.ResetGrand ||
                classifier.RecordType == P1ContentType.ResetPlu ||
                classifier.RecordType == P1ContentType.ResetTotal)
                return true;

            if (P1P2BasedModelQueryHelper.IsReport(pCurrentRecord))
                return true;

            // afterNext is null for the last two records, and that null is passed to IsStatusClear
            // as it is.
            if (P1P2BasedModelQueryHelper.IsStatusClear(pNextRecord2))
            {
                return true;
            }

            return false;
        }
    }
}
