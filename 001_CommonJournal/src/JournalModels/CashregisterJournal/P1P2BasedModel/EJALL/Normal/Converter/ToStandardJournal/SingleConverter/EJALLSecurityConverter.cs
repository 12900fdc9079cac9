/*
 * Turns one parsed journal record of the log-message-link content type into a LogMessageLink. It
 * first checks the record's shape and content type, then reads three fields of the record's
 * content by position.
 */
using System;
using System.ComponentModel;
using CytaNex.Helper.ByteList;
using CytaNex.IF.LogMessageLink;
using Common_Journal.Helper.Converter;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Exceptions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter
{
    public static class EJALLSecurityConverter
    {
        public static LogMessageLink Record2LogMessageLink(P1P2BasedRecord pRecord)
        {
            #region null checks

            // A null record throws ArgumentNullException. A record without classification or
            // content, or with any other content type, throws ArgumentException, so callers must
            // route only log-message-link records here.
            if (pRecord == null)
            {
                throw new ArgumentNullException();
            }
            if (pRecord.Classification == null || pRecord.Content == null)
            {
                throw new ArgumentException();
            }
            if (pRecord.Classification.ContentType != P2ContentType.LogMessageLink)
            {
                throw new ArgumentException("ContentType not matching");
            }

            #endregion

            // Field 0 is a hex string that becomes the TSESerial bytes, field 1 is read as a long
            // for SignatureCounter, and field 2 is read as text for Error.
            var mLogMessageLink = new LogMessageLink
            {
                TSESerial = new ByteList(pRecord.Content.GetContentAsString(0).HexadecimalStringToByteList()),
                Error = pRecord.Content.GetContentAsString(2),
                SignatureCounter = pRecord.Content.GetContentAsLong(1)
            };

            return mLogMessageLink;
        }
    }
}
