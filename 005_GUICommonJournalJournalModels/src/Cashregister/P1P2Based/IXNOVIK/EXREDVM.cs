/*
 * Specialises the P1P2-based journal view model for IXNOVIK data, keeping a typed Model alongside
 * the base one and disabling the debug-information and notes visibility hooks.
 */
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;

namespace GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.IXNOVIK
{
    public class EXREDVM : P1P2BasedJournalModelVM,
        IConvertableViewModel<Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.IXNOVIK>
    {
        public EXREDVM(Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.IXNOVIK pModel)
            : base(pModel)
        {
            SetValues(pModel);
        }

        /// <summary>
        /// Hides the base Model: base members such as RecordList keep using the model stored by the
        /// base constructor, while this property is set only through this class's SetValues.
        /// </summary>
        public new Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.IXNOVIK Model { get; set; }

        /// <summary>
        /// Hides the base SetValues: a null becomes an empty IXNOVIK, and the record list is not
        /// rebuilt here.
        /// </summary>
        public new void SetValues(Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.IXNOVIK pModel)
        {
            if (pModel == null)
                pModel = new Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.IXNOVIK();
            Model = pModel;
        }

        public new Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.IXNOVIK ToDataTransferObject()
        {
            return Model;
        }

        /// <summary>
        /// Both overrides are empty, so requests to show debug information or notes do nothing for
        /// this journal type.
        /// </summary>
        protected override void SetDebugInformationVisible(bool pShow)
        {
        }

        protected override void ShowNotesVisible(bool pShow)
        {
        }
    }
}
