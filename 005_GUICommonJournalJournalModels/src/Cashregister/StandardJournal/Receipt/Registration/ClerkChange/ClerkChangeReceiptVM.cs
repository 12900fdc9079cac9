/*
 * Shows a clerk-change registration receipt and gives the view two visibilities: whether any
 * clerks logged in and whether any logged off. The constructor stores the model and derives both
 * visibilities in SetValues, then replaces the general caption set by the base constructor.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.ClerkChange;
using Common_Journal.JournalModels.Combined.StandardJournal.Module.Security.Authentification;
using GUI_Common_Journal.Common;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.ClerkChange
{
    public class ClerkChangeReceiptVM : RegistrationReceiptVM, IConvertableViewModel<ClerkChangeReceipt>
    {
        #region Declarations
        private Visibility mLoggedInVisibility;
        private Visibility mLoggedOffVisibility;
        #endregion

        #region Constructors
        public ClerkChangeReceiptVM(ClerkChangeReceipt pDto, StandardJournalVM pOwner) : base(pDto, pOwner)
        {
            Model = pDto;
            SetValues(pDto);
            SetReceiptCaption("Bedienerwechsel");
        }
        #endregion

        #region Properties

        public Visibility LoggedInVisibility
        {
            get { return mLoggedInVisibility; }
            // The change notification passes the property name as a literal string, so renaming
            // the property means renaming the string as well.
            set { mLoggedInVisibility = value; ThrowPropertyChangedEvent("LoggedInVisibility"); }
        }
        public Visibility LoggedOffVisibility
        {
            get { return mLoggedOffVisibility; }
            set { mLoggedOffVisibility = value; ThrowPropertyChangedEvent("LoggedOffVisibility"); }
        }
        public ClerkChangeReceipt Model { get; set; }
        #endregion

        #region Methods
        public void SetValues(ClerkChangeReceipt pModel)
        {
            Model = pModel;
            // Expects a non-null model. A section is Visible only when its list exists and holds
            // at least one clerk; a null or empty list gives Collapsed, so a receipt without
            // clerks hides both sections.
            if (Model.LoggedInClerks != null && Model.LoggedInClerks.Count > 0)
            {
                LoggedInVisibility = Visibility.Visible;
            }
            else
            {
                LoggedInVisibility = Visibility.Collapsed;
            }

            if (Model.LoggedOffClerks != null && Model.LoggedOffClerks.Count > 0)
            {
                LoggedOffVisibility = Visibility.Visible;
            }
            else
            {
                LoggedOffVisibility = Visibility.Collapsed;
            }
        }

        public ClerkChangeReceipt ToDataTransferObject()
        {
            return Model;
        }
        #endregion


    }
}
