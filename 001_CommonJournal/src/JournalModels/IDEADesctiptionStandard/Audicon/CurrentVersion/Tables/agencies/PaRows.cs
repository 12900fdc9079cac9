/*
 * Typed List of PaRow with no members of its own.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.agencies
{
    public class PaRows : List<PaRow>
    {
    }
}
