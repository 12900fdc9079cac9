/*
 * Holds a money amount for editing as a decimal Value, a two-decimal text, a sign text and a
 * brush. IsNegative drives the display: its setter recomputes the sign text, the value text and
 * the colour. Text typed into ValueAsString is parsed with its minus removed and its sign taken
 * from IsNegative. The value text is cached, and only the IsNegative and ValueAsString setters
 * refresh it, so setting Value alone leaves the text stale. SetValues reads the DTO's Price into
 * Value, and ToDataTransferObject writes Value back to Price.
 */
using Common_Journal.Helper.Converter;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt;
using GUI_Common_Journal.Common;
using System;
using System.Windows.Media;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.General
{
    public class ValueVM : AConvertableViewModel<ValueDTO>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pValue"></param>
        public ValueVM(decimal pValue) : base(new ValueDTO())
        {
            // The fresh DTO's Price is only filled when ToDataTransferObject runs. This
            // constructor sets no brush, so Color stays null until SetColor runs.
            Value = pValue;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pDto"></param>
        public ValueVM(ValueDTO pDto) : base(pDto)
        {
            // The sealed SetValues runs here, before the default black brush is set.
            SetValues(pDto);
            Color = new SolidColorBrush(Colors.Black);
        }

        /// <summary>
        ///  
        /// </summary>
        private string mValueAsString;
        /// <summary>
        /// 
        /// </summary>
        private decimal mValue;
        /// <summary>
        /// 
        /// </summary>
        private SolidColorBrush mColor;
        /// <summary>
        /// 
        /// </summary>
        private bool mIsNegative;

        /// <summary>
        /// 
        /// </summary>
        public bool IsNegative
        {
            get { return mIsNegative; }
            set
            {
                mIsNegative = value;
                ThrowPropertyChangedEvent("IsNegative");

                // The order matters: the sign text and value text are rebuilt from the new flag
                // before the colour follows.
                SignAsString = GetPositiveNegativeAsString();
                ValueAsString = ValueToString(Value);
                SetColor();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        private string GetPositiveNegativeAsString()
        {
            // The sign text comes only from the flag, not from the sign of Value.
            if (!IsNegative)
                return "+";
            return "-";
        }

        /// <summary>
        /// 
        /// </summary>
        public SolidColorBrush Color
        {
            get { return mColor; }
            set
            {
                mColor = value;
                ThrowPropertyChangedEvent("Color");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string ValueAsString
        {
            get
            {
                // A null or empty cache is filled on first read, and the sign text and colour are
                // set at the same time.
                if (string.IsNullOrEmpty(mValueAsString))
                {
                    mValueAsString = ValueToString(Value);
                    SignAsString = GetPositiveNegativeAsString();
                    SetColor();
                }

                return mValueAsString;
            }
            set
            {
                // Value is set first, so the cached text shows the parsed and sign-adjusted
                // number. With IsNegative true, "7" gives -7 and the text -7.00, in the current
                // culture's decimal separator.
                Value = StringToValue(value);
                mValueAsString = ValueToString(Value);
                ThrowPropertyChangedEvent("ValueAsString");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private string mSignAsString;
        /// <summary>
        /// 
        /// </summary>
        public string SignAsString
        {
            get
            {
                return mSignAsString;
            }
            set
            {
                mSignAsString = value;
                ThrowPropertyChangedEvent("SignAsString");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        private static string ValueToString(decimal pValue)
        {
            // Always two decimals in the current culture; 12.5 becomes 12.50.
            return pValue.ToString("F2");
        }

        /// <summary>
        /// 
        /// </summary>
        private void SetColor()
        {
            // A new brush is made on every call: red when the flag is set, black otherwise.
            Color = new SolidColorBrush(IsNegative ? Colors.Red : Colors.Black);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        private decimal StringToValue(string pValue)
        {
            // The minus sign is removed and a dot or comma is read as the decimal separator, so
            // "-12,5" gives 12.5 and "5" gives 5; the sign comes only from IsNegative.
            decimal retVal = ConvertHelper.StringToDecimal2(pValue.Replace("-", ""));

            // The flag forces the sign: with IsNegative set, 12.5 becomes -12.5; without it, a
            // negative result is flipped positive. Zero stays zero.
            if (IsNegative)
            {
                if (retVal > 0)
                    retVal *= -1;
            }
            else
            {
                if (retVal < 0)
                    retVal *= -1;
            }

            return retVal;
        }


        /// <summary>
        /// 
        /// </summary>
        public decimal Value
        {
            get { return mValue; }
            set
            {
                // The setter raises no event for ValueAsString, so bound text does not follow
                // Value changes made here.
                mValue = value;
                ThrowPropertyChangedEvent("Value");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override ValueDTO ToDataTransferObject()
        {
            // Copies the current Value into Price on the base model before returning it.
            base.Model.Price = Value;
            return base.Model;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public override sealed void SetValues(ValueDTO pModel)
        {
            // Sealed so no subclass can replace this method, which the constructor calls. Only
            // Price is read; IsNegative is not derived from the sign of Price.
            Value = pModel.Price;
        }
    }
}
