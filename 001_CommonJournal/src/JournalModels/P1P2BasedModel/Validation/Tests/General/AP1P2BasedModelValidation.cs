/*
 * Serves as the base for validation tests on a P1P2-based model: it holds the model and offers
 * helpers to derived tests. It can report an error and also write the message as a Validation note
 * on the offending record. It can describe where a record came from by its position in a list, and
 * it parses hex text leniently.
 */
using System.Globalization;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.P1P2BasedModel.Record;

namespace Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests.General
{
	public abstract class AP1P2BasedModelValidation : AValidationTest
	{
		protected P1P2BasedModel P1P2BasedModel { get; set; }

		protected AP1P2BasedModelValidation(P1P2BasedModel pP1P2BasedModel, string pTestName, string pTestDescription)
			: base(pTestName, pTestDescription)
		{
			P1P2BasedModel = pP1P2BasedModel;
		}

		protected void AddValidationInfo(string pMatchMessage, DataOriginInfo pDataOrigin)
		{
			AddValidationInfo(pMatchMessage, null, pDataOrigin);
		}

		/// <summary>
		/// The record may be null; the error is still reported with empty details, only the record
		/// note is skipped.
		/// </summary>
		protected void AddValidationError(string pMessage, DataOriginInfo pDetails, P1P2BasedRecord pRecord)
		{
			if (pRecord != null)
			{
				pRecord.AddNote(NoteSender.Validation, pMessage);
			}
			AddValidationError(pMessage, new ValidationDetails(), pDetails);
		}

		/// <summary>
		/// IndexReference is the record's position in the given list, so pass the list the record
		/// was taken from.
		/// </summary>
		protected DataOriginInfo CreateDataOriginFromRecord(P1P2BasedRecord pRecord, P1P2BasedRecordList pRecords)
		{
			return new DataOriginInfo
			{
				IndexReference = pRecords.IndexOf(pRecord),
				OriginalFile = pRecord.DataOrigin.OriginalFile
			};

		}

		/// <summary>
		/// Spaces are removed before parsing, so "1A 2B" reads as 0x1A2B = 6699. Eight digits with
		/// the top bit set give negative values, so FFFFFFFF gives -1. Null, empty or unparsable
		/// input returns 0, which cannot be told apart from a real zero.
		/// </summary>
		protected int ConvertHexStringToInt(string pHexString)
		{
			if (string.IsNullOrEmpty(pHexString))
				return 0;

			pHexString = pHexString.Replace(" ", "");

			try
			{
				return int.Parse(pHexString, NumberStyles.HexNumber);
			}
			catch (System.Exception)
			{
				return 0;
			}
		}
	}
}
