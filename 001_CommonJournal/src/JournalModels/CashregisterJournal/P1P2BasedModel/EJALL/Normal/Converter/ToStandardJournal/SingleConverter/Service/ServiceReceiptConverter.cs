/*
 * Turns one header record and its child records into a service receipt. Reset headers (grand, PLU,
 * total) become a plain ServiceReceipt whose only text is the record type name. Any other header
 * goes through CreateSercviceReceiptByContent, which collects log message links and switches to
 * the StatusClearReceipt subtype when a status-clear child is present. Convert then fills in one
 * text line per child.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service;
using Common_Journal.JournalModels.General.Security.BsiLog;
using CytaNex.IF.LogMessageLink;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Service
{
    public static class ServiceReceiptConverter
    {
        public static ServiceReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pKeyValuePair)
        {
            // A null child list is rejected before the header is read, so the reset branch also
            // needs a non-null list even though it never reads the children.
            if (pKeyValuePair.Value == null)
            {
                throw new ArgumentNullException();
            }

            var p1Type = pKeyValuePair.Key.Classification.RecordType;

            ServiceReceipt resultServiceReceipt;
            switch (p1Type)
            {
                case P1ContentType.ResetGrand:
                case P1ContentType.ResetPlu:
                case P1ContentType.ResetTotal:
                    
                    // For example, a ResetPlu header gives Texts with the single entry "ResetPlu".
                    // Child records are not inspected, so no links are collected.
                    resultServiceReceipt = new ServiceReceipt
                    {
                        Texts = new List<string>
                        {
                            p1Type.ToString()
                        }
                    };
                    break;
                default:
                    resultServiceReceipt = CreateSercviceReceiptByContent(pKeyValuePair.Value);
                    // Texts are assigned only after the helper returns, so they survive any switch
                    // to StatusClearReceipt that happened inside it.
                    resultServiceReceipt.Texts = new RecordContent();
                    foreach (var item in pKeyValuePair.Value)
                    {
                        if (item != null && item.Classification != null)
                        {
                            // Each line is the content type name, a colon and a line break,
                            // followed by the child's Content as text. LogMessageLink children get
                            // a line too.
                            resultServiceReceipt.Texts.Add(item.Classification.ContentType + ": \n" + item.Content);
                        }
                    }
                    break;
            }

            return resultServiceReceipt;
        }

        private static ServiceReceipt CreateSercviceReceiptByContent(P1P2BasedRecordList pValue)
        {
            var resultServiceReceipt = new ServiceReceipt();
            if (pValue != null)
            {
                foreach (var record in pValue)
                {
                    if (record != null && record.Classification != null)
                    {
                        if (record.Classification.ContentType == P2ContentType.StatusClear)
                        {
                            // Replacing the receipt carries over links already gathered on the
                            // previous instance, so links before the status-clear record
                            // survive.
                            var previousSecurity = resultServiceReceipt.Security;
                            // Only Security is carried over. Because this runs for each
                            // status-clear record, several such records each produce a fresh
                            // instance holding the links gathered so far.
                            resultServiceReceipt = new StatusClearReceipt { Security = previousSecurity };
                        }

                        var recordClassification = record.Classification;
                        if (recordClassification != null)
                        {
                            if (recordClassification.ContentType == P2ContentType.LogMessageLink)
                            {
                                if (resultServiceReceipt.Security == null)
                                {
                                    resultServiceReceipt.Security = new BsiLog();
                                }

                                // Links are appended only when Security is a BsiLog, in the order
                                // the records appear.
                                var log = resultServiceReceipt.Security as BsiLog;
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
            }
            return resultServiceReceipt;
        }
    }

    /// <summary>
    /// Adds no members; only its runtime type sets it apart from ServiceReceipt.
    /// </summary>
    public class StatusClearReceipt : ServiceReceipt
    {
    }
}
