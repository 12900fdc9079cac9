/*
 * Converts a header/content pair of clerk records into a clerk sign-in or sign-out receipt. The
 * content records are scanned in order. Each sign-in or sign-out record builds a fresh receipt
 * holding one clerk, and a checksum record is attached to whichever receipt was built last. The
 * result is the last receipt built, or null when no sign-in or sign-out record appears.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.ClerkChange;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Registration
{
    public static class ClerkSignInSignOutConverter
    {
        public static ClerkChangeReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
        {
            P1P2BasedRecordList vPayout = pHeaderContentPair.Value;
            ClerkChangeReceipt vClerkChangeReceipt = null;



            // Each sign-in or sign-out record replaces vClerkChangeReceipt, so with several such
            // records only the last one survives, together with any checksum that follows it.
            foreach (P1P2BasedRecord vClerkKV in vPayout)
            {
                P2ContentType vClerkKVContentType = vClerkKV.Classification.ContentType;

                switch (vClerkKVContentType)
                {
                    // This is the header content type
                    case P2ContentType.ClerkSignIn:
                        {
                            // The factory gets the header record but returns an empty
                            // ClerkLoginReceipt, so the clerk list set below is the only data the
                            // receipt carries apart from a later checksum.
                            var vLogin = CreateClerkSignInReceipt(pHeaderContentPair.Key);
                            vLogin.LoggedInClerks = new List<Clerk>()
                            {
                                IXNOVIKContentToClerk(vClerkKV)
                            };

                            vClerkChangeReceipt = vLogin;
                        }
                        break;
                    case P2ContentType.ClerkSignOut:
                        {
                            var vLogoff = CreateClerkSignOutReceipt(pHeaderContentPair.Key);
                            vLogoff.LoggedOffClerks = new List<Clerk>()
                            {
                                IXNOVIKContentToClerk(vClerkKV)
                            };

                            vClerkChangeReceipt = vLogoff;
                        }
                        break;
                    case P2ContentType.Checksum:
                        
                        {
                            // The checksum is written onto the receipt built so far, so a checksum
                            // record must come after a sign-in or sign-out record in the content
                            // list.
                            vClerkChangeReceipt.CheckSum = ChecksumConverter.Convert(vClerkKV);
                        }
                        break;
                    default:
                        break;
                }
            }

            // Null when the list held no sign-in or sign-out record.
            return (vClerkChangeReceipt);
        }

        private static Clerk IXNOVIKContentToClerk(P1P2BasedRecord pValue)
        {
            // The clerk ID is the record's first content field read as a long; the name is always
            // left empty because the record supplies none.
            return (new Clerk(pValue.Content.GetContentAsLong(0), String.Empty ));
        }

        private static ClerklogoffReceipt CreateClerkSignOutReceipt(P1P2BasedRecord pKey)
        {
            return (new ClerklogoffReceipt()
            {
                
            });
        }

        private static ClerkLoginReceipt CreateClerkSignInReceipt(P1P2BasedRecord pKey)
        {
            return (
                new ClerkLoginReceipt()
                {
                    
                });
        }
    }
}
