/*
 * View model base for table receipts: it keeps the ATableReceipt model and turns its table number
 * and part counters into display strings. Each string raises a property-changed notification. The
 * constructor hands the model to the taxable-receipt base and then calls SetValues, so derived
 * constructors, which run afterwards, find these strings already filled. ToDataTransferObject
 * returns the stored model.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Abstract
{
    public abstract class ATableReceiptVM:ATaxableReceiptVM,IConvertableViewModel<ATableReceipt>
    {
        #region Properties

        public ATableReceipt Model { get; set; }

        long mTableID;
        public long TableID
        {
            get { return mTableID; }
            set { mTableID = value;ThrowPropertyChangedEvent("TableID"); }
        }

        string mTableIDAsString;
        public string TableIDAsString
        {
            get { return mTableIDAsString; }
            set { mTableIDAsString = value; ThrowPropertyChangedEvent("TableIDAsString"); }
        }

        private string mPartAsString;

        public string PartAsString
        {
            get { return mPartAsString; }
            set { mPartAsString = value;ThrowPropertyChangedEvent("PartAsString"); }
        }

        private ReceiptListVM mContainingReceipts;
        #endregion

        #region Methods
        /// <summary>
        /// Model is stored before the null check, so a null argument makes ToDataTransferObject
        /// return null and leaves the display properties unchanged.
        /// </summary>
        public void SetValues(ATableReceipt pModel)
        {
            Model = pModel;

            if(Model == null)
            {
                return;
            }

            TableID = Model.TableNumber;
            SetTableIDAsString();

            // For example, Part 2 and TotalParts 3 give "2 / 3".
            PartAsString = Model.Part.ToString() + " / " + Model.TotalParts.ToString();
        }

        /// <summary>
        /// Reads Model, so it may only run after the null check in SetValues. Table number 0 shows
        /// "Kein Tisch", while 7 gives "Tisch# 7".
        /// </summary>
        private void SetTableIDAsString()
        {
            string temp;
            if (Model.TableNumber == 0)
            {
                temp = "Kein Tisch";
            }
            else
            {
                temp = "Tisch# " + Model.TableNumber.ToString();
            }
            TableIDAsString = temp;
        }

        /// <summary>
        /// This method hides the base method rather than overriding it, so which one runs depends
        /// on the static type of the caller's reference.
        /// </summary>
        public new ATableReceipt ToDataTransferObject()
        {
            return Model;
        }

        protected ATableReceiptVM(ATableReceipt pModel, StandardJournalVM pBelongsToJournal) : base(pModel, pBelongsToJournal)
        {
            SetValues(pModel);
        }
        #endregion
    }
}
