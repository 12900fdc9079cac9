/*
 * Holds a total amount as a decimal together with its display text. Setting Value always refreshes
 * AsString and raises notifications for both properties. SetValues additionally hides the view
 * model when the amount is zero.
 */
using GUI_Common_Journal.Common;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.TotalSum
{
    public class TotalSumVM : ABaseVM, IConvertableViewModel<decimal>
    {
        #region private
        private decimal mValue;
        private string mAsString;
        #endregion

        public TotalSumVM(decimal pModel)
        {
            this.SetValues(pModel);
        }

        public TotalSumVM()
        {
            // Only sets Value to zero; unlike SetValues, it leaves VMVisibility as the base set
            // it.
            this.Value = 0;
        }

        public decimal Value
        {
            get { return mValue; }
            set {   mValue = value;
                    // The custom format "0.00" keeps exactly two decimals with no group separator,
                    // so 1234.5 becomes "1234.50"; the decimal separator follows the current
                    // culture.
                    this.AsString = value.ToString("0.00");
                    ThrowPropertyChangedEvent("Value");
            }
        }

        public string AsString
        {
            get { return mAsString; }
            set {   mAsString = value;
                    ThrowPropertyChangedEvent("AsString");        
            }
        }

        #region IConvertableViewModel Members

        public decimal Model { get; set; }
        public void SetValues(decimal pModel)
        {
            this.Value = pModel;
            this.VMVisibility = this.Value==0?Visibility.Collapsed:Visibility.Visible;
        }

        public decimal ToDataTransferObject()
        {
            return this.Value;
        }
        #endregion
    }
}
