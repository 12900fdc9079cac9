/*
 * Taxable item line for a PLU, with optional cooking messages, side dishes and a PluType. The copy
 * constructor builds new lists for messages, side dishes and rates, but adds the same message and
 * side dish objects to them. Equals compares text, Amount unless told to ignore it, rates, item,
 * messages and side dishes. SetPrice fills quantity, unit price and Amount and passes the amount
 * to the tax list, and SetBelongsToDepartment attaches a department when the item is a Plu.
 */
using System;
using System.Xml.Serialization;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.CookingMessage;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.Sidedish;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu
{
	[Serializable]
	public class PluPosition : ATaxableItemPosition
	{
		public CookingMessageList CookingMessages { get; set; }
		public SideDishPositionList SideDishes { get; set; }
		public PluType PluType { get; set; }

		public PluPosition(PluPosition pModel) : base(pModel)
		{
			if (pModel.CookingMessages != null)
			{
				CookingMessages = new CookingMessageList();
				foreach (CookingMessage.CookingMessage cmCookingMessage in pModel.CookingMessages)
				{
					CookingMessages.Add(cmCookingMessage);
				}
			}
			if (pModel.SideDishes != null)
			{
				SideDishes = new SideDishPositionList();
				foreach (SideDishPosition sidedish in pModel.SideDishes)
				{
					SideDishes.Add(sidedish);
				}
			}
			// The tax list is rebuilt only when the source has one; otherwise Taxrates stays as
			// the base constructor left it.
			if (pModel.Taxrates != null)
			{
				this.Taxrates = new TaxrateList(pModel.Taxrates);
			}
		}

		public PluPosition()
		{
		}

		public override string ToString()
		{
			return (base.ToString() + Item?.ToString() + "\n\r") + "\n\r";
		}

		/// <summary>
		/// A null pOther throws NullReferenceException at the first member read. With pIgnoreAmount
		/// true, lines that differ only in Amount still match.
		/// </summary>
		public bool Equals(PluPosition pOther, bool pIgnoreAmount = false)
		{
			var other = pOther;
			var self = this;

			if (self.PositionText != other.PositionText)
			{
				return false;
			}

			if (!pIgnoreAmount && self.Amount != other.Amount)
			{
				return false;
			}

			// An empty and a null tax list count as equal; a non-empty list against a null or
			// empty one differs.
			if (self.Taxrates != null && self.Taxrates.Count > 0 && (other.Taxrates == null || other.Taxrates.Count == 0))
			{
				return false;
			}

			if (self.Taxrates == null && other.Taxrates != null && other.Taxrates.Count > 0)
			{
				return false;
			}

			// Reached with two non-null lists where other is non-empty. If self is empty here, the
			// result rests on TaxrateList.Equals.
			if (self.Taxrates != null && other.Taxrates != null && other.Taxrates.Count > 0)
			{
				if (!other.Taxrates.Equals(self.Taxrates))
				{
					return false;
				}
			}

			if (self.Item == null && other.Item != null)
			{
				return false;
			}

			if (self.Item != null && other.Item == null)
			{
				return false;
			}

			// Item equality is left to the item's own Equals.
			if (self.Item != null && other.Item != null)
			{
				if (!self.Item.Equals(other.Item))
				{
					return false;
				}
			}

			// Unlike tax rates, a null message or side dish list never matches a non-null one,
			// even an empty one.
			if (self.CookingMessages == null && other.CookingMessages != null)
			{
				return false;
			}

			if (self.CookingMessages != null && other.CookingMessages == null)
			{
				return false;
			}

			if (self.SideDishes != null && other.SideDishes == null)
			{
				return false;
			}

			if (self.SideDishes == null && other.SideDishes != null)
			{
				return false;
			}

			// Messages compare by ID in order and side dishes by PositionText in order, through
			// the list classes' own Equals overloads.
			if (self.CookingMessages != null && other.CookingMessages != null)
			{
				if (!self.CookingMessages.Equals(other.CookingMessages))
				{
					return false;
				}
			}

			if (self.SideDishes != null && other.SideDishes != null)
			{
				if (!self.SideDishes.Equals(other.SideDishes))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// The product is computed without rounding, e.g. 2.5 times 3.99 gives 9.975, and passed
		/// both to Amount and to the tax list under pTaxID. Existing Taxrates entries are kept, so
		/// the amount goes through AddOrAggregateByTaxID alongside them.
		/// </summary>
		public void SetPrice(decimal pMultiplier, decimal pSingleItemPrice, int pTaxID)
		{
			Multiplier = pMultiplier;
			UnitPrice = pSingleItemPrice;
			var amount = pMultiplier * pSingleItemPrice;
			Amount = amount;
			if (Taxrates == null)
			{
				Taxrates = new TaxrateList();
			}
			Taxrates.AddOrAggregateByTaxID(amount, pTaxID);
		}

		/// <summary>
		/// When Item is null or not a Plu, nothing changes. Otherwise BelongsToDepartment is
		/// replaced by a new Department built from the ID and name.
		/// </summary>
		public void SetBelongsToDepartment(int pDepartmentID, string pDepartmentName)
		{
			Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Plu.Plu plu = Item as Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Plu.Plu;

			if (plu != null)
			{
				plu.BelongsToDepartment = new Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department.Department(pDepartmentID, pDepartmentName);
			}
		}
	}
}
