using Common_Journal.JournalModels.Taxonomie.Current.Head.VatDefinition;
using GUI_Common_Journal.Common;
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company.Location.Cashregister.VatDefinitions
{
    /// <summary>
    /// The ViewModel of the VatDefinition
    /// </summary>
    public class VatDefinitionVM : ABaseVM, IConvertableViewModel<VatDefinition>
    {
        /// <summary>
        /// Model containing all data 
        /// </summary>
        public VatDefinition Model { get; set; }

        /// <summary>
        /// Ctor init values
        /// </summary>
        /// <param name="pModel">Model containing the data</param>
        public VatDefinitionVM(VatDefinition pModel)
        {
            // A null argument is accepted and replaced by a new VatDefinition.
            this.SetValues(pModel);
        }

        /// <summary>
        /// Init values
        /// </summary>
        /// <param name="pModel">Model containing the data</param>
        public void SetValues(VatDefinition pModel)
        {
            if (pModel == null)
            {
                // Guarantees Model is set after construction.
                pModel = new VatDefinition();
            }
            this.Model = pModel;
        }

        /// <summary>
        /// Gets the model containing all changes
        /// </summary>
        /// <returns>The Model</returns>
        public VatDefinition ToDataTransferObject()
        {
            // Returned as is; this view model holds no separate copies of fields.
            return this.Model;
        }
        /// <summary>
        /// Converts the object to string presentation
        /// </summary>
        /// <returns>Object converted to string presentation</returns>
        public override string ToString()
        {
            // "empty" appears only when Model was set to null through the public setter, since
            // SetValues never leaves it null.
            string rtrn = "empty";
            if (this.Model != null) rtrn = this.Model.ToString();
            return rtrn;
        }
    }
}
