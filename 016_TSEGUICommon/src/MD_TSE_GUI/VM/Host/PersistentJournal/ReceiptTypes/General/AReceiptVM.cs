/*
 * Base for receipt view models shown in the journal. Every receipt gets a head and a foot view
 * model, two events that report a finished or changed receipt, and a command that copies the
 * foot's verification text to the clipboard. Derived receipts raise the events through
 * ThrowReceiptFinished, OnReceiptFinished and OnReceiptUpdated. Listeners get the receipt itself
 * in the event arguments and do not have to cast the sender.
 */
using System.Windows;

using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;

using log4net;
using log4net.Core;

using TSE_GUICommon;
using TSE_GUICommon.General;
using TSE_GUICommon.ReceiptData;

using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Foot;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Head;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.General
{
    public abstract class AReceiptVM : ABaseVM
    {
        /// <summary>
        /// Going through the setters raises property changes for Head and Foot. The getters would
        /// also create them lazily if they were null.
        /// </summary>
        protected AReceiptVM()
        {
            Head = new ReceiptHeadVM();
            Foot = new ReceiptFootVM();
        }

        /// <summary>
        /// Routes through the virtual OnReceiptFinished, so an override in a derived receipt still
        /// runs.
        /// </summary>
        protected void ThrowReceiptFinished()
        {
            OnReceiptFinished();
        }

        #region ReceiptFinishedEvent

        public class ReceiptFinishedEventArgs
        {
            public ReceiptFinishedEventArgs(AReceiptVM pReceipt)
            {
                Receipt = pReceipt;
            }

            public AReceiptVM Receipt { get; set; }
        }

        public delegate void ReceiptFinishedEvent(object sender, ReceiptFinishedEventArgs args);
        public event ReceiptFinishedEvent ReceiptFinished;
        protected virtual void OnReceiptFinished()
        {
            // Copying the delegate to a local first means the null check and the call use the same
            // handler list, even if a subscriber detaches in between.
            ReceiptFinishedEvent lNotificationHandler = ReceiptFinished;
            lNotificationHandler?.Invoke(this, new ReceiptFinishedEventArgs(this));
        }
        #endregion ReceiptFinishedEvent

        #region ReceiptUpdateEvent


        public class ReceiptUpdatedEventArgs
        {
            public ReceiptUpdatedEventArgs(AReceiptVM pReceipt)
            {
                Receipt = pReceipt;
            }

            public AReceiptVM Receipt { get; set; }
        }

        public delegate void ReceiptUpdatedEvent(object sender, ReceiptUpdatedEventArgs args);
        public event ReceiptUpdatedEvent ReceiptUpdated;
        protected virtual void OnReceiptUpdated()
        {
            ReceiptUpdatedEvent lNotificationHandler = ReceiptUpdated;
            lNotificationHandler?.Invoke(this, new ReceiptUpdatedEventArgs(this));
        }
        #endregion ReceiptUpdateEvent

        #region ### VISUAL COMPONNETS ### 

        private ReceiptFootVM mFoot;
        private ReceiptHeadVM mHead;

        public ReceiptHeadVM Head
        {
            get
            {
                if (mHead == null)
                {
                    mHead = new ReceiptHeadVM();
                }
                return mHead;
            }
            set
            {
                mHead = value;
                ThrowPropertyChangedEvent("Head");
            }
        }

        public ReceiptFootVM Foot
        {
            get
            {
                if (mFoot == null)
                {
                    mFoot = new ReceiptFootVM();
                }
                return mFoot;
            }
            set
            {
                mFoot = value;
                ThrowPropertyChangedEvent("Foot");
            }
        }

        #endregion ### VISUAL COMPONNETS ### 

        #region CopyVerificationCommand
        private RelayCommand mCopyVerificationTextCommand;
        public RelayCommand CopyVerificationTextCommand
        {
            get
            {
                if (mCopyVerificationTextCommand == null)
                {
                    // The command is created once, on first read. It pairs the copy action with a
                    // predicate that mirrors the action's guard, so a bound button stays disabled
                    // while there is no text.
                    mCopyVerificationTextCommand = new RelayCommand(CopyVerificationTextCommandExecute, CopyVerificationTextCommandCanExecute);
                }
                return mCopyVerificationTextCommand;
            }
        }

        private void CopyVerificationTextCommandExecute(object pObj)
        {
            // Foot and VerifyableData are created by their getters when missing, so the real gate
            // is empty text. Clipboard.SetText rejects null, and the empty check also keeps empty
            // strings off the clipboard.
            if(Foot != null && Foot.VerifyableData != null && !string.IsNullOrEmpty(Foot.VerifyableData.AsString))
            {
                Clipboard.SetText(Foot.VerifyableData.AsString);
            }
        }

        private bool CopyVerificationTextCommandCanExecute(object pObj)
        {
            return Foot != null && Foot.VerifyableData != null && !string.IsNullOrEmpty(Foot.VerifyableData.AsString);
        }
        #endregion CopyVerificationCommand
    }
}
