/*
 * Typed List of LineRow with no members of its own.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Lines
{
    public class LineRows : List<LineRow>
    {
    }
}
