/*
 * Holds number-handling switches as enum properties, each layered over an int property that
 * carries the stored value: decimal point position and symbol, division, currency, unit price and
 * multiplication symbols, and fraction and European rounding settings. The copy constructor and
 * the equality check both cover all nine settings. A setting added to one must be added to the
 * other, or copies would compare unequal, or objects that differ would compare equal.
 */
using System;
using static MiriRex.Enum.ECRConfigurationSwitches;

namespace MiriRex.DTO.Configuration.System
{
    public class NumberHandlingSettingsDTO : IEquatable<NumberHandlingSettingsDTO>
    {
        #region Constructors

        public NumberHandlingSettingsDTO()
        {
        }

        /// <summary>
        /// A null source returns early and leaves all nine ints at 0; otherwise each setting is
        /// copied through its enum property, whose setter writes the matching AsInt value.
        /// </summary>
        public NumberHandlingSettingsDTO(NumberHandlingSettingsDTO pNumberHandlingSettings)
        {
            if (pNumberHandlingSettings == null)
                return;

            this.DecimalPointPosition = pNumberHandlingSettings.DecimalPointPosition;
            this.DecimalPointSymbol = pNumberHandlingSettings.DecimalPointSymbol;
            this.AmountDevisionSymbol = pNumberHandlingSettings.AmountDevisionSymbol;
            this.CurrencySymbol = pNumberHandlingSettings.CurrencySymbol;
            this.UnitPriceSymbol = pNumberHandlingSettings.UnitPriceSymbol;
            this.MultiplicationSymbol = pNumberHandlingSettings.MultiplicationSymbol;

            this.FractionRoundingMode = pNumberHandlingSettings.FractionRoundingMode;
            this.EuropeanRoundingEffect = pNumberHandlingSettings.EuropeanRoundingEffect;
            this.EuropeanRoundingMode = pNumberHandlingSettings.EuropeanRoundingMode;
        }

        #endregion

        #region Properties

        /// <summary>
        /// DecimalPointPosition and this int are two views of one value, and they stay in step
        /// because the enum property keeps no storage of its own.
        /// </summary>
        public int DecimalPointPositionAsInt { get; set; }

        /// <summary>
        /// Casting does not validate, so setting DecimalPointPositionAsInt to 7 makes this getter
        /// return (DecimalPointPosition)7 whether or not the enum names 7.
        /// </summary>
        public DecimalPointPosition DecimalPointPosition
        {
            get
            {
                return (DecimalPointPosition)DecimalPointPositionAsInt;
            }
            set
            {
                DecimalPointPositionAsInt = (int)value;
            }
        }

        public int DecimalPointSymbolAsInt { get; set; }

        public DecimalPointSymbol DecimalPointSymbol
        {
            get
            {
                return (DecimalPointSymbol)DecimalPointSymbolAsInt;
            }
            set
            {
                DecimalPointSymbolAsInt = (int)value;
            }
        }

        public int AmountDevisionSymbolAsInt { get; set; }

        public DivisionSymbol AmountDevisionSymbol
        {
            get
            {
                return (DivisionSymbol)AmountDevisionSymbolAsInt;
            }
            set
            {
                AmountDevisionSymbolAsInt = (int)value;
            }
        }

        public int CurrencySymbolAsInt { get; set; }

        public CurrencySymbol CurrencySymbol
        {
            get
            {
                return (CurrencySymbol)CurrencySymbolAsInt;
            }
            set
            {
                CurrencySymbolAsInt = (int)value;
            }
        }

        public int UnitPriceSymbolAsInt { get; set; }

        public UnitPriceSymbol UnitPriceSymbol
        {
            get
            {
                return (UnitPriceSymbol)UnitPriceSymbolAsInt;
            }
            set
            {
                UnitPriceSymbolAsInt = (int)value;
            }
        }

        public int MultiplicationSymbolAsInt { get; set; }

        public MultiplicationSymbol MultiplicationSymbol
        {
            get
            {
                return (MultiplicationSymbol)MultiplicationSymbolAsInt;
            }
            set
            {
                MultiplicationSymbolAsInt = (int)value;
            }
        }

        public int FractionRoundingModeAsInt { get; set; }

        public FractionRoundingMode FractionRoundingMode
        {
            get
            {
                return (FractionRoundingMode)FractionRoundingModeAsInt;
            }
            set
            {
                FractionRoundingModeAsInt = (int)value;
            }
        }

        public int EuropeanRoundingModeAsInt { get; set; }

        public EuropeanRoundingMode EuropeanRoundingMode
        {
            get
            {
                return (EuropeanRoundingMode)EuropeanRoundingModeAsInt;
            }
            set
            {
                EuropeanRoundingModeAsInt = (int)value;
            }
        }

        /// <summary>
        /// This is declared after EuropeanRoundingMode, while the copy constructor and equality
        /// check handle EuropeanRoundingEffect first; the order matters to neither of them.
        /// </summary>
        public int EuropeanRoundingEffectAsInt { get; set; }
        public EuropeanRoundingEffect EuropeanRoundingEffect
        {
            get
            {
                return (EuropeanRoundingEffect)EuropeanRoundingEffectAsInt;
            }
            set
            {
                EuropeanRoundingEffectAsInt = (int)value;
            }
        }

        #endregion

        #region IEquatable<NumberHandlingSettingsDTO> Members

        /// <summary>
        /// As an explicit interface implementation, this is reached only through an
        /// IEquatable&lt;NumberHandlingSettingsDTO&gt; reference, such as
        /// EqualityComparer&lt;T&gt;.Default or List.Contains. A call a.Equals(b) on the class type
        /// binds to object.Equals, which compares references because that method is not overridden
        /// here.
        /// </summary>
        bool IEquatable<NumberHandlingSettingsDTO>.Equals(NumberHandlingSettingsDTO pOther)
        {
            // A null other is never equal; comparisons go through the enum properties, so two
            // objects are equal exactly when all nine backing ints match.
            if (pOther == null)
                return false;

            // Returns false at the first differing setting, checked in the same order the copy
            // constructor assigns them.
            if (this.DecimalPointPosition != pOther.DecimalPointPosition)
                return false;
            if (this.DecimalPointSymbol != pOther.DecimalPointSymbol)
                return false;
            if (this.AmountDevisionSymbol != pOther.AmountDevisionSymbol)
                return false;
            if (this.CurrencySymbol != pOther.CurrencySymbol)
                return false;
            if (this.UnitPriceSymbol != pOther.UnitPriceSymbol)
                return false;
            if (this.MultiplicationSymbol != pOther.MultiplicationSymbol)
                return false;
            if (this.FractionRoundingMode != pOther.FractionRoundingMode)
                return false;
            if (this.EuropeanRoundingEffect != pOther.EuropeanRoundingEffect)
                return false;
            if (this.EuropeanRoundingMode != pOther.EuropeanRoundingMode)
                return false;

            return true;
        }

        #endregion
    }
}
