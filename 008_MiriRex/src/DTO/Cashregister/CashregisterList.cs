/*
 * A list of CashRegister objects that can be filled from any read-only collection.
 */
using System.Collections.Generic;

namespace MiriRex.DTO.Cashregister
{
    public class CashregisterList : List<CashRegister>
    {
        #region Constructor
        public CashregisterList(IReadOnlyCollection<CashRegister> pCashregister)
        {
            // A null source gives an empty list; otherwise the same instances are added in
            // enumeration order, not copies.
            if (pCashregister != null)
            {
                foreach (CashRegister cReg in pCashregister)
                {
                    this.Add(cReg);
                }
            }
        }
        public CashregisterList()
        {

        }
        #endregion
    }
}
