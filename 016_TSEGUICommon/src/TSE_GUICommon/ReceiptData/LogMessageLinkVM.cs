/*
 * Mirrors a log message link: SetValues copies the signature counter and error text from the
 * model, a non-empty error makes the error area visible, and the serial number is wrapped in a
 * ByteListVM on first read.
 */
using System.Windows;
using CytaNex.IF.LogMessageLink;
using TSE_GUICommon.General;
using TSE_GUICommon.General.ByteList;

namespace TSE_GUICommon.ReceiptData
{
    public class LogMessageLinkVM : ABaseVM, IConvertableViewModel<LogMessageLink>
    {
        private long mSignatureCounter;
        private ByteListVM mTSESerial;
        private string mTSEError;
        private Visibility mErrorVisibility;

        /// <summary>
        /// Chains to the parameterless constructor first, so the error area is collapsed before
        /// SetValues can make it visible.
        /// </summary>
        public LogMessageLinkVM(LogMessageLink pModel) : this()
        {
            SetValues(pModel);
        }

        public LogMessageLinkVM()
        {
            ErrorVisibility = Visibility.Collapsed;
        }

        public string TSEError
        {
            get 
            { 
                return mTSEError; 
            }
            // Only ever switches the error area to visible; assigning null or an empty string
            // later does not collapse it again.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    ErrorVisibility = Visibility.Visible;
                }
                mTSEError = value;
                ThrowPropertyChangedEvent(nameof(TSEError));
            }
        }

        public Visibility ErrorVisibility
        {
            get
            {
                return mErrorVisibility;
            }
            set
            {
                mErrorVisibility = value;
                ThrowPropertyChangedEvent(nameof(ErrorVisibility));
            }
        }


        /// <summary>
        /// Fortlaufende Transaktionsnummer. Dieser Zahlenwert wird vom Sicherheitselement für jede vorgenomme Signatur (Transaktion) hochgezählt.
        /// </summary>
        public long SignatureCounter
        {
            get
            {
                return mSignatureCounter;
            }
            set
            {
                mSignatureCounter = value;
                ThrowPropertyChangedEvent(nameof(SignatureCounter));
            }
        }

        public ByteListVM TSESerial
        {
            // Built once from the model's serial and then cached, so a later SetValues with
            // another model keeps the old wrapper; while there is no model it stays null and is
            // tried again on the next read.
            get
            {
                if (mTSESerial == null)
                {
                    if (Model != null)
                    {
                        mTSESerial = new ByteListVM(Model.TSESerial);
                    }
                }

                return mTSESerial;
            }
            set
            {
                mTSESerial = value;
                ThrowPropertyChangedEvent(nameof(TSESerial));
            }
        }

        #region IConvertableViewModel

        public LogMessageLink Model { get; set; }
        /// <summary>
        /// A null argument is replaced by an empty link, so Model is never null afterwards.
        /// </summary>
        public void SetValues(LogMessageLink pModel)
        {
            if (pModel == null)
            {
                pModel = new LogMessageLink();
            }

            Model = pModel;

            SignatureCounter = pModel.SignatureCounter;
            TSEError = pModel.Error;
        }

        public LogMessageLink ToDataTransferObject()
        {
            return Model; ;
        }
        #endregion
    }
}
