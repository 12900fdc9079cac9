using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General;
using System.Windows.Media;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration
{
    /// <summary>
    /// General view of the register payment receipt. It is an abstract class, so there is no direct implementation of
    /// an receipt of that type. Subclasses has to be created for special receipt view. 
    /// Marks IConvertableViewModel to declare an ToDataTransferObject()-method, to convert the view-object to a model-object.
    /// Also inherits AReceiptVM for convenient display.
    /// </summary>
    public abstract class RegistrationReceiptVM : AReceiptVM, IConvertableViewModel<ARegistrationReceipt>
    {

        #region Properties
        /// <summary>
        /// This hides nothing above it, but every subclass declares its own Model of a narrower
        /// type, so each level of the hierarchy holds a separate reference that must be set through
        /// that level's SetValues.
        /// </summary>
        public ARegistrationReceipt Model { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Shortcut for initializing the ViewModel with given receipt model.
        /// </summary>
        /// <param name="pModel">The data transfer object / model as creation base for the ARegistrationReceiptVM.</param>
        public void SetValues(ARegistrationReceipt pModel)
        {
            // This is an overload rather than an override; subclasses add SetValues overloads for
            // their own model types, and this one only sets this level's Model.
            Model = pModel;
        }
        /// <summary>
        /// (Interface-)Method to again return a generic data-transfer-object for the generic model-layer.
        /// All derived classes should override this method, to include using the derived ARegsitrationReceipt - classes.
        /// </summary>
        /// <returns>The derived ARegistrationReceipt based object</returns>
        public ARegistrationReceipt ToDataTransferObject()
        {
            return Model;
        }

        #endregion


        #region Constructors
        /// <summary>
        /// Standard constructor for an ViewModel of an cashregister-registration receipt. It calls SetValues,
        /// giving the given Model/DTO to initialize (by just passing it down the line to SetValues), set the caption
        /// of this generic receipt (general registration receipt) and sets the receipt color (sets an SolidColorBrush
        /// with color being MediumBlue )
        /// </summary>
        /// <param name="pDTO">The DataTransferObject/Model, which is the base of the ViewModel</param>
        /// <param name="pOwner">The Owner of this ViewModel, regularly the journal creating the journal-viewModel</param>
        protected RegistrationReceiptVM(ARegistrationReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
        {
            // Base constructors run first, so AReceiptVM is already initialised here, and each
            // subclass constructor then calls its own SetValues overload after this one.
            SetValues(pDTO);
            // Subclass constructors run after this line and set their own captions, so this
            // caption only shows for a type that sets none.
            SetReceiptCaption("Allgemeiner Registrierbon");
            Color = new SolidColorBrush(Colors.MediumBlue);
        }
        #endregion
    }
}
