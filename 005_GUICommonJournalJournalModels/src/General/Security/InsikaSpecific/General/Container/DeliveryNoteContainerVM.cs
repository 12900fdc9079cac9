/*
 * Wraps a delivery note container for the GUI. The constructor itself only passes the model to the
 * container base class; SetValues stores the object as given, and ToDataTransferObject returns it
 * unchanged.
 */
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.DeliveryNote;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container
{
    public class DeliveryNoteContainerVM : AInsikaContainerVM, IConvertableViewModel<DeliveryNote>
    {
        public DeliveryNoteContainerVM(DeliveryNote pModel) : base(pModel)
        {
        }

        public DeliveryNote Model {get; set;}

        public void SetValues(DeliveryNote pModel)
        {
            Model = pModel;
        }

        public DeliveryNote ToDataTransferObject()
        {
            return Model;
        }
    }
}
