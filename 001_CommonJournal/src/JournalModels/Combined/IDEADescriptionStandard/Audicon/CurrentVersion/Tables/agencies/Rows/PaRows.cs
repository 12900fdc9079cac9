/*
 * Typed list of PaRow held and serialized by the Pa table.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.agencies.Rows
{
    public class PaRows : List<PaRow>
    {
    }
}
