/*
 * Typed List of CashpointClosingRow with no members of its own.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.CashpointClosing
{
    public class CashpointClosingRows:List<CashpointClosingRow>
    {
    }
}
