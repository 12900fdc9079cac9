/*
 * Returns a new, empty SalesClearReceipt. The header and its sub-records are not read.
 */
#region

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Service.SalesClear;
using System.Collections.Generic;

#endregion

namespace Common_Journal.Converter.EjAll.SingleConverter.Service
    {
    public static class SalesClearReceiptConverter
        {
        /// <summary>
        /// pHeaderContent is never accessed, so even a pair with a null list gives a result.
        /// </summary>
        public static SalesClearReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
            {
            var result = new SalesClearReceipt();

            return result;
            }
        }
    }
