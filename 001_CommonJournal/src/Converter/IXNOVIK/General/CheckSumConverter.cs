/*
 * Wraps the first content field of a record, read as a string, in a new CheckSum object, and uses
 * no other part of the record.
 */
namespace Common_Journal.Converter.IXNOVIK.General
{
    using System;

    using Common_Journal.JournalModels.P1P2BasedModel.Record;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt;

    public static class ChecksumConverter
    {
        public static CheckSum Convert(P1P2BasedRecord pContent)
        {
            var lRet = new CheckSum();
            var lContent = pContent.Content;
            lRet.AsString = lContent.GetContentAsString(0);
            return lRet;
        }
    }
}
