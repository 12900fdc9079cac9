/*
 * A list of side dishes with an order-sensitive comparison used by PluPosition.Equals. Two lists
 * match with the same count and, at each index, both entries null or both with the same
 * PositionText.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu.Sidedish
{
    [Serializable]
    public class SideDishPositionList : List<SideDishPosition>
    {
        /// <summary>
        /// Takes a SideDishPositionList, so a plain List argument binds to object.Equals instead. A
        /// null argument returns false.
        /// </summary>
        public bool Equals(SideDishPositionList pOther)
        {
            SideDishPositionList other = pOther;
            SideDishPositionList compare = this;

            if (other == null)
            {
                return false;
            }

            if (other.Count != compare.Count)
            {
                return false;
            }

            for (int i = 0; i < other.Count; i++)
            {
                SideDishPosition otherSideDishPosition = other[i];
                SideDishPosition compareSideDishPosition = compare[i];

                if ((compareSideDishPosition != null) || (otherSideDishPosition != null))
                {
                    //If one is not null by now, return false:
                    if ((otherSideDishPosition == null) && (compareSideDishPosition != null))
                    {
                        return false;
                    }

                    if ((compareSideDishPosition == null) && (otherSideDishPosition != null))
                    {
                        return false;
                    }

                    // Reached only when both entries are non-null; it calls the SideDishPosition
                    // overload, which compares PositionText alone.
                    if (otherSideDishPosition.Equals(compareSideDishPosition) == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
