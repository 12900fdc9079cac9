/*
 * A returned item line. Its ToString shows only "Return: " and the item, without the base text,
 * and its Equals overload compares PositionText alone, giving false for a null argument.
 */
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Return
{
    [Serializable]
    public class ReturnPosition : ATaxableItemPosition
    {
        public override string ToString()
        {
            return "Return: " + Item;
        }

        public bool Equals(ReturnPosition pOther)
        {
            if (pOther == null)
            {
                return false;
            }

            return (PositionText == pOther.PositionText);
        }
    }
}
