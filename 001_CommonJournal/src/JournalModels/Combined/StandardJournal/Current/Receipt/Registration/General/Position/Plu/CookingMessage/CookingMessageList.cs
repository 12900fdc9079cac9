/*
 * List of cooking messages with an order-sensitive Equals that compares entries by index and ID
 * only, ignoring the text. Two lists match when they have the same length and, at each index, both
 * entries are null or both share an ID. A null argument never matches.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.CookingMessage
{
	[Serializable]
	public class CookingMessageList : List<CookingMessage>
	{
		/// <summary>
		/// This is an overload taking List&lt;CookingMessage&gt;, not an override of object.Equals,
		/// so it runs only when the argument's static type selects it.
		/// </summary>
		public bool Equals(List<CookingMessage> pOther)
		{
			if (pOther == null)
			{
				return false;
			}
			var other = pOther;
			var self = this;

			if (self.Count != other.Count)
			{
				return false;
			}

			for (int index = 0; index < self.Count; index++)
			{
				var selfItem = self[index];
				var otherItem = other[index];

				if (selfItem == null && otherItem == null)
				{
					continue;
				}

				if (selfItem == null)
				{
					return false;
				}

				if (otherItem == null)
				{
					return false;
				}

				if (selfItem.ID != otherItem.ID)
				{
					return false;
				}
			}

			return true;
		}
	}
}
