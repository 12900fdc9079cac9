/*
 * Typed List of ExternalDeliveryNumbersRow; its explicit parameterless constructor only produces
 * an empty list.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.ExternalDeliveryNumbers
{
   public class ExternalDeliveryNumbersRows : List<ExternalDeliveryNumbersRow>
    {
       public ExternalDeliveryNumbersRows()
       {
       }
   }
}
