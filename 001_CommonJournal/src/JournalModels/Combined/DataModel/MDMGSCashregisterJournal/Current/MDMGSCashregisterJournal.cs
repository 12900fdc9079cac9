using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion;

namespace Common_Journal.JournalModels.Combined.DataModel.MDMGSCashregisterJournal.Current
{
    /// <summary>
    /// The export of a register's journal that the DALNETEC parts ask for as
    /// FiscalDataModel.MDMGSECRJournal: the DSFinV-K tables of the journal.
    /// </summary>
    public class MDMGSCashregisterJournal : DSFinVK
    {
    }
}
