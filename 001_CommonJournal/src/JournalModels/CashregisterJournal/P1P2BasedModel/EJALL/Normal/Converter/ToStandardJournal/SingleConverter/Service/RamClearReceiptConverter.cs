/*
 * Builds a RAM-clear receipt whose only filled data are the log message links found among the
 * records under one header. Each LogMessageLink child is converted with EJALLSecurityConverter and
 * appended, in list order, to a BsiLog created on first need. The header record itself and all
 * other children are not read.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.RamClear;
using Common_Journal.JournalModels.General.Security.BsiLog;
using CytaNex.IF.LogMessageLink;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Service
{
    public static class RamClearReceiptConverter
    {
        public static RamClearReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            var resultRamClearReceipt = new RamClearReceipt();

            var content = pHeaderContent.Value;
            // A null child list returns a receipt with Security left unset, and so does a list
            // without any LogMessageLink record.
            if (content != null)
            {
                foreach (var record in content)
                {
                    var recordClassification = record.Classification;
                    if (recordClassification != null)
                    {
                        if (recordClassification.ContentType == P2ContentType.LogMessageLink)
                        {
                            if (resultRamClearReceipt.Security == null)
                            {
                                resultRamClearReceipt.Security = new BsiLog();
                            }

                            // Links are added only when Security holds a BsiLog; the
                            // LogMessageLinkList inside it is also created lazily, on the first
                            // link.
                            var log = resultRamClearReceipt.Security as BsiLog;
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
            return resultRamClearReceipt;
        }
    }
}
