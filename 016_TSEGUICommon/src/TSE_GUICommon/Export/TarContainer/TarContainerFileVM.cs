/*
 * Wraps a single TarContainerFile for list display. SetValues only stores the reference, and
 * ToDataTransferObject returns that same object, so changes to the file are seen through both.
 */
using CytaNex.Helper.TarContainer;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Export.TarContainer
{
    public class TarContainerFileVM : ABaseVM,
        IConvertableViewModel<TarContainerFile>
    {
        public TarContainerFileVM(TarContainerFile pModel)
        {
            this.SetValues(pModel);
        }
        #region IModel

        public TarContainerFile Model { get; set; }

        public void SetValues(TarContainerFile pModel)
        {
            this.Model = pModel;
        }

        public TarContainerFile ToDataTransferObject()
        {
            return this.Model;
        }

        #endregion // IModel
    }
}
