using TSE_GUICommon.Certificate;
using TSE_GUICommon.LogMessages;
using Common_Journal.JournalModels.SecurityData.BSITar;
using GUI_Common_Journal.JournalModels.Cashregister.Finish;
using GUI_Common_Journal.JournalModels.General.Model;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Security.VerificationTextComparer;

namespace GUI_Common_Journal.JournalModels.Security
{
    /// <summary>
    /// A view model for a BSI tar file.
    /// </summary>
    public class BSITarVM : ASecurityDatamodelVM,IConvertableViewModel<BsiTar>
    {
        #region members

        /// <summary>
        /// See <see cref="LogMessages"/>.
        /// </summary>
        private LogMessagesVM mLogMessages;

        /// <summary>
        /// See <see cref="VerificationTextComparer"/>.
        /// </summary>
        private VerificationTextComparerVM mVerificationTextComparer;

        /// <summary>
        /// See <see cref="Certificates"/>.
        /// </summary>
        private CertificateListVM mCertificates;

        #endregion
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BSITarVM"/> class.
        /// </summary>
        /// <param name="pModel">The p model.</param>
        public BSITarVM(BsiTar pModel) : base(pModel)
        {
            // The base constructor has already stored the model as the base type; this also stores
            // it in this class's own typed Model property, which hides the base one.
            SetValues(pModel);

        }
        #endregion
        #region properties

        /// <summary>
        /// Gets or sets the verification text comparer.
        /// </summary>
        /// <value>The verification text comparer.</value>
        public VerificationTextComparerVM VerificationTextComparer
        {
            get
            {
                // The comparer is created lazily from LogMessages. If LogMessages is still null at
                // that point, the comparer keeps null and cannot look up original messages by
                // signature counter.
                if (mVerificationTextComparer == null)
                {
                    mVerificationTextComparer = new VerificationTextComparerVM(LogMessages);
                }
                return mVerificationTextComparer;
            }
            set
            {
                mVerificationTextComparer = value;
                ThrowPropertyChangedEvent("VerificationTextComparer");
            }
        }
        /// <summary>
        /// Gets or sets the log messages.
        /// </summary>
        /// <value>The log messages.</value>
        public LogMessagesVM LogMessages
        {
            get
            {
                // The wrapper is built only once a model with log messages exists. Until then,
                // callers get null and must check for it.
                if (mLogMessages == null && Model != null && Model.LogMessages != null)
                {
                    mLogMessages = new LogMessagesVM(Model.LogMessages);
                }

                return mLogMessages;
            }
            set
            {
                // Replacing the wrapper raises a change notification, so bindings pick up the
                // newly interpreted messages.
                mLogMessages = value;
                ThrowPropertyChangedEvent("LogMessages");
            }
        }

        /// <summary>
        /// Gets or sets the certificates of an available tar file.
        /// </summary>
        /// <value>The certificates of the tar file.</value>
        public CertificateListVM Certificates
        {
            get
            {
                // Built lazily on first read. A later change to Model does not rebuild it unless
                // the property is set again.
                if (mCertificates == null && Model !=null)
                {
                    mCertificates = new CertificateListVM(Model.Certificates);
                }
                return mCertificates;
            }
            set
            {
                mCertificates = value; 
                ThrowPropertyChangedEvent("Certificates");
            }
        }

        #endregion
        #region methods

        /// <summary>
        /// Selects data of this tar band by data origin.
        /// </summary>
        /// <param name="pArgs">The data origin.</param>
        public override void SelectDataByDataOrigin(GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin.DataOriginInfoVM pArgs)
        {
            // A missing origin or an origin without a model is ignored silently rather than
            // treated as an error.
            if (pArgs == null || pArgs.Model == null)
            {
                return;
            }
            SelectDataByDataOrigin(pArgs.ToDataTransferObject());
        }

        /// <summary>
        /// Selects data of this tar band by data origin.
        /// </summary>
        /// <param name="pDataOrigin">The data origin.</param>
        public override void SelectDataByDataOrigin(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.DataOriginInfo pDataOrigin)
        {
            // This does nothing when there is no origin or no model to search.
            if (pDataOrigin == null)
            {
                return;
            }
            if (Model == null)
            {
                return;
            }
            // The index reference is read as a signature counter, not as a list position.
            int index = pDataOrigin.IndexReference;
            if (LogMessages != null)
            {
                LogMessages.SelectedBySignatureCounter(index);
            }
        }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        public BsiTar Model
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the values.
        /// </summary>
        /// <param name="pModel">The modelData.</param>
        public void SetValues(BsiTar pModel)
        {
            // This shadows the base Model. Code that holds the object as ASecurityDatamodelVM sees
            // the base property instead.
            Model = pModel;
        }

        /// <summary>
        /// To the data transfer object.
        /// </summary>
        /// <returns>BSITar.</returns>
        public BsiTar ToDataTransferObject()
        {
            return Model;
        }

        /// <summary>
        /// Run after interpreting action
        /// </summary>
        public override void RunAfterInterpretingAction()
        {
            // After interpretation, the log message wrapper is always rebuilt. This ensures
            // bindings show the freshly interpreted messages, not a previously cached wrapper.
            if (Model == null)
            {
                return;
            }
            LogMessages = new LogMessagesVM(Model.LogMessages);
        }

        #endregion

    }
}
