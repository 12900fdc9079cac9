/*
 * Turns a table-transfer record group into a TableChangeReceipt by reading the source and target
 * table numbers from its content records.
 */
namespace Common_Journal.Converter.IXNOVIK.Registration.Table
{
    using Common_Journal.JournalModels.P1P2BasedModel.Record;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Transfer;
    using System.Collections.Generic;
    using System;

    public static class TableChangeConverter
    {

        public static TableChangeReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
        {
            var lRet = new TableChangeReceipt();

            // A null content list is skipped, and so are null records and records without
            // classification or content. In those cases the result keeps its default table
            // numbers.
            if (pHeaderContentPair.Value != null) 
            {
                foreach (var lRecord in pHeaderContentPair.Value)
                {
                    
                        if (lRecord != null && lRecord.Classification != null && lRecord.Content != null) 
                            {
                                var lClassification = lRecord.Classification;
                                var lContentType = lClassification.ContentType;

                                switch (lContentType)
                                   {
                                    // Field 0 is the source table and field 1 the target table. If
                                    // several such records appear, the last one wins, and other
                                    // content types are ignored.
                                    case JournalModels.P1P2BasedModel.Enum.P2ContentType.FromTableToTable:
                                        lRet.TableNumber = lRecord.Content.GetContentAsLong(0);
                                        lRet.TargetTable = lRecord.Content.GetContentAsLong(1);
                                break;
                                   }
                           }
                }
            }
            return lRet;
        }
    }
}
