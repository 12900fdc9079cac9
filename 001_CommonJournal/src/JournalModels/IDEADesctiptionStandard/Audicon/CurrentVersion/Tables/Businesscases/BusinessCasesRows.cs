/*
 * Typed List of BusinesscaseRow with no members of its own.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Businesscases
{
    public class BusinessCasesRows:List<BusinesscaseRow>
    {
    }
}
