using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace GUI_Common_Journal.JournalModels.General.Interpreter.JournalMetadata.JournalProducer
{
    /// <summary>
    /// Register device; its own Model hides the base Model with a more specific type.
    /// </summary>
    public class RegisterInfoVM 
        : AJournalProducerInfoVM
        , IConvertableViewModel<RegisterInfo>
    {
        #region Declaration
        // Binding members
        private string mName;
        private string mRegisterModel;
        #endregion

        #region Constructor

        /// <summary>
        /// The base constructor has already set the base fields; this call then fills the register
        /// fields.
        /// </summary>
        public RegisterInfoVM(RegisterInfo pModel) : base(pModel)
        {
            SetValues(pModel);
        }
        #endregion

        #region Bindable properties

        public string Name
        {
            get { return mName; }
            set { mName = value; ThrowPropertyChangedEvent("Name"); }
        }

        public string RegisterModel
        {
            get { return mRegisterModel; }
            set { mRegisterModel = value; ThrowPropertyChangedEvent("RegisterModel"); }
        }
        #endregion

        #region IModelHolder
        public RegisterInfo Model { get; set; }
        #endregion

        #region IConvertableViewModel

        /// <summary>
        /// Sets only this class's Model; the base Model stays as the base constructor set it.
        /// </summary>
        public void SetValues(RegisterInfo pModel)
        {
            // if null then create a new object insted.
            if (pModel == null)
            {
                // A null model is replaced by a default register so Model is never null
                // afterwards.
                pModel = new RegisterInfo(Common_Journal.General.Enumerals.Manufacturer.Unknown.ToString(), "0.0.0");
            }

            // Write the model to our own member.
            Model = pModel;

            // Assing our input data to the bindable properties.
            RegisterModel = Model.CashregisterModel;
        }

        /// <summary>
        /// Writes the bound values back into the model and returns the same instance.
        /// </summary>
        public RegisterInfo ToDataTransferObject()
        {
            if (Model == null)
            {
                // A new object is created in such case so that we have a service provider object 
                // to push the data into. This is also needed in the Method MakeDefaulModelIfNeeded.
                Model = new RegisterInfo(Common_Journal.General.Enumerals.Manufacturer.Unknown.ToString(), "0.0.0");
            }

            Model.Serial = Serial;
            Model.CashregisterModel = RegisterModel;
            // An empty brand keeps the existing manufacturer rather than clearing it.
            if (string.IsNullOrEmpty(Brand) == false)
            {
                Model.Manufacturer = Brand;
            }

            return Model;
        }

        #endregion
    }
}
