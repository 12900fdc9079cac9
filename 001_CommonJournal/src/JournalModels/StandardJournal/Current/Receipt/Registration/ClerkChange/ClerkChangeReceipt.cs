/*
 * Registration receipt that lists the clerks logged in and logged off; both lists stay null until
 * assigned. The login and logoff subclasses add no members and differ only by their type.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.ClerkChange
{
    [Serializable]
    public class ClerkChangeReceipt : ARegistrationReceipt
    {
        public ClerkChangeReceipt()
        {
        }

        public List<Clerk> LoggedInClerks { get; set; }

        public List<Clerk> LoggedOffClerks { get; set; }
    }

    public class ClerkLoginReceipt : ClerkChangeReceipt
    {
        public ClerkLoginReceipt() { }
    }

    public class ClerklogoffReceipt : ClerkChangeReceipt {
        public ClerklogoffReceipt() { }
    }
}
