/*
 * Builds a clerk change receipt from a header record and the receipt header. The header record's
 * P1 record type decides whether the header's clerk is listed as logged in or logged off. Only a
 * clerk with an ID above zero counts. With no such clerk, or with any other record type, the
 * receipt comes back with neither list set.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.ClerkChange;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration
{
    public static class ClerkSignInSignOutConverter
    {
        public static ClerkChangeReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, ReceiptHeader pReceiptHeader)
        {
            var result = new ClerkChangeReceipt();
            // Each link of the header chain is checked before use. A ClerkID of 0 or below means
            // no clerk, so both clerk lists stay at their defaults.
            if (pReceiptHeader != null && pReceiptHeader.ClerkInfo != null && pReceiptHeader.ClerkInfo.ClerkID > 0)
            {
                if (pHeaderContent.Key.Classification.RecordType == P1ContentType.ClerkSignIn)
                {
                    result.LoggedInClerks = new List<Clerk>() { pReceiptHeader.ClerkInfo };
                }
                if (pHeaderContent.Key.Classification.RecordType == P1ContentType.ClerkSignOut)
                {
                    result.LoggedOffClerks = new List<Clerk>() { pReceiptHeader.ClerkInfo };
                }
            }
            return result;
        }
    }
}
