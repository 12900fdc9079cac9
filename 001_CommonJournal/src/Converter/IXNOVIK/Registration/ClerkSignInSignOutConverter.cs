/*
 * Builds a clerk sign-in or sign-out receipt from a header record and its list of content records.
 * The loop walks the content records in order. A sign-in or sign-out record creates a new receipt
 * holding one clerk, and a checksum record attaches its checksum to the receipt created so far.
 * Other record types are ignored, and if no sign-in or sign-out record is present the result is
 * null.
 */
namespace Common_Journal.Converter.IXNOVIK.Registration
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Common_Journal.JournalModels.General;
    using Common_Journal.JournalModels.P1P2BasedModel.Enum;
    using Common_Journal.JournalModels.P1P2BasedModel.Record;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.ClerkChange;

    public static class ClerkSignInSignOutConverter
    {
       
        public static ClerkChangeReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
        {
            var lContentRecords = pHeaderContentPair.Value;
            ClerkChangeReceipt lRet = null;
            // Order matters here: a checksum must come after a sign-in or sign-out record, because
            // before that lRet is still null. A later sign-in or sign-out record replaces the
            // receipt and drops any checksum already set.
            foreach (var lRecord in lContentRecords)
            {
                switch (lRecord.Classification.ContentType)
                {
                    case P2ContentType.ClerkSignIn:
                        lRet = CreateClerkSignInReceipt(pHeaderContentPair.Key);
                        var lCerkSignIn = (ClerkLoginReceipt)lRet;
                        lCerkSignIn.LoggedInClerks = new System.Collections.Generic.List<Clerk>() { IXNOVIKContentToClerk(lRecord) };
                        break;

                    case P2ContentType.ClerkSignOut:
                        lRet = CreateClerkSignOutReceipt(pHeaderContentPair.Key);
                        var lCerkSignOut = (ClerklogoffReceipt)lRet;
                        lCerkSignOut.LoggedOffClerks = new System.Collections.Generic.List<Clerk>() { IXNOVIKContentToClerk(lRecord) };
                        break;

                    case P2ContentType.Checksum:
                        lRet.CheckSum = General.ChecksumConverter.Convert(lRecord);
                        break;
                }
            }
           
             return lRet;
          }

        private static Clerk IXNOVIKContentToClerk(P1P2BasedRecord pValue)
        {
            var lContent = pValue.Content;
            // Only field 0 is read, as the clerk number, and the clerk name is left empty.
            Clerk retClerk = new Clerk(lContent.GetContentAsLong(0), "");
            return retClerk;
        }

        private static ClerklogoffReceipt CreateClerkSignOutReceipt(P1P2BasedRecord pKey)
        {
            var lClerklogoffReceipt = new ClerklogoffReceipt();
            return lClerklogoffReceipt;
        }

        private static ClerkLoginReceipt CreateClerkSignInReceipt(P1P2BasedRecord pKey)
        {
            var retClerkLoginReceipt = new ClerkLoginReceipt();
            return retClerkLoginReceipt;
        }

        
    }
}
