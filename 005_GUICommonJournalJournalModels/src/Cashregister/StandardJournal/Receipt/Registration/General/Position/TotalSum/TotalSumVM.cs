/*
 * Holds a decimal total for display. Every change of Value also updates the text in AsString.
 */
using GUI_Common_Journal.Common;
using System;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.TotalSum
{
    public class TotalSumVM : ABaseVM, IConvertableViewModel<Decimal>
    {
        private Decimal mValue;
        private String mAsString;
        /// <summary>
        /// Setting Value also refreshes AsString, so the two stay in sync. For example, 12.5
        /// becomes "12.50" (the decimal separator follows the current culture).
        /// </summary>
        public Decimal Value
        {
            get { return mValue; }
            set
            {
                mValue = value;
                this.AsString = value.ToString("0.00");
                ThrowPropertyChangedEvent("Value");
            }
        }
        public String AsString
        {
            get { return mAsString; }
            set
            {
                mAsString = value;
                ThrowPropertyChangedEvent("AsString");
            }
        }
        public TotalSumVM(Decimal pModel)
        {
            SetValues(pModel);
        }
        /// <summary>
        /// Sets Value to zero but, unlike SetValues(0), leaves VMVisibility unchanged.
        /// </summary>
        public TotalSumVM()
        {
            this.Value = Decimal.Zero;
        }
        public Decimal Model { get; set; }
        /// <summary>
        /// A zero total collapses the view model, and any other value, including a negative one,
        /// makes it visible.
        /// </summary>
        public void SetValues(Decimal pModel)
        {
            this.Value = pModel;
            VMVisibility = this.Value == Decimal.Zero ? Visibility.Collapsed : Visibility.Visible;
        }
        /// <summary>
        /// Returns Value. The Model property is never set by this class.
        /// </summary>
        public Decimal ToDataTransferObject()
        {
            return this.Value;
        }
    }
}
