/*
 * Holds the text fields of one record and reads them by position as strings or numbers. A read
 * past the end gives an empty string, which the numeric readers turn into 0. GetContentAsDateTime
 * instead parses the text directly.
 */
namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	using Common_Journal.Helper.Converter;

	public class RecordContent : List<string>
	{
		public string GetContentAsString(int pIndex = 0)
		{
			if (!this.ContentExistsAt(pIndex))
				return "";

			return this[pIndex];
		}

		/// <summary>
		/// DateTime.Parse throws on empty or unparseable text, so a missing field raises an
		/// exception instead of returning a default.
		/// </summary>
		public DateTime GetContentAsDateTime(int pIndex = 0)
		{
			return DateTime.Parse(this.GetContentAsString(pIndex));
		}
		/// <summary>
		/// Only digits, '.', ',' and '-' pass the character check. Text such as "12.5" passes it
		/// but fails long.Parse, so it comes back as 0.
		/// </summary>
		public long GetContentAsLong(int pIndex = 0)
		{
			string lstrValue = this.GetContentAsString(pIndex);

			if (string.IsNullOrEmpty(lstrValue))
				return 0;

			if (!DecimalContainsAllowedCharsOnly(lstrValue))
				return 0;

			try
			{
				return long.Parse(lstrValue);
			}
			catch (Exception ex)
			{
				return 0;
			}
		}
		public decimal GetContentAsDecimal(int pIndex = 0)
		{
			try
			{
				string lstrValue = this.GetContentAsString(pIndex);

				if (string.IsNullOrEmpty(lstrValue))
					return 0;

				if (!DecimalContainsAllowedCharsOnly(lstrValue))
					return 0;

				// Turns a comma into a dot before parsing with the invariant culture, so "12.50" and
				// "12,50" are both 12.50 on any system. Any parse failure gives 0.
				lstrValue = lstrValue.Replace(",", ".");

				return decimal.Parse(lstrValue, CultureInfo.InvariantCulture);
			}
			catch (Exception ex)
			{
				return 0;
			}
		}

		/// <summary>
		/// Returns true for empty input; the callers test for emptiness before calling.
		/// </summary>
		private static bool DecimalContainsAllowedCharsOnly(string pValue)
		{
			if (string.IsNullOrEmpty(pValue))
				return true;

			List<char> lchlAllowedChars = new List<char>() { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '.', ',', '-' };

			foreach (char lchrCurrent in pValue)
			{
				if (!lchlAllowedChars.Contains(lchrCurrent))
					return false;
			}

			return true;
		}


		public int GetContentAsInt(int pI = 0)
		{
			string lstrValue = this.GetContentAsString(pI);

			if (string.IsNullOrEmpty(lstrValue))
				return 0;

			return ConvertHelper.String2Int(lstrValue);
		}

		/// <summary>
		/// Produces "[0]a [1]b " for fields a and b, ending with a space.
		/// </summary>
		public override string ToString()
		{
			string lstrRetValue = "";
			int liCount = 0;
			foreach (string lstrValue in this)
				lstrRetValue += "[" + liCount++ + "]" + lstrValue + " ";

			return lstrRetValue;
		}


		/// <summary>
		/// Writes the value with the invariant culture, so the separator is a dot; an index past
		/// the end throws.
		/// </summary>
		public void SetContent(int pIndex, decimal pValue)
		{
			if ((this.Count - 1) >= pIndex)
			{
				string lstrText = pValue.ToString(CultureInfo.InvariantCulture).Replace(',', '.');
				this[pIndex] = lstrText;
			}
			else
			{
				throw new ArgumentOutOfRangeException();
			}
		}

		public void SetContent(int pIndex, string pNewType)
		{
			this[pIndex] = pNewType;
		}


		/// <summary>
		/// Each digit character becomes one number and any other character is skipped, so "12-3"
		/// gives [1, 2, 3].
		/// </summary>
		public List<int> GetContentAsSingleNumbers(int pI)
		{
			List<int> llngRetValue = new List<int>();

			if (!ContentExistsAt(pI))
				return llngRetValue;

			string lstrValue = this.GetContentAsString(pI);
			if (!string.IsNullOrEmpty(lstrValue))
			{
				foreach (char lchrCurrent in lstrValue)
				{
					int loiObj;
					try
					{
						loiObj = int.Parse(lchrCurrent.ToString());
					}
					catch (Exception ex)
					{
						continue;
					}
					llngRetValue.Add(loiObj);
				}
			}

			return llngRetValue;
		}

		private bool ContentExistsAt(int pI)
		{
			return this.Count > pI;
		}

		/// <summary>
		/// A newline follows each field, including the last.
		/// </summary>
		public string GetAllContentAsString()
		{
			string lstrRetValue = "";

			for (int i = 0; i < this.Count; i++)
			{
				string lstrCurrent = this.GetContentAsString(i);

				lstrRetValue += lstrCurrent + "\n";
			}

			return lstrRetValue;
		}
	}
}
