/*
 * Mirrors a payment-element list as a list of view models, one per model element, and picks the
 * foreign-currency view model for foreign-currency elements. ToDataTransferObject returns the held
 * model list itself.
 */
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Payment.Element.List
{
    public class PaymentElementListVM : ListVM<PaymentElementVM>, IConvertableViewModel<PaymentElementList>
    {
        #region Properties


        public APayableRegistrationReceiptVM Owner { get; set; }





        public PaymentElementList Model { get; set; }

        #endregion

        #region Methods

        public PaymentElementListVM(PaymentElementList pModel, APayableRegistrationReceiptVM pOwner)
        {
            // Owner must be set before SetValues, because SetValues passes it to every element
            // view model it creates.
            Owner = pOwner;
            SetValues(pModel);
        }




        #region Members

        /// <summary>
        /// Items the list already holds are replaced by new ones, one per model element. A null
        /// model gives an empty list.
        /// </summary>
        public void SetValues(PaymentElementList pModel)
        {
            if (pModel == null)
                pModel = new PaymentElementList();

            Model = pModel;
            Clear();

            foreach (var element in Model)
            {
                // The as-cast sends each ForeignCurrencyPaymentElement, including any subclass of
                // it, to the foreign-currency view model. Every other element gets a plain
                // PaymentElementVM.
                var currency = element as ForeignCurrencyPaymentElement;
                if (currency != null)
                {
                    var last = new ForeignCurrencyPaymentElementVM(currency, Owner);
                    Add(last);
                }
                else
                {
                    var last = new PaymentElementVM(element, Owner);
                    Add(last);
                }
            }
        }

        public PaymentElementList ToDataTransferObject()
        {
            return Model;
        }
        #endregion

        #endregion
    }
}
