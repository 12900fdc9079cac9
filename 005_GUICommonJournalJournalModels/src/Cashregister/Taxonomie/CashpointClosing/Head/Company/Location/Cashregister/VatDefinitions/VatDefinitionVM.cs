/*
 * Holds a single VatDefinition for binding, replaces null with an empty instance, and renders it
 * through the model's own ToString.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company.Location.Cashregister.VatDefinitions
{
    public class VatDefinitionVM : ABaseVM, IConvertableViewModel<VatDefinition>

    {
        #region model

        public VatDefinitionVM(VatDefinition pModel)
        {
            SetValues(pModel);
        }

        public VatDefinition Model { get; set; }
        public void SetValues(VatDefinition pModel)
        {
            if (pModel == null)
                pModel = new VatDefinition();
            Model = pModel;
        }

        public VatDefinition ToDataTransferObject()
        {
            return Model;
        }

        public override string ToString()
        {
            // The text "empty" appears only if Model was set to null through its property, since
            // SetValues never stores null.
            string fDescr ="empty";
            if (Model != null)
                fDescr = Model.ToString();
            return fDescr;
        }
        #endregion model
    }
}
