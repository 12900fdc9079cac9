/*
 * Wraps a transaction security element for display: the constructor passes the model to the shared
 * Insika security-element base, then SetValues stores it, substituting an empty element when none
 * is given. SetValues also switches the signature's QR code to visible. ToDataTransferObject
 * returns the held model.
 */
using System.Windows;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Signature;

namespace GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaTransactionData
{
    /// <summary>
    /// ViewModel for the InsikaTransaction
    /// </summary>
    public class InsikaTransactionDataVM : General.AInsikaSecurityElementVM, IConvertableViewModel<Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaTransactionSecurityElement>
    {
      

        #region Constructor
        /// <summary>
        /// Set Insika Transaction Data and Signature
        /// </summary>
        /// <param name="pModel"></param>
        public InsikaTransactionDataVM(Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaTransactionSecurityElement pModel) : base(pModel)
        {
            SetValues(pModel);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Preperation Of Class-Data
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaTransactionSecurityElement pModel)
        {
            // A null element is replaced by one built with no TIM info and no signature, so Model
            // is never null after this method.
            if (pModel == null) { pModel = new Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaTransactionSecurityElement((TIMInformation)null, (InsikaSignature)null); }
            Model = pModel;
            // This is set on every SetValues call, so reapplying a model also restores the QR code
            // to Visible; the report-data view model does not set it.
            Signature.QRCodeVisibility = Visibility.Visible;
        }

        #endregion

        #region Properties
        /// <summary>
        /// InsikaTransaction-Model
        /// </summary>
        public Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaTransactionSecurityElement Model { get; set; }

        #endregion
        #region ToDataTransferObject-Methode
        /// <summary>
        /// hands out the corresponding data transfer object from the VM
        /// </summary>
        /// <returns></returns>
        public Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaTransactionSecurityElement ToDataTransferObject()
        {
            // Returns the held instance itself, not a copy.
            return Model;
        }
        #endregion
    }
}
