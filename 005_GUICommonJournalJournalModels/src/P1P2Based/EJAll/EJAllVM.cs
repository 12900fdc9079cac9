/*
 * Binds an EJAll journal to the shared P1P2 journal view model. Loading, searching and data-origin
 * selection all come from the base class; this type only adds a reference to the model typed as
 * EJAll.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Model;
using Common_Journal.JournalModels.P1P2BasedModel.EJALL;
using GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin;
using GUI_Common_Journal.JournalModels.P1P2Based.Element.Record.List;
using Common_Journal.JournalModels.P1P2BasedModel;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.General.OriginInfo;

namespace GUI_Common_Journal.JournalModels.P1P2Based.EJAll
{
    public class EJAllVM : P1P2BasedJournalModelVM, IConvertableViewModel<Common_Journal.JournalModels.P1P2BasedModel.EJALL.EJAll>
    {
        #region constructors

        public EJAllVM(Common_Journal.JournalModels.P1P2BasedModel.EJALL.EJAll pModel)
            : base(pModel)
        {
            // The base constructor already stored the model as a P1P2BasedModel; this keeps a
            // second, EJAll-typed reference to the same object.
            SetValues(pModel);
        }

        #endregion

        #region IConvertable

        public Common_Journal.JournalModels.P1P2BasedModel.EJALL.EJAll Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.P1P2BasedModel.EJALL.EJAll pModel)
        {
            Model = pModel;
        }

        public Common_Journal.JournalModels.P1P2BasedModel.EJALL.EJAll ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
