/*
 * Holds a decimal price from a ValueDTO for display and editing, together with a separate sign
 * flag. Text entered through ValueAsString is parsed, given the sign that IsNegative holds, and
 * stored in Value, and the text is then reformatted to two decimals. Setting IsNegative rebuilds
 * the sign text and the formatted string, which also flips the sign of Value, and it switches the
 * brush between black and red. ToDataTransferObject writes Value back into the DTO's Price.
 */
using System.Windows.Controls;
using System.Windows.Media;
using Common_Journal.Helper;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.General
{
    public class ValueVM : AConvertableViewModel<ValueDTO>
    {
        /// <summary>
        /// Filled on the first read of ValueAsString or by its setter; setting Value directly does
        /// not refresh it.
        /// </summary>
        private string mValueAsString;

        private decimal mValue;

        private SolidColorBrush mColor;
        /// <summary>
        /// Defaults to false in both constructors, whatever the sign of the stored amount.
        /// </summary>
        private bool mIsNegative;
        private string mSignAsString;

        public ValueVM(ValueDTO pDto) : base(pDto)
        {
            SetValues(pDto);
            Color = new SolidColorBrush(Colors.Black);
        }

        /// <summary>
        /// Sets only Value; Color stays null until ValueAsString is first read.
        /// </summary>
        public ValueVM(decimal pValue) : base(new ValueDTO())
        {
            Value = pValue;
        }

        public bool IsNegative
        {
            get { return mIsNegative; }
            set
            {
                mIsNegative = value;
                ThrowPropertyChangedEvent("IsNegative");
                SignAsString = GetPositiveNegativeAsString();
                // Goes through the ValueAsString setter, which re-parses the text, so Value takes
                // the new sign: 12.50 becomes -12.50.
                ValueAsString = ValueToString(Value);
                SetColor();
            }
        }

        private string GetPositiveNegativeAsString()
        {
            if (!IsNegative)
            {
                return "+";
            }
            return "-";
        }

        public SolidColorBrush Color 
        {
            get { return mColor; }
            set
            {
                mColor = value;
                ThrowPropertyChangedEvent("Color");
            }
        }

        public string ValueAsString
        {
            get 
            { 
                if(string.IsNullOrEmpty(mValueAsString))
                {
                    this.mValueAsString = ValueToString(Value);
                    SignAsString = GetPositiveNegativeAsString();
                    SetColor();
                }
                return mValueAsString; 
            }
            set 
            {
                // Value is set first so that the stored text comes from the parsed, sign-corrected
                // number: "3,5" with IsNegative set gives -3.5, shown as -3.50.
                Value = StringToValue(value);
                this.mValueAsString = ValueToString(Value);
                this.ThrowPropertyChangedEvent("ValueAsString");
            }
        }

        public string SignAsString
        {
            get { return mSignAsString; }
            set
            {
                mSignAsString = value;
                ThrowPropertyChangedEvent("SignAsString");
            }
        }

        private void SetColor()
        {
            Color = !IsNegative ? new SolidColorBrush(Colors.Black)
                : new SolidColorBrush(Colors.Red);
        }

        private static string ValueToString(decimal pValue)
        {
            // Uses the current culture's decimal separator; 7 gives 7.00.
            string value = pValue.ToString("F2");
            return value;
        }

        private decimal StringToValue(string pValue)
        {
            // The minus is removed and a dot or comma is read as the decimal separator, so "-12,5"
            // becomes 12.5. A typed sign is dropped here.
            decimal dec = ConvertHelper.StringToDecimal2(pValue.Replace("-", ""));
            if (IsNegative)
            {
                if (dec > 0)
                    dec = dec * -1;
            }
            else
            {
                if (dec < 0)
                    dec = dec*-1;
            }
            return dec;
        }

        public decimal Value
        {
            get { return mValue; }
            set
            {
                mValue = value;
                ThrowPropertyChangedEvent("Value");
            }
        }

        public override ValueDTO ToDataTransferObject()
        {
            Model.Price = Value;
            return Model;
        }

        public sealed override void SetValues(ValueDTO pModel)
        {
            // Only Price is read; IsNegative and any cached text are left as they are.
            Value = pModel.Price;
        }
    }
}
