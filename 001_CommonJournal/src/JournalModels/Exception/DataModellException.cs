/*
 * An exception that carries the data-model rows it concerns, with the exception type's name as its
 * message.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.General;

namespace Common_Journal.JournalModels.Exception
{
	public class DataModellException : System.Exception
	{
		public DataModellException(AMDIdeaBaseRow pAffectedRow, DataModelExceptionTypes pExceptionType) : base(pExceptionType.ToString())
		{
			AffectedRows = new List<AMDIdeaBaseRow>() { pAffectedRow };
		}

		public DataModellException(List<AMDIdeaBaseRow> pAffectedRow, DataModelExceptionTypes pExceptionType) : base(pExceptionType.ToString())
		{
			AffectedRows = new List<AMDIdeaBaseRow>();
			// A null list gives an empty AffectedRows rather than null.
			if (pAffectedRow != null)
				AffectedRows.AddRange(pAffectedRow);
		}

		public List<AMDIdeaBaseRow> AffectedRows { get; set; }
	}
}
