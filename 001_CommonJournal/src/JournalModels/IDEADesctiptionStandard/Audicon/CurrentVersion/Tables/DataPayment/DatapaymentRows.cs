/*
 * Typed List of DataPaymentRow with no members of its own.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.DataPayment
{
    public class DatapaymentRows : List<DataPaymentRow>
    {   
    }
}
