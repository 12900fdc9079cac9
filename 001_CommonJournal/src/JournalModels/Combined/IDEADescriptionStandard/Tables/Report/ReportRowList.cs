/*
 * Holds ReportRow entries and adds nothing beyond a parameterless constructor.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report
{
    public class ReportRowList : List<ReportRow>
    {
        public ReportRowList()
        {
        }
    }
}
