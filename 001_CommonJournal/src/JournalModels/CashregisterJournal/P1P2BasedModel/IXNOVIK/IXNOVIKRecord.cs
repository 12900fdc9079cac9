/*
 * Adapts the base journal record to IXNOVIK data: the receipt number is read from column 3, and
 * the date and time from columns 2 and 5.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using System;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK
{
    public class IXNOVIKRecord : P1P2BasedRecord
    {
        public IXNOVIKRecord(P1P2BasedRecordList pOwner)
        {
            
        }
        /// <summary>
        /// Any exception while reading column 3 is swallowed, so missing or non-numeric content
        /// yields 0.
        /// </summary>
        public override long GetReceiptNumber()
        {
            if(Content != null)
            {
                try
                {
                    return Content.GetContentAsLong(3);
                }
                catch (Exception)
                {

                }
            }
            return 0;
        }
        public override DateTime GetDate()
        {
            if (Content == null) return DateTime.MinValue;
            try
            {
                string dateString = Content.GetContentAsString(2);
                string timeString = Content.GetContentAsString(5);
                // Joins the two columns with a space and parses them with the current culture; a
                // failure gives DateTime.MinValue.
                return DateTime.Parse(dateString + " " + timeString);
            }
            catch (Exception)
            { }
            return DateTime.MinValue;
        }
    }
}
