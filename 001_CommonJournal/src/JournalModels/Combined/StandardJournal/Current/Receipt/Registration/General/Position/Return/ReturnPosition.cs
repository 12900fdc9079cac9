/*
 * A taxable item position for a returned item, shown as "Return: " followed by the item text, or
 * just "Return: " when there is no item.
 */
using System;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Return
{
    [Serializable]
    public class ReturnPosition : ATaxableItemPosition
    {
        #region Life Cycle

        public override string ToString()
        {
            return "Return: " + Item?.ToString();
        }

        #endregion

        public bool Equals(ReturnPosition pOther)
        {
            if (pOther == null)
            {
                return false;
            }

            // Only the text is compared here, and the list methods call the base Equals instead.
            return PositionText == pOther.PositionText;
        }
    }
}
