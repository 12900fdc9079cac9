/*
 * Declares two report types that add no members to AElectronicJournalReport, so every property and
 * method they have comes from that base. They differ from each other and from the base only in
 * their runtime type, which type checks and exact type comparisons can tell apart.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Calendar;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.StandardJournal.Current.System;
using Common_Journal.JournalModels.Tables.Machine;
using Common_Journal.JournalModels.XJournal.XModels.Lines._1.Licences.Liense;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.EJReport
{
    public class LatestElectronicJournalReport : AElectronicJournalReport
    {
    }

    public class OldestElektronicJournal : AElectronicJournalReport
    {
    }
}
