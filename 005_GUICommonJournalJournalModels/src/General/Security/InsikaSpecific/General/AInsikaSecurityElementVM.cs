using System.Windows;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Signature;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug;
using GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.TIMException;

namespace GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General
{
    /// <summary>
    /// Base of the Insika (TIM) security elements: the signature, a TIM exception and the debug
    /// information, which SetDebugVisibility shows or hides.
    /// </summary>
    public abstract class AInsikaSecurityElementVM : ASecurityElementVM
    {
        protected AInsikaSecurityElementVM(AInsikaSecurityElement pModel) : base(pModel)
        {
            // Every child is built even for a null model, so none of these properties is null
            // after construction.
            Signature = new InsikaSignatureVM(pModel?.Signature);
            TimException = new TimExceptionVM(pModel?.TimException);
            // A TIM exception view shows only when the model carries one.
            if (pModel?.TimException == null)
            {
                TimException.SetInvisible();
            }
            DebugInformation = new InsikaDebugInformationVM(pModel?.InsikaDebugInformation);
            // Debug information always starts hidden; only SetDebugVisibility shows it.
            DebugInformation.SetInvisible();
        }

        public InsikaSignatureVM Signature { get; set; }

        public TimExceptionVM TimException { get; set; }

        public InsikaDebugInformationVM DebugInformation { get; set; }

        public override void SetDebugVisibility(bool pIsVisible)
        {
            DebugInformation.SetVisible(pIsVisible);
        }
    }

    /// <summary>
    /// An Insika signature with its validation link; the QR code is shown only where a view
    /// model asks for it.
    /// </summary>
    public class InsikaSignatureVM : ABaseVM, IConvertableViewModel<InsikaSignature>
    {
        /// <summary>
        /// Hidden until a view model that shows the QR code sets this.
        /// </summary>
        private Visibility mQRCodeVisibility = Visibility.Collapsed;

        public InsikaSignatureVM(InsikaSignature pModel)
        {
            SetValues(pModel);
        }

        public InsikaSignature Model { get; set; }

        public string SignatureAsHex => Model?.SignatureAsHexadecimalString;

        public string ValidationLink => Model?.ValidationLink;

        public Visibility QRCodeVisibility
        {
            get => mQRCodeVisibility;
            set
            {
                mQRCodeVisibility = value;
                ThrowPropertyChangedEvent();
            }
        }

        public void SetValues(InsikaSignature pModel)
        {
            Model = pModel;
            // Hidden when there is no signature or it is not set.
            SetVisible(pModel != null && pModel.IsSet());
        }

        public InsikaSignature ToDataTransferObject()
        {
            return Model;
        }
    }
}
