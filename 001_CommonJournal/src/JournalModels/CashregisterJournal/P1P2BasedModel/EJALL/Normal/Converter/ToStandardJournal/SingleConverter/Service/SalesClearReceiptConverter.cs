/*
 * Builds a sales-clear receipt that carries only the log message links found among one header's
 * child records. Every LogMessageLink child passes through EJALLSecurityConverter and is appended,
 * in list order, to a BsiLog created when the first link appears. The header and all other
 * children are ignored.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.SalesClear;
using Common_Journal.JournalModels.General.Security.BsiLog;
using CytaNex.IF.LogMessageLink;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Service
{
    public static class SalesClearReceiptConverter
    {
        public static SalesClearReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            var resultSalesClearReceipt = new SalesClearReceipt();

            var content = pHeaderContent.Value;

            // Without a child list, or without any LogMessageLink child, Security stays unset on
            // the returned receipt.
            if (content != null)
            {
                foreach (var record in content)
                {
                    var recordClassification = record.Classification;
                    if (recordClassification != null)
                    {
                        if (recordClassification.ContentType == P2ContentType.LogMessageLink)
                        {
                            if (resultSalesClearReceipt.Security == null)
                            {
                                resultSalesClearReceipt.Security = new BsiLog();
                            }

                            // Because of the as-cast, links are stored only when Security is a
                            // BsiLog; its LogMessageLinkList is created on the first link.
                            var log = resultSalesClearReceipt.Security as BsiLog;
                            if (log != null)
                            {
                                if (log.LogMessageLinkList == null)
                                {
                                    log.LogMessageLinkList = new LogMessageLinkList();
                                }

                                log.LogMessageLinkList.Add(EJALLSecurityConverter.Record2LogMessageLink(record));
                            }
                        }
                    }
                }
            }
            
            return resultSalesClearReceipt;
        }
    }
}
