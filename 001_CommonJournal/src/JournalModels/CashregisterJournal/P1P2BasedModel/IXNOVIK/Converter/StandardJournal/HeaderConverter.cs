/*
 * Turns a cash-register header record into a ReceiptHeader by reading six positional fields: clerk
 * number, clerk name, date, receipt number, register number and time. Each field is read in its
 * own try block. A field that cannot be read adds a transformation note to the header and keeps
 * its default value, and the other fields are still filled. The date and time strings are joined
 * and parsed, and the register number is cleaned before it is parsed; both of these steps fail
 * without a note. The training and copy flags are copied from the arguments unchanged.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal
{
    public static class HeaderConverter
    {
        /// <summary>
        /// A null record is the only input rejected with an exception; any field that cannot be
        /// converted yields 0, an empty string or DateTime.MinValue instead.
        /// </summary>
        public static ReceiptHeader Convert(P1P2BasedRecord pP1P2BasedHeader, bool pTraining = false , bool pCopy = false)
        {
            if (pP1P2BasedHeader == null) { throw new ArgumentNullException(nameof(pP1P2BasedHeader)); }

            ReceiptHeader xResHeader = new ReceiptHeader();

            RecordContent xContent = pP1P2BasedHeader.Content;

            long xClerkNumber = 0;
            try
            {
                xClerkNumber = xContent.GetContentAsLong(0);
            }
            catch (Exception)
            {
                xResHeader.Notes.AddNote(NoteSender.Transformation, "could not convert: clerkNumber");
            }

            string xClerkName = "";
            try
            {
                xClerkName = xContent.GetContentAsString(1);
            }
            catch (Exception)
            {
                xResHeader.Notes.AddNote(NoteSender.Transformation, "could not convert: clerkName");
            }

            string xDate = "";
            try
            {
                xDate = xContent.GetContentAsString(2);
            }
            catch (Exception)
            {
                xResHeader.Notes.AddNote(NoteSender.Transformation, "could not convert: clerkName");
            }

            long xReceiptNumber = 0;
            try
            {
                xReceiptNumber = xContent.GetContentAsLong(3);
            }
            catch (Exception)
            {
                xResHeader.Notes.AddNote(NoteSender.Transformation, "could not convert: receiptName");
            }

            string xECRNumber = "";
            try
            {
                xECRNumber = xContent.GetContentAsString(4);
            }
            catch (Exception)
            {
                xResHeader.Notes.AddNote(NoteSender.Transformation, "could not convert: ecr-number");
            }

            string xTime = "";
            try
            {
                xTime = xContent.GetContentAsString(5);
            }
            catch (Exception)
            {
                xResHeader.Notes.AddNote(NoteSender.Transformation, "could not convert: time");
            }

            // When both parts are empty the result is a single space. The whitespace check below
            // treats that as missing, so DateTime stays at MinValue.
            string xDateTimeString = xDate + " " + xTime;

            DateTime xDateTime = DateTime.MinValue;
            try
            {
                if (!string.IsNullOrWhiteSpace(xDateTimeString))
                {
                    // DateTime.Parse uses the current culture. A string it cannot read is
                    // swallowed by the empty catch and leaves DateTime.MinValue.
                    xDateTime = DateTime.Parse(xDateTimeString);
                }
            }
            catch (Exception)
            { }

            xResHeader.ClerkInfo = new Clerk(xClerkNumber, xClerkName);
            xResHeader.DateTime = xDateTime;
            xResHeader.ReceiptNumber = xReceiptNumber;
            long xECRNumberRes = 0;
            if (!string.IsNullOrEmpty(xECRNumber))
            {
                try
                {
                    // Hash signs are stripped before parsing, so "#12" becomes 12. A value that is
                    // still not a number leaves the register number at 0 and adds no note.
                    xECRNumberRes = long.Parse(xECRNumber.Replace("#", ""));
                }
                catch (Exception)
                {
                }
            }

            xResHeader.ECRNumber = xECRNumberRes;

            xResHeader.IsTrainingReceipt = pTraining;
            xResHeader.IsCopy = pCopy;

            return xResHeader;
        }
    }
}
