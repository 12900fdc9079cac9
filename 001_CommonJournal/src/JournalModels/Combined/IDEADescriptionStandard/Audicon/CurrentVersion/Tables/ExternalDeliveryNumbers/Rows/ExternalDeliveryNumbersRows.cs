/*
 * Plain list of delivery number rows, with no behavior beyond List.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.ExternalDeliveryNumbers.Rows
{
    public class ExternalDeliveryNumbersRows : List<ExternalDeliveryNumbersRow>
    { }
}
