using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.VatContainer;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container
{
    /// <summary>
    /// Base of the Insika counters (turnover, count, overflow); an empty container is hidden.
    /// </summary>
    public abstract class AInsikaContainerVM : ABaseVM
    {
        protected AInsikaContainerVM(AInsikaContainer pModel)
        {
            SetValues(pModel);
        }

        public AInsikaContainer Container { get; set; }

        /// <summary>
        /// A null container reads as zero turnover, zero counter and no overflow.
        /// </summary>
        public decimal Turnover => Container?.Turnover ?? 0;

        public long Counter => Container?.Counter ?? 0;

        public bool Overflow => Container != null && Container.Overflow;

        public void SetValues(AInsikaContainer pModel)
        {
            Container = pModel;
            Caption = pModel?.ToString();
            // Hidden unless the container holds at least one value.
            SetVisible(pModel != null && pModel.AnyValueExists());
        }
    }

    /// <summary>
    /// The Insika turnover of one VAT rate.
    /// </summary>
    public class VatContainerVM : ABaseVM, IConvertableViewModel<VATContainer>
    {
        public VatContainerVM(VATContainer pModel)
        {
            SetValues(pModel);
        }

        public VATContainer Model { get; set; }

        public void SetValues(VATContainer pModel)
        {
            // A null model is replaced by an empty VATContainer, so Model is never null afterwards
            // and ToDataTransferObject returns that empty container.
            Model = pModel ?? new VATContainer();
            Caption = Model.ToString();
        }

        public VATContainer ToDataTransferObject()
        {
            return Model;
        }
    }
}
