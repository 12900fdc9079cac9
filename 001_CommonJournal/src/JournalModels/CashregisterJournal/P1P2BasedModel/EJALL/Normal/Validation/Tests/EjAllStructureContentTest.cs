/*
 * Finds receipts in an EJAll journal that have a header but no content. One pass walks the record
 * list by index and peeks one and two records ahead of each header. A header that is followed
 * directly by another header, or by the end of the list, is treated as an empty receipt.
 * ReceiptCanBeWithoutContent then decides from the record type, the report check and the record
 * two ahead whether this is allowed (warning) or not (error). The same text is also added as a
 * validation note on the header record.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Permissions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Validation.Tests
{
    public class EjAllStructureContentTest: AP1P2BasedModelTest
    {
        /// <summary>
        /// This property is kept beside the base-class model so that the FileInfo check can reach
        /// EJAll members; both refer to the object given to the constructor.
        /// </summary>
        public EJAll Model { get; set; }

        public EjAllStructureContentTest(EJAll pEjAll)
            : base(pEjAll, @"EjAll-Structure-Content", @"Checks, of there are any receipt without content")
        {
            this.Model = pEjAll;
        }

        private void ReceiptContentTest()
        {
            // Without file info the test ends before progress is started, so nothing is reported.
            if (this.Model == null || this.Model.FileInfo == null)
            {
                return;
            }
            if (this.P1P2BasedModel == null || this.P1P2BasedModel.RecordList == null)
            {
                return;
            }

            P1P2BasedRecordList lRecords = this.P1P2BasedModel.RecordList;

            /* Report Main-Progress-Start */
            InitMainProcess(this.AppliedTestName, lRecords.Count);

            if (lRecords != null && lRecords.Count>0)
            {
                // Each index advances progress by one, null records included, so progress reaches
                // exactly the count passed to InitMainProcess.
                for (int lCount = 0; lCount < lRecords.Count; lCount++)
                {
                    ReportMainProgress(1);

                    // A fresh, empty details object is created for each record; no value
                    // comparison is stored in it.
                    ValidationDetails lValueMissmatch = new ValidationDetails();

                    P1P2BasedRecord lCurrent = lRecords[lCount];

                    if (lCurrent != null)
                    {
                        P1P2BasedRecord lNext = null;
                        P1P2BasedRecord lNextNext = null;

                        //test if number of records is higher than current position
                        if (lRecords.Count > lCount + 1)
                        {
                            lNext = lRecords[lCount + 1];
                        }

                        //test if number of records is higher than current position
                        if (lRecords.Count > lCount + 2)
                        {
                            lNextNext = lRecords[lCount + 2];
                        }

                        Combined.IDEADescriptionStandard.General.DataOriginInfo lDataOrigin = GetDataOrigin(lCurrent, lRecords);
                        
                        /* Ist Header-Block -> Inhalt muss vorhanden sein? -> Wenn nein, verschriftlichen */
                        RecordClassification lClassification = lCurrent.Classification;

                        if (lClassification != null
                            && lClassification.ContentType == Enum.P2ContentType.Header)
                        {
                            // Headers that the helper already marks as receipts without content
                            // are skipped, so only the remaining headers are examined here.
                            if (!P1P2BasedModelQueryHelper.IsReceiptWithoutContent(lCurrent))
                            {
                                // Example: for records Header, Plu, Header, the first header has
                                // lNext = Plu and so has content. For the last header lNext is
                                // null because the list ends, so it counts as empty.
                                if (lNext == null || lNext.IsHeader())
                                {
                                    if (ReceiptCanBeWithoutContent(lCurrent, lNext, lNextNext))
                                    {
                                        AddValidationWarning(@"Receipt without content detected (allowed)", lValueMissmatch, lDataOrigin);
                                        lCurrent.AddNote(Combined.IDEADescriptionStandard.General.NoteSender.Validation, "Receipt without content detected (allowed)");
                                    }
                                    else
                                    {
                                        AddValidationError(@"Receipt without content detected", lValueMissmatch, lDataOrigin);
                                        lCurrent.AddNote(Combined.IDEADescriptionStandard.General.NoteSender.Validation, "Receipt without content detected");
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /* Report Main-Progress-End */
            ReportProcessEnded();
        }

        public override void DoValidation()
        {
            ReceiptContentTest();
        }

        /// <summary>
        /// Returns true for record types that may carry no content: EJ dumps, SD card programming
        /// communication and data load, memory allocation, the three resets, and reports. It also
        /// returns true when the record two ahead is a status clear. A null record or
        /// classification returns false, which leads the caller to report an error.
        /// </summary>
        private static Boolean ReceiptCanBeWithoutContent(P1P2BasedRecord pCurrentRecord, P1P2BasedRecord pNextRecord, P1P2BasedRecord pNextRecord2)
        {
            if (pCurrentRecord == null || pCurrentRecord.Classification == null)
            {
                return false;
            }

            RecordClassification lRecordClassification = pCurrentRecord.Classification;

            /* EJ-Dump-Blocks können leer sein */
            if (P1P2BasedModelQueryHelper.IsEjDump(lRecordClassification.RecordType))
            {
                return true;
            }

            if(lRecordClassification.RecordType == Enum.P1ContentType.ProgrammingCommunicationSDCard
                || lRecordClassification.RecordType == Enum.P1ContentType.ProgrammingDataLoadFromSDCard)
            {
                return true;
            }

            if(lRecordClassification.RecordType == Enum.P1ContentType.MemoryAllocation)
            {
                return true;
            }

            if (lRecordClassification.RecordType == Enum.P1ContentType.ResetGrand
                || lRecordClassification.RecordType == Enum.P1ContentType.ResetPlu
                || lRecordClassification.RecordType == Enum.P1ContentType.ResetTotal)
            {
                return true;
            }

            /* Ist Report-Block -> kann leer sein */
            if (P1P2BasedModelQueryHelper.IsReport(pCurrentRecord))
            {
                return true;
            }

            /* Is Return-Status-Block -> kann leer sein */
            if (P1P2BasedModelQueryHelper.IsStatusClear(pNextRecord2))
            {
                return true;
            }

            return false;
        }
    }
}
