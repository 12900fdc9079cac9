/*
 * Holds foreign currency settings: a list of currencies plus a calculation mode stored as an int
 * with an enum view. Each ForeignCurrencyConfig carries IDs, a name, an integer rate and two
 * decimal-point values. It also has a copy constructor and field-by-field equality.
 */
using System;
using System.Collections.Generic;
using MiriRex.Enum;

namespace MiriRex.DTO.Configuration.System.ForeignCurrencies
{
    [Serializable]
    public class ForeignCurrencyConfiguration
    {
        #region Properties

        public ForeignCurrencyList Currencies { get; set; }

        public int ForeignCurrencyCalculationModeAsInt { get; set; }
        public ECRConfigurationSwitches.CalculationMode ForeignCurrencyCalculationMode
        {
            get
            {
                // The cast accepts any integer, so an undefined value reads back as that number
                // rather than failing.
                return (ECRConfigurationSwitches.CalculationMode) ForeignCurrencyCalculationModeAsInt;
            }
            set
            {
                ForeignCurrencyCalculationModeAsInt = (int) value;
            }
        }

        #endregion
    }

    public class ForeignCurrencyList : List<ForeignCurrencyConfig>
    {
    }

    public class ForeignCurrencyConfig : IEquatable<ForeignCurrencyConfig>
    {
        #region Constructor

        public ForeignCurrencyConfig()
        {
        }

        public ForeignCurrencyConfig(ForeignCurrencyConfig pOther)
        {
            // A null source leaves every property at its default.
            if (pOther == null)
            {
                return;
            }

            // Copies five values; ID is not taken over and stays zero.
            ForeignCurrencyID        = pOther.ForeignCurrencyID;
            Name                     = pOther.Name;
            Rate                     = pOther.Rate;
            DecimalPointCurrency     = pOther.DecimalPointCurrency;
            DecimalPointReturn       = pOther.DecimalPointReturn;
        }

        #endregion

        #region Properties

        public long ID { get; set; }
        public int ForeignCurrencyID { get; set; }
        public string Name { get; set; }
        public int Rate { get; set; }
        public int DecimalPointReturn { get; set; }
        public int DecimalPointCurrency { get; set; }

        #endregion

        #region IEquatable<ForeignCurrencyConfig>

        /// <summary>
        /// Returns true only when all six properties match, ID included, and returns false for a
        /// null pOther. The first property that differs ends the check. Because the class
        /// implements IEquatable, List&lt;T&gt;.Contains and IndexOf use this method.
        /// </summary>
        public bool Equals(ForeignCurrencyConfig pOther)
        {
            if (pOther == null)
            {
                return false;
            }
            if (Name != pOther.Name)
            {
                return false;
            }
            if (DecimalPointCurrency != pOther.DecimalPointCurrency)
            {
                return false;
            }
            if (DecimalPointReturn != pOther.DecimalPointReturn)
            {
                return false;
            }
            if (ForeignCurrencyID != pOther.ForeignCurrencyID)
            {
                return false;
            }
            if (ID != pOther.ID)
            {
                return false;
            }
            if (Rate != pOther.Rate)
            {
                return false;
            }

            return true;
        }


        #endregion
    }
} 
