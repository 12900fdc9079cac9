/*
 * Base class for the P1P2-based journal validation tests. It keeps the model under test and adds
 * helpers the concrete tests share: building a DataOriginInfo for a record, error reporting that
 * also notes the message on the affected record, model-type detection and hex parsing. Concrete
 * tests override DoValidation and report through these helpers.
 */
using System;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General
{
    public abstract class AP1P2BasedModelTest : ACashregisterModelValidationTest
    {

        /// <summary>
        /// Holds the same model that is passed to the base class, kept here with its P1P2 type so
        /// subclasses can reach RecordList and FileInfo without casting.
        /// </summary>
        protected P1P2BasedModel P1P2BasedModel { get; set; }

        protected AP1P2BasedModelTest(P1P2BasedModel pP1P2BasedModel, string pTestName, string pTestDescription) : base(pP1P2BasedModel, pTestName, pTestDescription)
        {
            this.P1P2BasedModel = pP1P2BasedModel;
        }

       

        protected void AddValidationInfo(string pMatchMessage, DataOriginInfo pDataOrigin)
        {
            // Reports an info that has no details.
            AddValidationInfo(pMatchMessage,null, pDataOrigin);
        }

        protected void AddValidationError(string pMessage, ValidationDetails pDetails, DataOriginInfo pOrigin)
        {
            base.AddValidationError(pMessage, pDetails, pOrigin);

            // Only EJAll models get the error noted on the record that pOrigin.IndexReference
            // points to. For other model types the error is only reported.
            if (P1P2BasedModel != null && pOrigin != null)
            {
                if (P1P2BasedModel is EJAll ejall)
                {
                    if (ejall.RecordList != null)
                    {
                        ejall.RecordList.AddNoteToRecord(pOrigin.IndexReference,pMessage,NoteSender.Validation);
                    }
                }
            }
        }

        /// <summary>
        /// This overload notes the message directly on the given record, then reports it with empty
        /// details through the overload above.
        /// </summary>
        protected void AddValidationError(string pMessage, DataOriginInfo pDetails, P1P2BasedRecord pRecord)
        {
            if (pRecord != null)
            {
                pRecord.AddNote(NoteSender.Validation,pMessage);
            }
            AddValidationError(pMessage, new ValidationDetails(), pDetails);
        }
        

        protected DataOriginInfo GetDataOrigin(P1P2BasedRecord pRecord, P1P2BasedRecordList pRecords)
        {
            return DataOriginCreator.CreateDataOriginFromRecord(pRecord, pRecords);
        }

        protected bool IsTSEVersion()
        {
            if (P1P2BasedModel == null || P1P2BasedModel.RecordList == null) return false;
            // A model counts as a TSE version when any of its records has the TSESerial content
            // type.
            return P1P2BasedModel.RecordList.ContainsContentType(P2ContentType.TSESerial);
        }



        protected QueryMode GetQueryMode()
        {
            if (P1P2BasedModel is IXNOVIK.IXNOVIK) return QueryMode.IXNOVIK;
            if (P1P2BasedModel is EJAll) return QueryMode.EjAll;

            // Any model type other than IXNOVIK or EJAll is rejected, so new model types must be
            // added here.
            throw new NotSupportedException();
        }

        protected int ConvertHexStringToInt(string pHexString)
        {
            if (string.IsNullOrEmpty(pHexString)) return 0;
            // Spaces are removed first, so "1A 2B" parses as 0x1A2B, which is 6699.
            pHexString = pHexString.Replace(" ", "");

            try
            {
                return int.Parse(pHexString, System.Globalization.NumberStyles.HexNumber);
            }
            catch (Exception)
            {
                return 0;
            }
        }

    }
}
