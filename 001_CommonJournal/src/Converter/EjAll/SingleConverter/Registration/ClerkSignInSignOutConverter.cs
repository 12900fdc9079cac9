/*
 * Turns a clerk sign-in or sign-out record into a clerk-change receipt, taking the clerk from the
 * already parsed receipt header instead of from the record's content lines, which are never read.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.ClerkChange;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;

namespace Common_Journal.Converter.EjAll.SingleConverter.Registration
{
    public static class ClerkSignInSignOutConverter
    {
        public static ClerkChangeReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, ReceiptHeader pReceiptHeader)
        {
            var mClerkChangeReceipt = new ClerkChangeReceipt();

            // Without a header clerk whose ID is above zero, both clerk lists stay unset and an
            // empty receipt is returned; the record key is only read past this guard.
            if (pReceiptHeader != null && pReceiptHeader.ClerkInfo != null && pReceiptHeader.ClerkInfo.ClerkID > 0)
            {
                if (pHeaderContent.Key.Classification.RecordType == P1ContentType.ClerkSignIn)
                {
                    mClerkChangeReceipt.LoggedInClerks = new List<JournalModels.General.Clerk>()
                    {
                        pReceiptHeader.ClerkInfo
                    };
                }

                // A record type other than sign-in or sign-out leaves both lists unset as well.
                if (pHeaderContent.Key.Classification.RecordType == P1ContentType.ClerkSignOut)
                {
                    mClerkChangeReceipt.LoggedOffClerks = new List<JournalModels.General.Clerk>()
                    {
                        pReceiptHeader.ClerkInfo
                    };
                }
            }

            return mClerkChangeReceipt;
        }
    }
}
