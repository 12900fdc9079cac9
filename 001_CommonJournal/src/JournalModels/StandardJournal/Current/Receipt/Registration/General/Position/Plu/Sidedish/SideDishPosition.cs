/*
 * A taxable side-dish line. Its Equals overload treats two side dishes as equal when their
 * PositionText matches, ignoring amount, taxes and item, and a null argument gives false.
 */
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu.Sidedish
{
    [Serializable]
    public class SideDishPosition : ATaxableItemPosition
    {
        public bool Equals(SideDishPosition pOther)
        {
            if (pOther == null)
            {
                return false;
            }

            if (pOther.PositionText != PositionText)
            {
                return false;
            }

            return true;
        }
    }
}
