/*
 * Holds one foreign currency's settings: an ID, a currency number, a name, a rate and two
 * decimal-point values. Equals compares all six fields. The copy constructor copies five of them
 * and leaves ID at its default of 0.
 */
using System;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class ForeignCurrencyDTO : IEquatable<ForeignCurrencyDTO>
    {
        public ForeignCurrencyDTO()
        {

        }

        /// <summary>
        /// Because ID is not copied, a copy equals its source only when the source's ID is also 0.
        /// </summary>
        public ForeignCurrencyDTO(ForeignCurrencyDTO pOther)
        {
            if (pOther == null) return;

            this.ForeignCurrencyID = pOther.ForeignCurrencyID;
            this.Name = pOther.Name;
            this.Rate = pOther.Rate;
            this.DecimalPointCurrency = pOther.DecimalPointCurrency;
            this.DecimalPointReturn = pOther.DecimalPointReturn;
        }

        public long ID { get; set; }
        public int ForeignCurrencyID { get; set; }
        public string Name { get; set; }
        public int Rate { get; set; }
        public int DecimalPointReturn { get; set; }
        public int DecimalPointCurrency { get; set; }

        /// <summary>
        /// Returns false for null, then false at the first field that differs. The string Name is
        /// compared by value.
        /// </summary>
        public bool Equals(ForeignCurrencyDTO pOther)
        {
            if (pOther == null) return false;
            if (this.Name != pOther.Name) return false;
            if (this.DecimalPointCurrency != pOther.DecimalPointCurrency) return false;
            if (this.DecimalPointReturn != pOther.DecimalPointReturn) return false;
            if (this.ForeignCurrencyID != pOther.ForeignCurrencyID) return false;
            if (this.ID != pOther.ID) return false;
            if (this.Rate != pOther.Rate) return false;

            return true;
        }
    }
}
