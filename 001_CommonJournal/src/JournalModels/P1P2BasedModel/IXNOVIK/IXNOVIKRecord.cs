/*
 * Reads the receipt number from content field 3, and the date from fields 2 and 5 joined with a
 * space. It returns 0 or DateTime.MinValue when the content is missing or a read or parse fails.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.P1P2BasedModel.Record;

namespace Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK
{
    public class IXNOVIKRecord : P1P2BasedRecord
    {
        public override Int64 GetReceiptNumber()
        {
            if (Content != null)
            {
                try
                {
                    return Content.GetContentAsLong(3);
                }
                catch (Exception) { }
            }
            return 0;
        }

        public override DateTime GetDate()
        {
            if (Content == null)
                return DateTime.MinValue;
            try
            {
                String date = Content.GetContentAsString(2);
                String time = Content.GetContentAsString(5);
                String dateTime = date + " " + time;
                // DateTime.Parse uses the current culture, so the accepted date order depends on
                // the machine settings.
                return DateTime.Parse(dateTime);
            }
            catch (Exception) { }
            return DateTime.MinValue;
        }
    }
}
