/*
 * List of side dishes whose Equals checks length first, then each index in order. Two nulls match,
 * a null against a non-null does not, and other pairs are compared by SideDishPosition.Equals,
 * which looks only at PositionText. A null argument returns false.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.Sidedish
{
	[Serializable]
	public class SideDishPositionList : List<SideDishPosition>
	{
		/// <summary>
		/// Order matters: the same side dishes in a different order do not match.
		/// </summary>
		public bool Equals(SideDishPositionList pOther)
		{
			var other = pOther;
			var self = this;
			if (other == null)
			{
				return false;
			}
			if (other.Count != self.Count)
			{
				return false;
			}
			for (int index = 0; index < other.Count; index++)
			{
				var otherItem = other[index];
				var selfItem = self[index];
				if (selfItem == null && otherItem == null)
				{
					continue;
				}
				if (otherItem == null && selfItem != null)
				{
					return false;
				}
				if (selfItem == null && otherItem != null)
				{
					return false;
				}
				if (!otherItem.Equals(selfItem))
				{
					return false;
				}
			}

			return true;
		}
	}
}
