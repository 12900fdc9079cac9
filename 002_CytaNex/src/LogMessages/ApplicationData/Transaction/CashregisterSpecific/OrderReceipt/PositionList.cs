/*
 * Holds an ordered list of receipt positions and computes their total as the sum of quantity times
 * unit price. The copy constructor and Add(PositionList) add the same Position objects, so the
 * lists share entries. A null source list is ignored.
 */
using System.Collections.Generic;

namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt
{
    public class PositionList: List<Position>
    {
        public PositionList(PositionList pOther)
        {
            if (pOther != null)
            {
                foreach (Position lPosition in pOther)
                {
                    // Adds the same Position references, so a change to a position is seen in both
                    // lists.
                    Add(lPosition);
                }
            }
        }

        public PositionList()
        {            
        }

        public override string ToString()
        {
            string lResult = "";
            foreach (Position lPosition in this)
            {
                lResult = lResult + lPosition + "\n";
            }
            return lResult;
        }

        public void Add(PositionList pOther)
        {
            if(pOther!=null)
            {
                AddRange(pOther);
            }
        }

        public decimal GetTotalSum()
        {
            decimal lTotal = 0;

            foreach (Position lPosition in this)
            {
                // For example, 2 × 3.50 + 1 × 1.20 gives 8.20.
                lTotal = lTotal + lPosition.Quantity * lPosition.PricePerUnit;
            }

            return lTotal;
        }

        public void Add(decimal pQuantity,string pPositionText, decimal pPricePerUnit)
        {
            Position lPosition = new Position { Quantity = pQuantity, Caption = pPositionText, PricePerUnit = pPricePerUnit };
            Add(lPosition);
        }
    }
}
