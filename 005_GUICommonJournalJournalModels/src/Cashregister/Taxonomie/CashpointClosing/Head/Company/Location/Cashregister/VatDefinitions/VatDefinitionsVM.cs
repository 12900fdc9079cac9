/*
 * Builds a list of VatDefinitionVM items from a VAT definition collection, one per entry, and
 * returns that collection unchanged from ToDataTransferObject.
 */
using System.Windows.Controls;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company.Location.Cashregister.VatDefinitions
{
    public class VatDefinitionsVM : ListVM<VatDefinitionVM>, IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition.VatDefinitions>
    {
        #region Constructors

        public VatDefinitionsVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition.VatDefinitions pMdoel)
        {
            SetValues(pMdoel);
        }

        #endregion

        #region Public properties

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition.VatDefinitions Model { get; set; }

        #endregion

        #region Public methods

        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition.VatDefinitions pModel)
        {
            // A null collection is replaced by an empty one, so Model is non-null and the loop
            // adds nothing.
            if (pModel == null)
                pModel = new Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition.VatDefinitions();

            Model = pModel;

            // Items are appended in the model's enumeration order; the list is not cleared, so a
            // second SetValues call adds the entries again.
            foreach (VatDefinition lVatdefintion in Model)
            {
                VatDefinitionVM lVatDefinitionVm = new VatDefinitionVM(lVatdefintion);
                Add(lVatDefinitionVm);
            }
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition.VatDefinitions ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
