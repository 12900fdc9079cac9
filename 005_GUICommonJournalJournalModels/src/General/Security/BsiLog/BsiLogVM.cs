/*
 * Wraps a BSI log journal model for display in the GUI. The constructor hands the element to the
 * security-element base class and then stores it through SetValues, which puts an empty model in
 * place of null. The log-message link list and the receipt verification view models are built
 * lazily from Model on first read and then cached. Setting either property replaces the cached
 * object and raises a change notification. ToDataTransferObject hands back the same model
 * instance.
 */
using CytaNex.IF;
using Common_Journal.JournalModels.General.Security.BsiLog;
using GUI_Common_Journal.Common;
using TSE_GUICommon.General.EnumSelection;
using TSE_GUICommon.IF.LogMessageLink;
using TSE_GUICommon.ReceiptData;

namespace GUI_Common_Journal.JournalModels.General.Security.BsiLog
{
    public class BsiLogVM : ASecurityElementVM, IConvertableViewModel<Common_Journal.JournalModels.General.Security.BsiLog.BsiLog>
    {

        /// <summary>
        /// Cache behind ReceiptSecurity; it stays null until the first read of that property.
        /// </summary>
        DirectlyVerifyableSecurityDataVM mReceiptSecurity;

        public BsiLogVM(Common_Journal.JournalModels.General.Security.BsiLog.BsiLog pElement) : base(pElement)
        {
            SetValues(pElement);
        }

        LogMessageLinkListVM mLogMessageLinks;

        public LogMessageLinkListVM LogMessageLinks
        {
            get
            {
                // Built only on the first read that finds a model; a model stored later by
                // SetValues does not rebuild it.
                if (mLogMessageLinks == null && Model != null)
                {
                    mLogMessageLinks = new LogMessageLinkListVM(Model.LogMessageLinkList);
                }
                return mLogMessageLinks;
            }
            set
            {
                mLogMessageLinks = value;
                ThrowPropertyChangedEvent("LogMessageLinks");
            }
        }

        public DirectlyVerifyableSecurityDataVM ReceiptSecurity
        {
            get
            {
                if (mReceiptSecurity == null)
                {
                    if (Model != null && Model.ReceiptVerification != null)
                    {
                        mReceiptSecurity = new DirectlyVerifyableSecurityDataVM(Model.ReceiptVerification);

                        // A fresh view model may have no selection yet, so one is created here to
                        // let the Text view be chosen below.
                        if (mReceiptSecurity.ViewTypeSelection == null)
                        {
                            mReceiptSecurity.ViewTypeSelection = new EnumSelectionVM<ViewType>();
                        }

                        // Receipt verification data opens in the text view by default.
                        mReceiptSecurity.ViewTypeSelection.SelectedItem = ViewType.Text;
                    }
                    else
                    {
                        // Without verification data, a placeholder is still built and then hidden,
                        // so the getter returns an object rather than null.
                        mReceiptSecurity = new DirectlyVerifyableSecurityDataVM((DirectlyVerifyableSecurityData)null);
                        mReceiptSecurity.SetInvisible();
                    }
                }

                return mReceiptSecurity;
            }
            set
            {
                mReceiptSecurity = value;
                ThrowPropertyChangedEvent("ReceiptSecurity");
            }
        }

        public Common_Journal.JournalModels.General.Security.BsiLog.BsiLog Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.General.Security.BsiLog.BsiLog pModel)
        {
            // A null model becomes an empty one, so Model is set once the constructor returns.
            if (pModel == null)
            {
                pModel = new Common_Journal.JournalModels.General.Security.BsiLog.BsiLog();
            }

            Model = pModel;
        }

        public override void SetDebugVisibility(bool pIsVisible)
        {
            
        }

        public Common_Journal.JournalModels.General.Security.BsiLog.BsiLog ToDataTransferObject()
        {
            // Returns the wrapped instance itself, so edits made through Model show up in the
            // result.
            return Model;
        }
    }
}
