/*
 * Holds a receipt footer model and its owning receipt view model. A null model given to SetValues,
 * or found by ToDataTransferObject, is replaced by an empty ReceiptFooter, so ToDataTransferObject
 * never returns null.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Footer;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.HeaderFooter
{
    public class ReceiptFooterVM : ABaseVM,
        IConvertableViewModel<ReceiptFooter>
    {
        #region constructors

        /// <summary>
        /// The owner is stored before SetValues runs. SetValues accepts null and substitutes an
        /// empty footer.
        /// </summary>
        public ReceiptFooterVM(ReceiptFooter pModel, AReceiptVM pOwner)
        {
            Owner = pOwner;
            SetValues(pModel);
        }

        #endregion

        #region properties

        public AReceiptVM Owner { get; set;  }

        public ReceiptFooter Model { get; set; }

        #endregion

        #region methode

        public void SetValues(ReceiptFooter pModel)
        {
            if (pModel == null)
            {
                pModel = new ReceiptFooter();
            }
            Model = pModel;
        }

        public ReceiptFooter ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new ReceiptFooter();
            }

            return Model;
        }

        #endregion
    }
}
