/*
 * Wraps a Sam4POS journal for the GUI and lets a data-origin reference select one of its entries.
 * The constructor hands the model to the base class, then SetValues stores it, replacing null with
 * an empty journal. Entries is built from Model.Entries on first read and cached.
 * SelectDataByDataOrigin reads Entries, so calling it is what first builds that list.
 */
namespace GUI_Common_Journal.JournalModels.Sam4POS
{
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
    using Common_Journal.JournalModels.General;
    using Common_Journal.JournalModels.General.OriginInfo;
    using Common_Journal.JournalModels.Sam4POS;

    using GUI_Common_Journal.Common;
    using GUI_Common_Journal.JournalModels.General.Model;
    using GUI_Common_Journal.JournalModels.Sam4POS.Entries;

    public class Sam4PosJournalVM: AJournalDataModelVM, IConvertableViewModel<Sam4POSJournal>
    {
        public Sam4PosJournalVM(Sam4POSJournal pModel): base(pModel)
        {
            this.SetValues(pModel);
        }

        #region DtoAccessProperties

        public Sam4POSJournal Model { get; set; }

        #endregion

        #region GuiProperties
        private Sam4PosEntriesVM mEntries;
        #endregion

        #region PropertyAcess

        public Sam4PosEntriesVM Entries
        {
            get
            {
                // The list is built from whatever Model holds at first read; assigning a new Model
                // afterwards does not rebuild it.
                if (this.mEntries == null)
                {
                    this.mEntries = new Sam4PosEntriesVM(this.Model.Entries);
                }

                return this.mEntries;
            }

            set
            {
                this.mEntries = value;
                this.ThrowPropertyChangedEvent("Entries");
            }
        }

        #endregion
        #region Methods

        public override void SelectDataByDataOrigin(DataOriginInfo pDataOrigin)
        {
            if (this.Entries == null || this.Entries.Items == null)
            {
                return;
            }

            int refIndex = pDataOrigin.IndexReference;

            // A nonzero index takes priority and ends the search; zero counts as no index and
            // falls through to receipt-number matching.
            if (refIndex != 0)
            {
                int index = pDataOrigin.IndexReference;
                this.Entries.SelectItemByIndex(index);
                return;
            }

            ReceiptReference refReceiptNum = pDataOrigin.ReceiptReference;

            if (refReceiptNum != null)
            {
                // SelectItem is called for each entry whose receipt number matches, not just the
                // first, so duplicates are each selected in turn.
                foreach (Sam4PosEntryVM item in this.Entries.Items)
                {
                    if (item.Model.Head.ReceiptNumber == refReceiptNum.ReceiptNumber)
                    {
                        this.Entries.SelectItem(item, false);
                    }
                }
            }
        }
        #endregion
        #region ControlMethods

        /// <summary>
        /// This method creates a guard methods that will set the values in a case the parameter is a null reference
        /// </summary>
        /// <param name="pModel">model that should be uses as a reference</param>
        public void SetValues(Sam4POSJournal pModel)
        {
            if (pModel == null)
            {
                // Casting null picks the constructor overload that takes a RegisterInfo, giving an
                // empty journal instead of a null Model.
                pModel = new Sam4POSJournal((Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer.RegisterInfo)null);
            }

            Model = pModel;
        }

        /// <summary>
        /// The to data transfer object.
        /// </summary>
        /// <returns>
        /// Returns pure model object
        /// </returns>
        public Sam4POSJournal ToDataTransferObject()
        {
            // Returns the held instance itself, so changes made through the returned object show
            // up in this view model's Model.
            return Model;
        }
        #endregion

    }
}
