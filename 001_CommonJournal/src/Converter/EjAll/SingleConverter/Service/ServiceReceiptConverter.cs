/*
 * Converts a service header and its sub-records into a ServiceReceipt. For reset record types, the
 * receipt's only text is the record type's name. Any other type becomes a StatusClearReceipt when
 * a StatusClear sub-record is present, or a plain ServiceReceipt otherwise, and gets one text line
 * per classified sub-record.
 */
#region

using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Service;
using System;
using System.Collections.Generic;

#endregion

namespace Common_Journal.Converter.EjAll.SingleConverter.Service
    {
    public static class ServiceReceiptConverter
        {
        public static ServiceReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pKeyValuePair)
            {
            // A null sub-record list throws even for reset types, which never read the list.
            if (pKeyValuePair.Value == null)
                {
                throw new ArgumentNullException();
                }
            ServiceReceipt result;
            switch (pKeyValuePair.Key.Classification.RecordType)
                {
                    case P1ContentType.ResetGrand:
                    case P1ContentType.ResetPlu:
                    case P1ContentType.ResetTotal:
                        // The text is the enum member name, for example "ResetPlu".
                        result = new ServiceReceipt { Texts = new List<string> { pKeyValuePair.Key.Classification.RecordType.ToString() } };
                        break;
                    default:
                        result = CreateSercviceReceiptByContent(pKeyValuePair.Value);
                        result.Texts = new RecordContent();
                        foreach (var single in pKeyValuePair.Value)
                            {
                            if (single != null && single.Classification != null)
                                {
                                // Each text is the content type name, a colon, a newline and the
                                // content's string form. A null content gives only the type and
                                // colon.
                                result.Texts.Add(single.Classification.ContentType + ": \n" + single.Content);
                                }
                            
                            }
                        break;
                }
        
            return result;
            }

        /// <summary>
        /// Returns a StatusClearReceipt at the first StatusClear record, and a plain ServiceReceipt
        /// if none is found or the list is null.
        /// </summary>
        private static ServiceReceipt CreateSercviceReceiptByContent(P1P2BasedRecordList pValue)
            {
                if (pValue != null)
                    {
                    foreach (var record in pValue)
                        {
                        if (record != null && record.Classification != null && record.Classification.ContentType == P2ContentType.StatusClear)
                            {
                            return new StatusClearReceipt();
                            }
                        }
              
                }
               
                return new ServiceReceipt();
            }
        }
    }
