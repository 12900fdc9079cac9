/*
 * A taxable item position for a PLU sale, with optional cooking messages, side dishes and a group
 * assignment. SetPrice fills the multiplier, unit price, amount and tax from a quantity and a
 * price. The copy constructor gives the copy its own lists, but those lists still hold the same
 * message and side-dish objects. Equals checks text, amount, taxes, item, cooking messages and
 * side dishes in that order and stops at the first difference.
 */
using System;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu.CookingMessage;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu.Sidedish;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu
{
    [Serializable]
    public class PluPosition : ATaxableItemPosition
    {
        public CookingMessageList CookingMessages { get; set; }

        public SideDishPositionList SideDishes { get; set; }

        /// <summary>
        /// Set through SetBelongsToDepartment, which takes an int department ID and widens it to
        /// long.
        /// </summary>
        public long BelongsToGroupID { get; set; }

        public string BelongsToGroupName { get; set; }

        /// <summary>
        /// Reads pModel's lists directly, so pModel must not be null. Each list is rebuilt only
        /// when the source has one, so a null list stays null in the copy.
        /// </summary>
        public PluPosition(PluPosition pModel) : base(pModel)
        {
            if (pModel.CookingMessages != null)
            {
                CookingMessages = new CookingMessageList();

                foreach (CookingMessage.CookingMessage cookingMessage in pModel.CookingMessages)
                {
                    // The entries are not cloned: editing a message through the copy also edits it
                    // in pModel, while adding or removing entries does not.
                    CookingMessages.Add(cookingMessage);
                }
            }

            if (pModel.SideDishes != null)
            {
                SideDishes = new SideDishPositionList();
                foreach (var model in pModel.SideDishes)
                {
                    SideDishes.Add(model);
                }
            }

            if (pModel.Taxrates != null)
            {
                // Goes through the TaxrateList copy constructor, so the copy holds a separate tax
                // list object.
                Taxrates = new TaxrateList(pModel.Taxrates);
            }
        }

        public PluPosition()
        {

        }

        /// <summary>
        /// Appends the item's string form and two "\n\r" pairs to the base text; a null Item adds
        /// nothing.
        /// </summary>
        public override string ToString()
        {
            var baseMessage = base.ToString();
            baseMessage += Item;
            baseMessage += "\n\r";
            baseMessage += "\n\r";

            return baseMessage;
        }

        /// <summary>
        /// An overload, not an override, so a call through a variable typed as a base position does
        /// not reach it. Example: with everything else equal, lines with Amount 3.00 and 6.00 match
        /// only when pIgnoreAmount is true.
        /// </summary>
        public bool Equals(PluPosition pOther, bool pIgnoreAmount = false)
        {
            PluPosition other = pOther;
            PluPosition compare = this;

            if (compare.PositionText != other.PositionText)
            {
                return false;
            }

            if (pIgnoreAmount == false)
            {
                if (compare.Amount != other.Amount)
                {
                    return false;
                }
            }

            // A null tax list and an empty one count as equal: a list with entries against a null
            // or empty list fails.
            if ((compare.Taxrates != null) && (compare.Taxrates.Count > 0) && ((other.Taxrates == null) || (other.Taxrates.Count == 0)))
            {
                return false;
            }

            if ((compare.Taxrates == null) && (other.Taxrates != null) && (other.Taxrates.Count > 0))
            {
                return false;
            }

            // When the other list is empty, the tax check is skipped; a filled list on this side
            // has already failed above.
            if ((compare.Taxrates != null) && (other.Taxrates != null) && (other.Taxrates.Count > 0))
            {
                if (other.Taxrates.Equals(compare.Taxrates) == false)
                {
                    return false;
                }
            }

            // Once both items are set, they are compared with the item's own Equals; one null and
            // one set is a mismatch.
            if ((compare.Item == null) && (other.Item != null))
            {
                return false;
            }

            if ((compare.Item != null) && (other.Item == null))
            {
                return false;
            }

            if ((compare.Item != null) && (other.Item != null))
            {
                if (compare.Item.Equals(other.Item) == false)
                {
                    return false;
                }
            }

            // Unlike the tax lists, a null message or side-dish list against an empty one is a
            // mismatch. When both lists exist, messages match by ID and side dishes by
            // PositionText, index by index.
            if ((compare.CookingMessages == null) && (other.CookingMessages != null))
            {
                return false;
            }

            if ((compare.CookingMessages != null) && (other.CookingMessages == null))
            {
                return false;
            }

            if ((compare.SideDishes != null) && (other.SideDishes == null))
            {
                return false;
            }

            if ((compare.SideDishes == null) && (other.SideDishes != null))
            {
                return false;
            }


            if ((compare.CookingMessages != null) && (other.CookingMessages != null))
            {
                if (compare.CookingMessages.Equals(other.CookingMessages) == false)
                {
                    return false;
                }
            }

            if ((compare.SideDishes != null) && (other.SideDishes != null))
            {
                if (compare.SideDishes.Equals(other.SideDishes) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Amount is overwritten on each call, but the tax list is not cleared before the amount is
        /// added under pTaxID. Example: pMultiplier 3 and pSingleItemPrice 2.50 give Amount 7.50,
        /// which goes to the tax entry for pTaxID.
        /// </summary>
        public void SetPrice(decimal pMultiplier, decimal pSingleItemPrice, int pTaxID)
        {
            Multiplier = pMultiplier;
            UnitPrice = pSingleItemPrice;

            decimal amount = pMultiplier * pSingleItemPrice;
            Amount = amount;

            if (Taxrates == null)
            {
                Taxrates = new TaxrateList();
            }

            Taxrates.AddOrAggregateByTaxID(amount, pTaxID);
        }

        public void SetBelongsToDepartment(int pDepartmentID, string pDepartmentName)
        {
            BelongsToGroupID = pDepartmentID;
            BelongsToGroupName = pDepartmentName;
        }
    }
}
