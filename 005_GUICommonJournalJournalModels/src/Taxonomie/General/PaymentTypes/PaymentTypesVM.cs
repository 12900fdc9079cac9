/*
 * Wraps a payment types model for display and replaces a null model with an empty PaymentTypes. As
 * a result, ToDataTransferObject returns an object after construction unless Model is later
 * reassigned.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.General.PaymentTypes
{
	using GUI_Common_Journal.Common;
	using Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType;

	public class PaymentTypesVM : ABaseVM, IConvertableViewModel<PaymentTypes>
	{
        public PaymentTypesVM(PaymentTypes pModel)
		{
            this.SetValues(pModel);
		}


        #region IConvertableViewModel Members
		public PaymentTypes Model { get; set; }
        public void SetValues(PaymentTypes pModel)
		{
            if (pModel == null)
            {
                pModel = new PaymentTypes();
            }
            this.Model = pModel;
		}
		#endregion


        #region IConvertableViewModel Members
        public PaymentTypes ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
	}
}
