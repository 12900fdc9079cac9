/*
 * Typed List of LinesVatRow with no members of its own.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.LinesVat
{
    public class LinesVatRows:List<LinesVatRow>
    {
    }
}
