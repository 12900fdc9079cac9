/*
 * Holds the positions of an order receipt. It can merge the positions of another receipt, total
 * them, and look them up by index. The default constructor starts with an empty list. The copy
 * constructor leaves Positions null when the source or its list is null, so every member checks
 * for null before use.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;

namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt
{
    public class ProcessDataOrderReceipt : CashregisterSpecificWithTotalSum
    {
        public PositionList Positions { get; set; }

        public override void Add(AProcessData pData)
        {
            // Data of any other type is ignored.
            ProcessDataOrderReceipt lOtherOrderReceipt = pData as ProcessDataOrderReceipt;
            if (lOtherOrderReceipt != null)
            {
                if (Positions == null)
                {
                    Positions = new PositionList();
                }
                // This binds to PositionList.Add(PositionList), which appends the other receipt's
                // entries and does nothing when the other list is null.
                Positions.Add( lOtherOrderReceipt.Positions);
            }
        }

        public override string ToString()
        {
            // The base text comes first, followed by each position on its own line.
            string lPositions = base.ToString();
            if (Positions !=null && Positions!=null && Positions.Count >0)
            {
                foreach (Position lPosition in Positions)
                {
                    lPositions = lPositions + "\n" + lPosition;
                }
            }
            return lPositions;
        }
        
        public ProcessDataOrderReceipt(ProcessDataOrderReceipt pOther) : base(pOther)
        {
            if(pOther!=null)
            {
                if (pOther.Positions != null)
                {
                    // The new list shares the source's Position objects.
                    Positions = new PositionList(pOther.Positions);
                }
            }
        }

        public ProcessDataOrderReceipt() : base(null)
        {
            Positions = new PositionList();
        }

        /// <summary>
        /// The total is computed from the positions, and is 0 when Positions is null.
        /// </summary>
        public decimal GetTotalSum()
        {
            if (Positions != null)
            {
                return Positions.GetTotalSum();
            }
            else
            {
                return 0;
            }
        }

        public Position GetPositionByIndex(int pIndex)
        {
            // An index past the end returns null instead of throwing. For example, with 3
            // positions, index 3 gives 2 < 3, so the result is null.
            if (Positions == null || Positions.Count-1 < pIndex)
            {
                return null;
            }

            return Positions[pIndex];            
        }

        public int GetNumberPositions()
        {
            if (Positions != null)
            {
                return Positions.Count;
            }
            else
            {
                return 0;
            }
        }
    }
}
