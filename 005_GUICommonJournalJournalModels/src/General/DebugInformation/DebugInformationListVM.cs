using Common_Journal.JournalModels.General.DebugInformation;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.General.DebugInformation
{
    /// <summary>
    /// DebugInformationListVM: Represents a specialised ObservableCollection
    /// Property changes of stored DebugInformationVM Objects are listened to
    /// </summary>
    public class DebugInformationListVM : ListVM<DebugInformationVM>, IConvertableViewModel<Common_Journal.JournalModels.General.DebugInformation.DebugInformationList>
    {
        #region c´tor
        /// <summary>
        /// Assigns the given pModel to the .NET related ObservableCollection object 
        /// </summary>
        /// <param name="pModel">Corresponding model to this ViewModel, collection of DebugInformation Objects</param>
        public DebugInformationListVM(Common_Journal.JournalModels.General.DebugInformation.DebugInformationList pModel)
        {
            // Runs the same null-tolerant setup as SetValues, so a null model still yields an
            // empty, hidden list rather than an exception.
            SetValues(pModel);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Model
        /// </summary>
        public Common_Journal.JournalModels.General.DebugInformation.DebugInformationList Model { get; set; }
        #endregion
        #region Preperation-Methods
        /// <summary>
        /// Preperation Of Class-Data
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(Common_Journal.JournalModels.General.DebugInformation.DebugInformationList pModel)
        {
            // A null model is replaced by an empty list, so Model is never null after this call
            // and ToDataTransferObject never returns null.
            if (pModel == null) { pModel = new Common_Journal.JournalModels.General.DebugInformation.DebugInformationList(); }
            Model = pModel;

            // One DebugInformationVM is created per stored entry, in model order; calling
            // SetValues again appends to the existing items rather than replacing them.
            foreach (Common_Journal.JournalModels.General.DebugInformation.DebugInformation debugInformationSE in Model)
            {
                DebugInformationVM debugInformationSEVM = new DebugInformationVM(debugInformationSE);
                Add(debugInformationSEVM);
            }

            // An empty list is hidden, so a record with no debug entries shows no empty section on
            // screen.
            if (this.Items.Count < 1) { SetInvisible(); }
        }
        #endregion

        #region ToDataTransferObject-Method
        /// <summary>
        /// hands out the corresponding data transfer object from the listVM
        /// </summary>
        /// <returns></returns>
        public Common_Journal.JournalModels.General.DebugInformation.DebugInformationList ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
