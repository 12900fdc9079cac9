/*
 * Abstract base for electronic journal reports. It adds no members to AReport and is the common
 * type of the daily and full variants.
 */
using Common_Journal.JournalModels.Export;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.EJReport
{
    public abstract class AElectronicJournalReport : AReport
    {
    }

}
