namespace GUI_Common_Journal.General.Values
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Media;

    using Common;

    using Common_Journal.General.Values;

    /// <summary>
    ///     Base value displaying a decimal value
    /// </summary>
    public class DecimalValueVM : ABaseVM, IConvertableViewModel<DecimalValue>
    {
        public delegate void ValueChangedEvent(object pSender, ValueChangedEventArgs pArgs);

        /// <summary>
        /// Defaults to zero unless a constructor sets it; with zero, FilterMaxPrecision cuts every
        /// digit after a separator.
        /// </summary>
        protected int MaxPrecision { get; set; }

        private string mValueAsString;
        private SolidColorBrush mColor;
        private bool mIsNegativeValue;
        private string mPresign;
        private int mMaxDigits;

        /// <summary>
        /// Only drives PositiveNegativeVisibility; Presign and Color are updated regardless.
        /// </summary>
        protected bool VisualizeNegativePositive
        {
            get
            {
                return mVisualizeNegativePositive;
            }

            set
            {
                mVisualizeNegativePositive = value;
                if (value == true)
                {
                    PositiveNegativeVisibility = Visibility.Visible;
                }
                else
                {
                    PositiveNegativeVisibility = Visibility.Collapsed;
                }
            }
        }

        private bool mVisualizeNegativePositive;
        private Visibility mPositiveNegativeVisibility;


        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="pModel"></param>
        /// <param name="pVisualizePositiveNegative"></param>
        public DecimalValueVM(DecimalValue pModel, bool pVisualizePositiveNegative = true)
        {
            SetValues(pModel);
            MaxPrecision = pModel.Precision;
            // Runs after SetValues so the visibility is set even though SetValues already reset
            // the sign.
            VisualizeNegativePositive = pVisualizePositiveNegative;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="pValue"></param>
        /// <param name="pPrecision"></param>
        /// <param name="pMaxDigits"></param>
        /// <param name="pMaxPrecision"></param>
        /// <param name="pVisualizePositiveNegative"></param>
        public DecimalValueVM(
            int pValue,
            int pPrecision,
            int pMaxDigits,
            int pMaxPrecision,
            bool pVisualizePositiveNegative = true)
        {
            MaxDigits = pMaxDigits;
            MaxPrecision = pMaxPrecision;
            var model = new DecimalValue(pValue, pPrecision);
            SetValues(model);
            VisualizeNegativePositive = pVisualizePositiveNegative;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="pValue"></param>
        /// <param name="pVisualizePositiveNegative"></param>
        public DecimalValueVM(decimal pValue, bool pVisualizePositiveNegative = true)
        {
            var model = new DecimalValue(pValue);
            SetValues(model);
            MaxPrecision = model.Precision;
            VisualizeNegativePositive = pVisualizePositiveNegative;
        }

        /// <summary>
        ///     Maximum number of digits entered
        /// </summary>
        public int MaxDigits
        {
            get
            {
                return mMaxDigits;
            }
            set
            {
                mMaxDigits = value;
                // Zero disables the length limit in FilterMaxLength.
                ThrowPropertyChangedEvent("MaxDigits");
            }
        }

        public Visibility PositiveNegativeVisibility
        {
            get
            {
                return mPositiveNegativeVisibility;
            }
            set
            {
                mPositiveNegativeVisibility = value;
                ThrowPropertyChangedEvent("PositiveNegativeVisibility");
            }
        }

        /// <summary>
        ///     Change the color of the value
        /// </summary>
        public bool IsNegativeValue
        {
            get
            {
                return mIsNegativeValue;
            }
            set
            {
                mIsNegativeValue = value;
                // Presign is always either "-" or "+" once this has run, never empty.
                if (value)
                {
                    Presign = "-";
                }
                else
                {
                    Presign = "+";
                }

                SetColor(value);
                ThrowPropertyChangedEvent("IsNegativeValue");
            }
        }

        public string Presign
        {
            get
            {
                return mPresign;
            }
            set
            {
                mPresign = value;
                ThrowPropertyChangedEvent("Presign");
            }
        }

        public SolidColorBrush Color
        {
            get
            {
                if (mColor == null)
                {
                    mColor = new SolidColorBrush(Colors.Black);
                }

                return mColor;
            }
            set
            {
                mColor = value;
                ThrowPropertyChangedEvent("Color");
            }
        }

        /// <summary>
        ///     The visible string representation.
        ///     When changed to string, ValueChanged Event will be thrown.
        /// </summary>
        public string ValueAsString
        {
            get
            {
                // An empty entry falls back to the model's text, so clearing the field shows the
                // model value again rather than an empty string.
                if (String.IsNullOrEmpty(mValueAsString))
                {
                    mValueAsString = Model.ToString();
                }

                return mValueAsString;
            }
            set
            {
                // Input is filtered before it is stored, so the bound text may differ from what
                // was typed, and ValueChanged fires even when the filtered text is unchanged.
                mValueAsString = ApplyRules(value);
                ThrowPropertyChangedEvent("ValueAsString");
                OnValueChanged(new ValueChangedEventArgs());
            }
        }

        /// <summary>
        ///     Applies default rules for acceptable decimal values
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        private string ApplyRules(string pValue)
        {
            // Order matters: characters are stripped first so length and precision are measured on
            // digits and separators only.
            var value = FilterAllowedChars(pValue);
            value = FilterMaxLength(value);
            value = FilterMaxPrecision(value);

            return value;
        }

        /// <summary>
        ///     Accepts only values that fit precision configurations
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        private string FilterMaxPrecision(string pValue)
        {
            var currentPrecision = GetPrecisionFromValue(pValue);
            if (currentPrecision > MaxPrecision)
            {
                var dif = currentPrecision - MaxPrecision;
                return pValue.Substring(0, pValue.Length - dif);
            }

            return pValue;
        }

        /// <summary>
        ///     When maximum length is zero, limitations are disabled.
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        private string FilterMaxLength(string pValue)
        {
            if (MaxDigits == 0)
            {
                return pValue;
            }

            // Separators are not counted as digits; with MaxDigits 4, "12345" becomes "1234", and
            // only the excess characters are cut from the end.
            if (FilterAllowedChars(pValue, true).Length > MaxDigits)
            {
                // Removes as many trailing characters as there are digits over the limit.
                return pValue.Substring(0, pValue.Length - (FilterAllowedChars(pValue, true).Length - MaxDigits));
            }

            return pValue;
        }

        /// <summary>
        /// Get precision from value and specified separator
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public int GetPrecisionFromValue(string pValue)
        {
            // "." is tried first; "," is tried only when "." gives zero, including a trailing ".",
            // so "1,5." reports precision 2.
            var precision = GetPrecisionFromValue(pValue, ".");
            if (precision == 0)
            {
                precision = GetPrecisionFromValue(pValue, ",");
            }

            return precision;
        }

        /// <summary>
        ///     Removes all unsupported chars
        /// </summary>
        /// <param name="pValue"></param>
        /// <param name="pFilterDecimalPoint"></param>
        /// <returns></returns>
        private static string FilterAllowedChars(string pValue, bool pFilterDecimalPoint = false)
        {
            // The minus sign is not allowed, so the sign is kept only through IsNegativeValue.
            var allowedChars = new List<char>{'.', ','};
            var allowedValue = "";

            foreach (var c in pValue)
            {
                if (Char.IsDigit(c) || allowedChars.Contains(c))
                {
                    allowedValue += c.ToString();
                }
            }

            if (pFilterDecimalPoint)
            {
                // Used only for counting digits, never for the stored text.
                allowedValue = allowedValue.Replace(".", "").Replace(",", "");
            }

            return allowedValue;
        }

        /// <summary>
        ///     Finds decimalseparator, if any and calculates the precision by length of decimal value minus decimal separator position
        ///     If decimal separator is not filter, the range between the last decimal and decimal separator is counted
        ///     1.1 10.12
        /// </summary>
        /// <param name="pValue"></param>
        /// <param name="pDecimalSeparator"></param>
        /// <returns></returns>
        private static int GetPrecisionFromValue(string pValue, string pDecimalSeparator)
        {
            if (String.IsNullOrEmpty(pValue) || String.IsNullOrEmpty(pDecimalSeparator))
            {
                return 0;
            }

            var sepIndex = pValue.IndexOf(pDecimalSeparator, StringComparison.Ordinal);
            if (sepIndex != -1)
            {
                // Counts everything after the first separator, so "10.12" gives 2 and "1.2.3"
                // gives 3.
                return pValue.Length - sepIndex - 1;
            }

            return 0;
        }

        /// <summary>
        ///     Called after Value propert is changed
        /// </summary>
        public event ValueChangedEvent ValueChanged;

        protected virtual void OnValueChanged(ValueChangedEventArgs args)
        {
            // No handler attached means nothing is raised.
            if (ValueChanged != null)
            {
                ValueChanged.Invoke(this, args);
            }
        }

        private void SetColor(bool pValueIsNegative = false)
        {
            var positiveColor = new SolidColorBrush(Colors.Black);
            var negativeColor = new SolidColorBrush(Colors.IndianRed);
            // New brushes are created on every call, so Color always raises a change.
            Color = pValueIsNegative == false ? positiveColor : negativeColor;
        }

        /// <summary>
        /// Actual value as decimal from string value
        /// </summary>
        /// <returns></returns>
        protected decimal GetValueAsDecimal()
        {
            // Both "." and "," are read as the decimal separator; more than one separator throws.
            return Decimal.Parse(ValueAsString.Replace(",", "."), CultureInfo.InvariantCulture);
        }

        /// <summary>
        ///     Sets a new value
        ///     Used for decress and increment value
        /// </summary>
        /// <param name="value"></param>
        protected void SetValue(decimal value)
        {
            // Uses the model precision, not MaxPrecision, and the result still goes through
            // ApplyRules, which may cut it further.
            var format = "F" + Model.Precision; // Fill. Zeros will be added. 0.666 => 0.66600
            var formattedVal = value.ToString(format);
            ValueAsString = formattedVal;
        }

        public class ValueChangedEventArgs
        {
            public ValueChangedEventArgs()
            {
            }
        }

        /// <summary>
        ///     Workaround to set base values
        /// </summary>
        public DecimalValue Model { get; set; }

        public void SetValues(DecimalValue pModel)
        {
            Model = pModel;
            // Every new model resets the display to positive.
            SetNegative(false);
            SetColor();
        }

        /// <summary>
        ///     Returns the model generated from entered values
        /// </summary>
        /// <returns></returns>
        public DecimalValue ToDataTransferObject()
        {
            Model.Value = GetValueAsDecimal();
            return Model;
        }

        /// <summary>
        ///     Marks the value as negativ or positive.
        ///     It will show a negative or positive presign and affects only the output
        /// </summary>
        /// <param name="pIsNegativeValue"></param>
        public void SetNegative(bool pIsNegativeValue)
        {
            IsNegativeValue = pIsNegativeValue;
        }
    }
}
