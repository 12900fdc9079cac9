/*
 * Holds a per-table article report for display in the standard journal. The constructor only calls
 * the base constructor, so Model stays null and no caption is set here until SetValues is called.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluPerTable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.ReceiptTable.Additional.TableText;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.ReceiptTable.Additional;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.PluPerTableReport
{
    using PluPerTableReport = Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluPerTable.PluPerTableReport;

    internal class PluPerTableReportVM : AReportVM, IConvertableViewModel<PluPerTableReport>
{
    /// <summary>
    /// Does not call SetValues; Model is null afterwards.
    /// </summary>
    public PluPerTableReportVM(PluPerTableReport pModel, StandardJournalVM pOwner) : base(pModel, pOwner)
    {
    }

        public PluPerTableReport Model { get; set; }
        public void SetValues(PluPerTableReport pModel)
        {
            
            this.Model = pModel;
        }

        public PluPerTableReport ToDataTransferObject()
        {
            // Returns null if SetValues was never called.
            return this.Model;
        }
}
}
