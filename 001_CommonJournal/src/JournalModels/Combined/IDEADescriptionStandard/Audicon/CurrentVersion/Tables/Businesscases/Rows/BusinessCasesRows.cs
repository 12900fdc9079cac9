/*
 * Typed list of BusinesscaseRow kept and serialized by Businesscases.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Businesscases.Rows
{
    public class BusinessCasesRows : List<BusinesscaseRow>
    {
    }
}
