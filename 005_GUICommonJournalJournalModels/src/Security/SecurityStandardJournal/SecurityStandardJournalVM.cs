using Common_Journal.JournalModels.SecurityData.StandardJournalSec;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.List;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal;

namespace GUI_Common_Journal.JournalModels.Security.SecurityStandardJournal
{
    using SecurityStandardJournal = Common_Journal.JournalModels.SecurityData.StandardJournalSec.SecurityStandardJournal;

    /// <summary>
    /// ViewModel class for a <see cref="SecurityStandardJournal"/>.
    /// </summary>
    public class SecurityStandardJournalVM : ASecurityDatamodelVM,IConvertableViewModel<SecurityStandardJournal>
    {


        /// <summary>
        /// See <see cref="StandardJournal"/>.
        /// </summary>
        private StandardJournalVM mStandardJournal;

        /// <summary>
        /// Gets or sets the standard journal.
        /// </summary>
        /// <value>The standard journal.</value>
        public StandardJournalVM StandardJournal
        {
            get
            {
                if (mStandardJournal == null)
                {
                    if (Model != null)
                    {
                        // This wraps the standard journal only once a model exists. Before that,
                        // the getter returns null.
                        mStandardJournal = new StandardJournalVM(Model.StandardJournal);
                    }
                }
                return mStandardJournal;
            }
            set
            {
                mStandardJournal = value;
                ThrowPropertyChangedEvent("StandardJournal");
            }
        }

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityStandardJournalVM"/> class.
        /// </summary>
        /// <param name="pModel">The modelData.</param>
        public SecurityStandardJournalVM(SecurityStandardJournal pModel)
            : base(pModel)
        {
            // This stores the model in this class's own typed Model, which hides the one in
            // ASecurityDatamodelVM.
            SetValues(pModel);

        }

        #endregion
        #region properties

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        public new SecurityStandardJournal Model { get; set; }

        /// <summary>
        /// Sets the values.
        /// </summary>
        /// <param name="pModel">The model data.</param>
        public void SetValues(SecurityStandardJournal pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// To the data transfer object.
        /// </summary>
        /// <returns>SecurityStandardJournal.</returns>
        public new SecurityStandardJournal ToDataTransferObject()
        {
            return Model;
        }

        #endregion

        #region methods

        /// <summary>
        /// Run after interpreting action
        /// </summary>
        public override void RunAfterInterpretingAction()
        {

        }

        #endregion
    }
}
