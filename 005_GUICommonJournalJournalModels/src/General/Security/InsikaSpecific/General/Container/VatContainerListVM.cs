/*
 * Builds a list of VAT container view models from a VatContainerList. SetValues stores the model,
 * treating null as an empty list, then wraps each entry in a VatContainerVM and adds it in list
 * order.
 */
using GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.VatContainer;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container
{
    public class VatContainerListVM : ListVM<VatContainerVM>,IConvertableViewModel<VatContainerList>
    {
        public VatContainerListVM(VatContainerList pModel)
        {
            SetValues(pModel);
        }

        public VatContainerList Model { get; set; }

        public void SetValues(VatContainerList pModel)
        {
            if(pModel == null)
            {
                pModel = new VatContainerList();
            }

            Model = pModel;

            // No existing entries are removed before adding, so a second call adds the new model's
            // entries after the earlier ones.
            foreach (var lItem in pModel)
            {
                var lVm = new VatContainerVM(lItem);
                Add(lVm);
            }
        }

        /// <summary>
        /// Returns the stored model, not one rebuilt from the item view models.
        /// </summary>
        public VatContainerList ToDataTransferObject()
        {
            return Model;
        }
    }
}
