using System.ComponentModel;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.InterpretedData;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.List;
using GUI_Common_Journal.JournalModels.General.Model;
using GUI_Common_Journal.JournalModels.Security.SecurityStandardJournal;
using GUI_Common_Journal.SATabView;

namespace GUI_Common_Journal.JournalModels.Security
{
    /// <summary>
    /// Abstract class for JournalVM or JournalModelVM.
    /// </summary>
    public abstract class ASecurityDatamodelVM : AJournalDataModelVM, IConvertableViewModel<ASecurityDataModel>
    {
        #region members
        /// <summary>
        /// Set from outside; this class only stores it and raises the change notification.
        /// </summary>
        private ACashregisterJournalModelListVM mCashregisterJournalModel;
        #endregion
        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ASecurityDatamodelVM"/> class.
        /// </summary>
        /// <param name="pModel">The pmModel.</param>
        protected ASecurityDatamodelVM(ASecurityDataModel pModel)
            : base(pModel)
        {
            // This stores the model in the base-typed Model, which hides AJournalDataModelVM's
            // Model. Derived classes store it again in their own typed property.
            SetValues(pModel);
        }

        #endregion
        #region methods

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        public new ASecurityDataModel Model { get; set; }

        /// <summary>
        /// Sets the values.
        /// </summary>
        /// <param name="pModel">The model data.</param>
        public void SetValues(ASecurityDataModel pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// To the data transfer object.
        /// </summary>
        /// <returns>SecurityStandardJournal.</returns>
        public new ASecurityDataModel ToDataTransferObject()
        {
            return Model;
        }
        /// <summary>
        /// Gets or sets the cashregister journal model.
        /// </summary>
        public ACashregisterJournalModelListVM CashregisterJournalModel
        {
            get { return mCashregisterJournalModel; }
            set { mCashregisterJournalModel = value;
            ThrowPropertyChangedEvent("CashregisterJournalModel");
            }
        }


        /// <summary>
        /// Extracts the cashregister journal asynchronous.
        /// </summary>
        public void ExtractCashregisterJournalAsync()
        {
            if (Model == null)
            {
                return;
            }
            // Extraction starts before the completion handler is attached. The handler only runs
            // if the worker finishes after this subscription.
            Model.ExtractCashregisterJournalAsync("");
            Model.JournalExtractorWorker.RunWorkerCompleted += JournalExtractionCompletedHandler;
        }

        /// <summary>
        /// Adds this security data to every extracted cashregister journal.
        /// </summary>
        /// <param name="pSender">The sender.</param>
        /// <param name="pE">The event arguments.</param>
        private void JournalExtractionCompletedHandler(object pSender, RunWorkerCompletedEventArgs pE)
        {
            // A failed run, or a result that is not an AJournalDataModelList, including null, is
            // ignored.
            var result = pE.Error == null ? pE.Result as AJournalDataModelList : null;
            if (result != null)
            {
                foreach (var item in result)
                {
                    var j = item as ACashregisterJournalModel;
                    if (j != null)
                    {
                        // The security list is created on demand, so the first extracted journal
                        // does not fail on a null list.
                        if (j.AvailableSecurity == null)
                        {
                            j.AvailableSecurity = new SecurityDataModelList();
                        }
                        // The same security model is added to every extracted cash register
                        // journal. Running extraction twice adds it twice.
                        j.AvailableSecurity.Add(Model);
                    }
                }
            }
        }
        #endregion

    }
}
