/*
 * Exception whose message is the name of a DataModelExceptionTypes value and which carries the
 * rows it concerns; both constructors fill AffectedRows with a new list, one from a single row and
 * one from a copy of a given list.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Exceptions
{
  public  class DataModellException:System.Exception
    {
        public DataModellException(AMDIdeaBaseRow pAffectedRow, DataModelExceptionTypes pExceptionType):base(pExceptionType.ToString())
        {
            // The row is added even when it is null, which gives a list with one null entry.
            AffectedRows = new List<AMDIdeaBaseRow>() {pAffectedRow};
        }

        public DataModellException(List<AMDIdeaBaseRow> pAffectedRow, DataModelExceptionTypes pExceptionType) : base(pExceptionType.ToString())
        {
            AffectedRows = new List<AMDIdeaBaseRow>();
            // A null list leaves AffectedRows empty rather than null.
            if (pAffectedRow != null)
            {
                AffectedRows.AddRange(pAffectedRow);
            }
        }


        public List<AMDIdeaBaseRow> AffectedRows { get; set; }
    }
}
