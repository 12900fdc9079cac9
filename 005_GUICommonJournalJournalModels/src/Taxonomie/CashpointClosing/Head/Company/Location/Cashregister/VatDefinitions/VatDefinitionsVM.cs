using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company.Location.Cashregister.VatDefinitions
{
    using Common_Journal.JournalModels.Taxonomie.Current.Head.VatDefinition;

    /// <summary>
    /// Viewmodel of the VatDefinitions
    /// </summary>
    public class VatDefinitionsVM : ListVM<VatDefinitionVM>, IConvertableViewModel<VatDefinitions>
    {
        /// <summary>
        /// Model containing all data
        /// </summary>
        public VatDefinitions Model { get; set; }

        /// <summary>
        /// Ctor init values
        /// </summary>
        /// <param name="pMdoel">Model containing the data</param>
        public VatDefinitionsVM(VatDefinitions pMdoel)
        {
            // A null argument is accepted and replaced by a new VatDefinitions.
            this.SetValues(pMdoel);
        }

        /// <summary>
        /// Init values
        /// </summary>
        /// <param name="pModel">Model containing the data</param>
        public void SetValues(VatDefinitions pModel)
        {
            if (pModel == null)
            {
                // Replacing null keeps the loop below from enumerating a null collection.
                pModel = new VatDefinitions();
            }
            this.Model = pModel;
            // Entries are appended one per definition in model order; existing list items are not
            // removed first, so calling SetValues twice lists them twice.
            foreach (VatDefinition vat in this.Model)
            {
                VatDefinitionVM vatvm = new VatDefinitionVM(vat);
                this.Add(vatvm);
            }
        }

        /// <summary>
        /// Gets the model containing all changes
        /// </summary>
        /// <returns>The Model</returns>
        public VatDefinitions ToDataTransferObject()
        {
            return this.Model;
        }
    }
}
