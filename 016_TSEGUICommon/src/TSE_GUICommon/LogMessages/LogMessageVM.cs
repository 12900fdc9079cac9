/*
 * Wraps a LogMessage for display and signature checking. The byte, TLV, signature,
 * application-data and protocol-data view models are built from Model on first read and cached, so
 * Model must be set before they are read. SetValues only stores the model and does not reset those
 * cached children. Verification needs a certificate view model assigned to Certificate from
 * outside. Until then ValidateCommand cannot execute and Verify does nothing. Once it is assigned,
 * Verify checks Model against the certificate's model and publishes Verified or Invalid through
 * VerificationResult.
 */
using CytaNex.LogMessages;
using CytaNex.LogMessages.TLV.Rich;
using TSE_GUICommon.General;
using TSE_GUICommon.General.ByteList;
using TSE_GUICommon.LogMessages.ApplicationData;
using TSE_GUICommon.LogMessages.ProtocolData;
using TSE_GUICommon.LogMessages.Sig;
using TSE_GUICommon.LogMessages.TLVList;

namespace TSE_GUICommon.LogMessages
{
    public class LogMessageVM : ABaseVM, IConvertableViewModel<LogMessage>
    {
        #region Member

        private string mAsTlvString;

        private ProtocolDataVM mProtocolData;
        private ApplicationDataVM mApplicationData;
        private SignatureVM mSignature;
        private TLVDataListVM mTLVDataList;

        private RelayCommand mValidateCommand;
        /// <summary>
        /// Keeps its default value until Verify runs with a certificate present.
        /// </summary>
        private VerificationResult mVerificationResult;

        private Certificate.CertificateVM mCertificate;
        private ByteListVM mAsByteList;

        #endregion

        public LogMessageVM(LogMessage pLogMessage)
        {
            SetValues(pLogMessage);
        }

        #region Properties

        public ByteListVM AsByteList
        {
            get
            {
                // With no Model the getter returns null instead of throwing.
                if (mAsByteList == null && Model != null)
                {
                    mAsByteList = new ByteListVM(Model.PlainBytes);
                }
                return mAsByteList;
            }
            set
            {
                mAsByteList = value;
                ThrowPropertyChangedEvent("AsByteList");
            }
        }

        public TLVDataListVM TLVDataList
        {
            get
            {
                // Unlike the sibling getters, this one does not check Model, so Model must be
                // non-null before TLVDataList is first read.
                if (mTLVDataList == null)
                {
                    mTLVDataList = new TLVDataListVM(Model.ToTLV());
                }
                return mTLVDataList;
            }
            set
            {
                mTLVDataList = value;
                ThrowPropertyChangedEvent("TLVDataList");
            }
        }

        public SignatureVM Signature
        {
            get
            {
                if (mSignature == null && Model != null)
                {
                    mSignature = new SignatureVM(Model.Signature);
                }
                return mSignature;
            }
            set
            {
                mSignature = value;
                ThrowPropertyChangedEvent("Signature");
            }
        }

        public ApplicationDataVM ApplicationData
        {
            get
            {
                if (mApplicationData == null && Model != null)
                {
                    mApplicationData = new ApplicationDataVM(Model.ApplicationData);
                }
                return mApplicationData;
            }
            set
            {
                mApplicationData = value;
                ThrowPropertyChangedEvent("ApplicationData");
            }
        }      

        public ProtocolDataVM ProtocolData
        {
            get
            {
                if (mProtocolData == null && Model != null)
                {
                    mProtocolData = new ProtocolDataVM(Model.ProtocolData);
                }
                return mProtocolData;
            }
            set
            {
                mProtocolData = value;
                ThrowPropertyChangedEvent("ProtocolData");
            }
        }

        public TSE_GUICommon.Certificate.CertificateVM Certificate
        {
            get
            {
                return mCertificate;
            }

            set
            {
                mCertificate = value;
                ThrowPropertyChangedEvent("Certificate");
            }
        }

        public VerificationResult VerificationResult
        {
            get { return mVerificationResult; }
            set
            {
                mVerificationResult = value;
                ThrowPropertyChangedEvent("VerificationResult");
            }
        }

        #endregion

        #region Commands

        public RelayCommand ValidateCommand
        {
            get
            {
                // Created once and cached. The command evaluates ValidateCommandCanExecute each
                // time it queries whether it may run, so it follows the current Certificate.
                if (mValidateCommand == null)
                {
                    mValidateCommand = new RelayCommand(ValidateCommandExecute, ValidateCommandCanExecute);
                }
                return mValidateCommand;
            }
        }

        private void ValidateCommandExecute(object obj)
        {
            Verify();
        }

        public void Verify()
        {
            // Without a certificate, the previous VerificationResult is left untouched.
            if (Certificate != null)
            {
                var result = this.Model.Verify(Certificate.Model);
                // A true result from Model.Verify maps to Verified and false maps to Invalid; the
                // setter raises the change notification for the view.
                VerificationResult = result
                    ? VerificationResult.Verified
                    : VerificationResult.Invalid;
            }
        }

        private bool ValidateCommandCanExecute(object obj)
        {
            // Ties the command's availability to whether Certificate is currently set.
            return Certificate != null;
        }
        #endregion

        #region IConvertableViewModel<LogMessage> Members

        public LogMessage Model { get; set; }

        public void SetValues(LogMessage pModel)
        {
            // Children already built from an earlier model stay cached, so replacing Model after
            // they have been read leaves them showing the old data.
            Model = pModel;
        }

        public override string ToString()
        {
            return "";
        }
        public LogMessage ToDataTransferObject()
        {
            return Model;
        }

        #endregion

    }
}
