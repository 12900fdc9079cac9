/*
 * Typed List of CashregisterRow with no members of its own.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Cashregister
{
    public class CashregisterRows:List<CashregisterRow>
    {
        
    }
}
