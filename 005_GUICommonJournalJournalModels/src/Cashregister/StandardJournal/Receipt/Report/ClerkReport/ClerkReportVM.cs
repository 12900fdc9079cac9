/*
 * Presents a report over all clerks as a receipt in a standard journal and exposes each clerk's
 * entry as a child view model for binding. The constructor stores the model through SetValues
 * before it sets the caption. The child list is built lazily from Model.Clerks on the first read
 * of Items, and each child is given this report's BelongsToJournal.
 */
using System.Collections.ObjectModel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.ClerkReport
{
    public class ClerkReportVM : AReportVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO.AllClerkReport>
    {
        private ObservableCollection<SingleClerkReportVM> mItems;

        public ClerkReportVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO.AllClerkReport pModel, StandardJournalVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            SetReceiptCaption("Bedienerbericht", false);
        }

        private void SetZeroSkip()
        {
            return;
        }


        public ObservableCollection<SingleClerkReportVM> Items
        {
            get
            {
                // The list is built once and cached, so later changes to Model or Model.Clerks do
                // not show until Items is set to null. The next read after that rebuilds the list
                // from the current model.
                if (mItems == null)
                {
                    mItems = new ObservableCollection<SingleClerkReportVM>();
                    // A null model or a null clerk list yields an empty collection rather than
                    // null, so bindings always receive a list.
                    if (this.Model != null && this.Model.Clerks != null)
                    {
                        foreach (var single in this.Model.Clerks)
                        {
                            // SingleClerkReportVM replaces a null entry with an empty report, so a
                            // null clerk still produces a row.
                            mItems.Add(new SingleClerkReportVM(single, this.BelongsToJournal));
                        }
                    }
                }
                return mItems;
            }
            set { mItems = value; ThrowPropertyChangedEvent("Items"); }
        }

        #region Implementation of IConvertableViewModel
        /** Accessors for the wrapped instance */
        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO.AllClerkReport Model { get; set; }

        /// <summary>
        /// Stores null as given, unlike the single-clerk view model, so Model may be null; the
        /// Items getter guards for that case.
        /// </summary>
        public void SetValues(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO.AllClerkReport pModel)
        {
            this.Model = pModel;
        }

        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO.AllClerkReport ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
    }
}
