/*
 * Wraps a decimal for display with a caption, keeping Value in step with the base Model and, if
 * asked, collapsing itself when the value is zero. Every constructor ends in SetValues, whose
 * Value assignment raises notifications for Value and its comma-formatted text.
 * ToDataTransferObject copies Value back into Model.
 */
using System.Windows;
using GUI_Common_Journal.Common;
using JetBrains.Annotations;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General
{
	public class NumberVM : AConvertableViewModel<decimal>
	{
		private string mCaption;
		private decimal mValue;
		private readonly bool mHideZeroValue;

		public NumberVM(decimal pDto, string pCaption, bool pHideZeroValue = false) : this(pDto)
		{
			mHideZeroValue = pHideZeroValue;
			Caption = pCaption;
			// The chained constructor already set Value while mHideZeroValue was still false, so
			// the setter's check returned early; this call applies the flag.
			HideZeroValue();
		}

		public NumberVM(decimal pTotal) : base(pTotal)
		{
            SetValues(pTotal);
        }

		/// <summary>
		/// The bool is forwarded as pHideZeroValue, with an empty caption.
		/// </summary>
		public NumberVM(decimal pNumber, bool pCaption) : this(pNumber, "", pCaption)
		{
		}

		/// <summary>
		/// The explicit double-to-decimal cast throws OverflowException for NaN, infinity or values
		/// outside decimal's range.
		/// </summary>
		public NumberVM(double pNumber, bool pCaption) : this((decimal)pNumber, pCaption)
		{
		}

	    private void HideZeroValue()
	    {
	        if (!mHideZeroValue)
	        {
	            return;
	        }
	        if (Value == decimal.Zero)
	        {
	            VMVisibility = Visibility.Collapsed;
	        }
	        else
	        {
	            VMVisibility = Visibility.Visible;
	        }
	    }

	    /// <summary>
	    /// F2 formats with two decimals in the current culture, then any dot becomes a comma, so
	    /// 1234.5 gives "1234,50" where the culture uses a dot.
	    /// </summary>
	    public string ValueAsString => Value.ToString("F2").Replace(".",",");

	    [UsedImplicitly]
	    public decimal Value
		{
			get { return mValue; }
			set
			{
				mValue = value;
				HideZeroValue();
				ThrowPropertyChangedEvent(nameof(Value));
				ThrowPropertyChangedEvent(nameof(ValueAsString));
			}
		}

		public string Caption
		{
			get { return mCaption; }
			set
			{
				mCaption = value;
				ThrowPropertyChangedEvent(nameof(Caption));
			}
		}

		public override decimal ToDataTransferObject()
		{
			Model = Value;
			return Model;
		}

		/// <summary>
		/// Sealed so the call from the constructor cannot dispatch to a derived override.
		/// </summary>
		public sealed override void SetValues(decimal pModel)
		{
			Model = pModel;
			Value = Model;
		}

		public override string ToString()
		{
			return Caption + " " + Value;
		}
	}

}
