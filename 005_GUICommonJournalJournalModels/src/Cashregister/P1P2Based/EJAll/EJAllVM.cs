/*
 * Wraps an EJAll journal for the P1P2-based journal view model base. The base receives the model
 * first, then SetValues keeps the typed instance in Model so ToDataTransferObject can return it
 * without conversion.
 */
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.EJAll
{
    using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;

    public class EJAllVM : P1P2BasedJournalModelVM, IConvertableViewModel<EJAll>
    {
        #region [...ctor...]

        public EJAllVM(EJAll pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        #endregion

        #region [...properties...]

        public EJAll Model
        {
            get;
            set;
        }

        #endregion

        #region [...methods...]

        public void SetValues(EJAll pModel)
        {
            Model = pModel;
        }

        public EJAll ToDataTransferObject()
        {
            return Model;
        }

        #endregion

    }
}
