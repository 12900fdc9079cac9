/*
 * Holds the head of a receipt: invoice and receipt IDs, tax ID, cash-register serial, training
 * flag, type caption, start time and a log-message link. Most of these raise a property change
 * when set, so the view refreshes. The invoice ID also drives its own visibility: reading a zero
 * ID collapses it.
 */
using System;
using System.Windows;



using TSE_GUICommon;
using TSE_GUICommon.General;
using TSE_GUICommon.ReceiptData;
 
namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Head
{
    public class ReceiptHeadVM : ABaseVM
    {
        #region Constructor
        public ReceiptHeadVM()
        {
        }
        #endregion
        #region Members
        private long mInvoiceID;
        private long mReceiptID;

        /// <summary>
        /// Starts as Visible, the default value of the enum. Besides its own setter, only the
        /// InvoiceID getter changes it in this class.
        /// </summary>
        private Visibility mInvoiceIDVisibility;
        private string mTaxID;

        private LogMessageLinkVM mLogMessageLink;

        private string mSerialCashregister;

        private bool mIsTraining;
        public long InvoiceID
        {
            get
            {
                // Zero means no invoice ID. Reading a zero ID collapses it in the view as a side
                // effect of the read, while a nonzero read leaves the visibility as it was.
                if (mInvoiceID == 0)
                {
                    InvoiceIDVisibility = Visibility.Collapsed;
                }
                return mInvoiceID;
            }
            set
            {
                mInvoiceID = value;
            }
        }
        #endregion Members

        /// <summary>
        /// Set by the receipt type after construction; direct-registration receipts, for example,
        /// write their own caption here.
        /// </summary>
        public string TypeCaption { get; set; }
        public DateTime StartTime { get; set; }

        #region Data Getters

        public LogMessageLinkVM LogMessageLink
        {
            get
            {
                if (mLogMessageLink == null)
                {
                    // The placeholder link is hidden, so a head without a log message shows none.
                    mLogMessageLink = new LogMessageLinkVM();
                    mLogMessageLink.SetInvisible();
                }
                return mLogMessageLink;
            }
            set
            {
                mLogMessageLink = value;
                ThrowPropertyChangedEvent("LogMessageLink");
            }
        }
        public string TaxID
        {
            get { return mTaxID; }
            set
            {
                mTaxID = value;
                ThrowPropertyChangedEvent("TaxID");
            }
        }
        #endregion Data Getters

        public long ReceiptID
        {
            get { return mReceiptID; }
            set { mReceiptID = value; }
        }

        public string SerialCashregister
        {
            get
            {
                return mSerialCashregister;
            }
            set
            {
                mSerialCashregister = value;
                ThrowPropertyChangedEvent("SerialCashregister");
            }
        }

        public Visibility InvoiceIDVisibility
        {
            get { return mInvoiceIDVisibility; }
            set
            {
                mInvoiceIDVisibility = value;
                ThrowPropertyChangedEvent("InvoiceIDVisibility");
            }
        }

        public bool IsTraining
        {
            get { return mIsTraining; }
            set
            {
                mIsTraining = value;
                ThrowPropertyChangedEvent("IsTraining");
            }
        }

    }
}
