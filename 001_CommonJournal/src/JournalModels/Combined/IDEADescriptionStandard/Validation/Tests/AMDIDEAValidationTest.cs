using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Messages;

using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Tests
{
	/// <summary>
	/// base implementation for all IDEA-journal-validation-tests
	/// </summary>
	public abstract class AMDIDEAValidationTest : AValidationTest
	{
		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="pName">short name (code-name) of the validation</param>
		/// <param name="pDesctription">descriptive info about the validation-process</param>
		protected AMDIDEAValidationTest(string pName, string pDesctription) : base(null)
		{
			AppliedTestName = pName;
			TestDescription = pDesctription;
		}
        /// <summary>
        /// Returns null for a null table; the file name is the table name with ".csv" added.
        /// </summary>
        private static General.DataOriginInfo CreateDataOriginFromTable(AIDEADescriptionTable pTable, long pRow = 0)
        {
            if (pTable != null)
            {
                return new DataOriginInfo()
                {
                    OriginalFile = new System.IO.FileInfo(pTable.TableMetadata.Name + ".csv"),
                    TableReference = new TableOriginInfo(pTable.TableMetadata.Name, pRow)
                };
            }
            else
            {
                return null;
            }
        }


		/// <summary>
		/// adds a validation error to the result set
		/// </summary>
		/// <param name="pMessage">the error-message</param>
		/// <param name="pDetails">details of the verification</param>
		/// <param name="pOrigin">the origin-info: where the record was found</param>
		/// <param name="pRow">the row the error is noted at</param>
		protected void AddValidationError(string pMessage, ValidationDetails pDetails, General.DataOriginInfo pOrigin, AMDIdeaBaseRow pRow = null)
		{
			// Only errors are noted on the row; warnings and infos ignore pRow.
			if (pRow != null)
			{
				if (pRow.Notes == null)
				{
					// The note list is created on first use so a row without notes can still
					// receive one.
					pRow.Notes = new General.NoteList();
				}
				pRow.Notes.AddNote(NoteSender.Validation, pMessage);
			}

			Messages.AddError(AppliedTestName, pMessage, pDetails, pOrigin);
		}

		protected void AddValidationWarning(string pMessage, ValidationDetails pDetails, General.DataOriginInfo pOrigin, AMDIdeaBaseRow pRow = null)
		{
			Messages.AddWarning(AppliedTestName, pMessage, pDetails, pOrigin);
		}

		protected void AddValidationInfo(string pMessage, ValidationDetails pDetails, General.DataOriginInfo pOrigin, AMDIdeaBaseRow pRow = null)
		{
			Messages.AddInfo(AppliedTestName, pMessage, pDetails, pOrigin);
		}


		private ValidationDetails CreateDetails_ValueMissmatch(decimal pExpectedValue, decimal pCurrentValue)
		{
			var details = new ValidationDetails();
			details.AddExpectedAndCurrentValue(pExpectedValue, pCurrentValue);
			return details;
		}

		/// <summary>
		/// Common checks for date, clerk and progression reference; messages point to the table and
		/// the row's primary key.
		/// </summary>
		protected void CheckRowBaseData(AMDIdeaBaseRow pRow, AIDEADescriptionTable pTable, bool pProgressionNeeded = true)
		{
			if (pTable == null)
			{
				throw new ArgumentNullException("pTable");
			}
			if (pRow == null)
			{
				throw new ArgumentNullException("pRow");
			}
			//create DataOriginInfo for messages
			DataOriginInfo origin = new DataOriginInfo()
			{
				TableReference = new TableOriginInfo(pTable.TableMetadata.Name,pRow.PkID)
			};

			if (!pRow.DateIsSet())
			{
				//create details (for this singular verification)
				ValidationDetails details = new ValidationDetails();
				AddValidationError("Date of record is missing", details, origin);
			}
			// A missing clerk is an error, as is a clerk with a name but ID 0; a clerk with
			// neither name nor ID passes.
			if (pRow.Clerk == null || ((!String.IsNullOrEmpty(pRow.Clerk.ClerkName)) && pRow.Clerk.ClerkID == 0))
			{
				//create details (for this singular verification)
				ValidationDetails details = new ValidationDetails();
				AddValidationError("Clerk of record is not set", details, origin);
			}
			// Only checked when pProgressionNeeded is true; a zero reference is treated as unset.
			if (pRow.BelongsToPkID == 0 && pProgressionNeeded == true)
			{
				//create details (for this singular verification)
				ValidationDetails details = new ValidationDetails();
				AddValidationWarning("progression-reference is not set", details, origin);
			}

		}
	}
}
