/*
 * Ordered list of VAT rows that makes up the Vat table's content.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Vat.Rows
{
    public class VatRows : List<VatRow> { }

}
