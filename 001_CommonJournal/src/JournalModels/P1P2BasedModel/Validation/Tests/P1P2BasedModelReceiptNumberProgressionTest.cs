/*
 * Validates that receipt numbers in a P1/P2 model rise by one from header to header. It walks all
 * records of the model in order and considers only header records with content. An expected number
 * is kept, and for EJAll models a separate one is kept for training records. A match adds an info
 * entry. A mismatch is classified as first-element, repeated, reset or gap and reported as a
 * warning with a note on the record. After every non-zero number the relevant expectation becomes
 * that number plus one, so each gap is reported once and tracking resumes from there.
 */
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.StandardJournal.Current.General;
using Common_Journal.JournalModels.General.Record;
using Common_Journal.JournalModels.P1P2BasedModel.EJALL;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests.General;
using System;
using System.Linq;

namespace Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests
{
    public class P1P2BasedModelReceiptNumberProgressionTest : AP1P2BasedModelValidation
    {
        public P1P2BasedModel Model { get; set; }

        public P1P2BasedModelReceiptNumberProgressionTest(P1P2BasedModel pIxnovik) : base(pIxnovik, "Receiptnumber-progression-test", "checks if the receipt number is progressive")
        {
            this.Model = pIxnovik;
        }
        
        public override void DoValidation()
        {
            if (this.Model != null && this.Model.Files != null)
            {
                this.InitMainProcess("Receipt-nunmber-progession-test", this.Model.Files.Count);

                // Both counters start at 1, so the first header is expected to carry receipt
                // number 1.
                long _ExpectedReceiptNumber = 1;
                long _ExpectedReceiptNumberTraining = 1;
                long _LastReceiptNumber = 0;
                bool _FirstElement = true;
                // Training and regular receipts are counted separately only for EJAll models. For
                // other models training headers use the regular counter.
                bool _ContainsTrainingData = this.Model is EJAll;

                P1P2BasedRecordList _Records = this.Model.GetAllRecords();
                foreach (P1P2BasedRecord record in _Records)
                {
                    // Only headers are checked, and non-header records never touch the counters.
                    if (record != null && record.IsHeader() && record.Content != null)
                    {
                        long _CurrentReceiptNumber = 0;
                        bool _IsRecordTraining = IsTrainingRecord(record);

                        this.IncreaseValidatedElementCount();

                        DataOriginInfo _Data = this.CreateDataOriginFromRecord(record, _Records);
                        ValidationDetails _Details = new ValidationDetails();

                        // A failing read adds a warning and a note. The number then stays 0, so
                        // the record also falls into the "not set" branch below.
                        try
                        {
                            _CurrentReceiptNumber = record.GetReceiptNumber();
                        }
                        catch(Exception e)
                        {
                            this.AddValidationWarning("no receiptNumber found", _Details, _Data);
                            record.AddNote(NoteSender.Validation, "no receiptNumber found");
                        }

                        // Example: expected 5 and header 5 gives info, and the expected value
                        // becomes 6. A header of 7 gives a gap warning, and the expected value
                        // becomes 8.
                        if (_CurrentReceiptNumber != 0)
                        {
                            if (_IsRecordTraining && _ContainsTrainingData)
                            {
                                _Details.AddExpectedAndCurrentValue(_ExpectedReceiptNumberTraining, _CurrentReceiptNumber);
                            }
                            else
                            {
                                _Details.AddExpectedAndCurrentValue(_ExpectedReceiptNumber, _CurrentReceiptNumber);
                            }

                            // A mismatch against the chosen counter produces the classified
                            // warning built in CreateValidationMessage.
                            if (_Details.HasValueMissmatch())
                            {
                                if (_IsRecordTraining && _ContainsTrainingData)
                                {
                                    this.CreateValidationMessage(record, _ExpectedReceiptNumberTraining, _CurrentReceiptNumber, _LastReceiptNumber, _FirstElement, IsTrainingRecord(record), _Records);
                                }
                                else
                                {
                                    this.CreateValidationMessage(record, _ExpectedReceiptNumber, _CurrentReceiptNumber, _LastReceiptNumber, _FirstElement, IsTrainingRecord(record), _Records);
                                }
                            }
                            else
                            {
                                _Details.AddExpectedAndCurrentValue(_ExpectedReceiptNumber, _CurrentReceiptNumber);
                                this.AddValidationInfo("ReceiptNumber is as expected", _Details, _Data);
                            }

                            // Only the counter matching the record's stream advances. A training
                            // record in an EJAll model never shifts the regular expectation.
                            if (!_IsRecordTraining || !_ContainsTrainingData)
                            {
                                _ExpectedReceiptNumber = _CurrentReceiptNumber + 1;
                            }
                            else
                            {
                                _ExpectedReceiptNumberTraining = _CurrentReceiptNumber + 1;
                            }
                        }
                        else
                        {
                            // A zero receipt number is reported as info and noted on the record.
                            // Neither counter advances.
                            _Details.AddExpectedAndCurrentValue(_ExpectedReceiptNumber, 0);
                            string _NoteMessage = "ReceiptNumber is not set";
                            this.AddValidationInfo(_NoteMessage, _Details, _Data);
                            record.AddNote(NoteSender.Validation, _NoteMessage);
                        }

                        // These update for every checked header, including those with number 0.
                        // The first-element flag is cleared after the first header whatever its
                        // number. The last number comes from whichever stream the header belonged
                        // to.
                        _FirstElement = false;
                        _LastReceiptNumber = _CurrentReceiptNumber;
                    }
                }

                this.ReportProcessEnded();
            }
        }
        

        /// <summary>
        /// Chooses one warning per mismatch, in this order. A mismatch on the first header is
        /// reported as not starting at 1. A number equal to the previous header's is reported as
        /// not incremented. A number of 1 is reported as a reset. Anything else is reported as a
        /// missing expected number. Example: last 6, current 1 gives reset; last 6, current 9 gives
        /// missing.
        /// </summary>
        private void CreateValidationMessage(P1P2BasedRecord pRecord, long pExpectedNumber, long pCurrentNumber, long lastNumber, bool pFirstElement, bool pIsTraining, P1P2BasedRecordList pRecordList)
        {
            ValidationDetails _Details = new ValidationDetails();
            DataOriginInfo _Data = this.CreateDataOriginFromRecord(pRecord, pRecordList);
            _Details.AddExpectedAndCurrentValue(pExpectedNumber, pCurrentNumber);

            if (pFirstElement)
            {
                this.AddValidationWarning("first receiptnumber does not start with 1", _Details, _Data);
                pRecord.AddNote(NoteSender.Validation, "first receiptnumber does not start with 1");
            }
            else if (pCurrentNumber == lastNumber)
            {
                this.AddValidationWarning("receipt-number was not incremented", _Details, _Data);
                pRecord.AddNote(NoteSender.Validation, "receipt-number was not incremented");
            }
            else if (pCurrentNumber == 1)
            {
                string _Message = "receipt-number was resetted";
                this.AddValidationWarning(_Message, _Details, _Data);
                pRecord.AddNote(NoteSender.Validation, _Message);
            }
            else
            {
                this.AddValidationWarning("Expected receipt-number is missing", _Details, _Data);
                pRecord.AddNote(NoteSender.Validation, "Expected receipt-number is missing");
            }
        }

        /// <summary>
        /// Decides by enum name: any RecordType whose name contains "training" in any letter case
        /// is a training record.
        /// </summary>
        private static bool IsTrainingRecord(P1P2BasedRecord pRecord)
        {
            if (pRecord == null)
            {
                return false;
            }

            if (pRecord.Classification == null)
            {
                return false;
            }

            RecordClassification recordclass = pRecord.Classification;
            if (recordclass.RecordType.ToString().ToLower().Contains("training"))
            {
                return true;
            }
            return false;
        }
    }
}
