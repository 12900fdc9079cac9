/*
 * Holds the register's number display and rounding choices: decimal point position and symbol; the
 * division, currency, unit price and multiplication symbols; and fraction and European rounding.
 * Each choice is stored as an int behind an enum-typed property that casts to and from it, so the
 * int is the only storage. The copy constructor and Equals both work through the nine enum
 * properties, which gives the same result as working on the ints.
 */
using System;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class NumberHandlingSettingsDTO : IEquatable<NumberHandlingSettingsDTO>
    {
        public NumberHandlingSettingsDTO()
        {
        }
        public NumberHandlingSettingsDTO(NumberHandlingSettingsDTO pNumberHandlingSettings)
        {
            // A null source leaves all nine ints at zero.
            if (pNumberHandlingSettings == null)
            {
                return;
            }

            // Assigning through the enum properties writes the source's ints unchanged, since each
            // cast is a plain value conversion. For example, a source DecimalPointPositionAsInt of
            // 7 gives 7 in the copy.
            DecimalPointPosition = pNumberHandlingSettings.DecimalPointPosition;
            DecimalPointSymbol = pNumberHandlingSettings.DecimalPointSymbol;
            AmountDevisionSymbol = pNumberHandlingSettings.AmountDevisionSymbol;
            CurrencySymbol = pNumberHandlingSettings.CurrencySymbol;
            UnitPriceSymbol = pNumberHandlingSettings.UnitPriceSymbol;
            MultiplicationSymbol = pNumberHandlingSettings.MultiplicationSymbol;
            FractionRoundingMode = pNumberHandlingSettings.FractionRoundingMode;
            EuropeanRoundingEffect = pNumberHandlingSettings.EuropeanRoundingEffect;
            EuropeanRoundingMode = pNumberHandlingSettings.EuropeanRoundingMode;
        }

        /// <summary>
        /// Each AsInt property is the real storage, and its enum property has none of its own. Any
        /// int is accepted and cast back unchecked, so a value that matches no enum member comes
        /// out of the getter as that raw number.
        /// </summary>
        public int DecimalPointPositionAsInt { get; set; }
        public Enum.ECRConfigurationSwitches.DecimalPointPosition DecimalPointPosition
        {
            get { return (Enum.ECRConfigurationSwitches.DecimalPointPosition)DecimalPointPositionAsInt; }
            set { DecimalPointPositionAsInt = (int)value; }
        }

        public int DecimalPointSymbolAsInt { get; set; }
        public Enum.ECRConfigurationSwitches.DecimalPointSymbol DecimalPointSymbol
        {
            get { return (Enum.ECRConfigurationSwitches.DecimalPointSymbol)DecimalPointSymbolAsInt; }
            set { DecimalPointSymbolAsInt = (int)value; }
        }

        public int AmountDevisionSymbolAsInt { get; set; }
        public Enum.ECRConfigurationSwitches.DivisionSymbol AmountDevisionSymbol
        {
            get { return (Enum.ECRConfigurationSwitches.DivisionSymbol)AmountDevisionSymbolAsInt; }
            set { AmountDevisionSymbolAsInt = (int)value; }
        }

        public int CurrencySymbolAsInt { get; set; }
        public Enum.ECRConfigurationSwitches.CurrencySymbol CurrencySymbol
        {
            get { return (Enum.ECRConfigurationSwitches.CurrencySymbol)CurrencySymbolAsInt; }
            set { CurrencySymbolAsInt = (int)value; }
        }

        public int UnitPriceSymbolAsInt { get; set; }
        public Enum.ECRConfigurationSwitches.UnitPriceSymbol UnitPriceSymbol
        {
            get { return (Enum.ECRConfigurationSwitches.UnitPriceSymbol)UnitPriceSymbolAsInt; }
            set { UnitPriceSymbolAsInt = (int)value; }
        }

        public int MultiplicationSymbolAsInt { get; set; }
        public Enum.ECRConfigurationSwitches.MultiplicationSymbol MultiplicationSymbol
        {
            get { return (Enum.ECRConfigurationSwitches.MultiplicationSymbol)MultiplicationSymbolAsInt; }
            set { MultiplicationSymbolAsInt = (int)value; }
        }

        /// <summary>
        /// FractionRoundingMode and the two European rounding values are separate ints, and nothing
        /// here ties the rounding mode to its effect.
        /// </summary>
        public int FractionRoundingModeAsInt { get; set; }
        public Enum.ECRConfigurationSwitches.FractionRoundingMode FractionRoundingMode
        {
            get { return (Enum.ECRConfigurationSwitches.FractionRoundingMode)FractionRoundingModeAsInt; }
            set { FractionRoundingModeAsInt = (int)value; }
        }

        public int EuropeanRoundingModeAsInt { get; set; }
        public Enum.ECRConfigurationSwitches.EuropeanRoundingMode EuropeanRoundingMode
        {
            get { return (Enum.ECRConfigurationSwitches.EuropeanRoundingMode)EuropeanRoundingModeAsInt; }
            set { EuropeanRoundingModeAsInt = (int)value; }
        }

        public int EuropeanRoundingEffectAsInt { get; set; }
        public Enum.ECRConfigurationSwitches.EuropeanRoundingEffect EuropeanRoundingEffect
        {
            get { return (Enum.ECRConfigurationSwitches.EuropeanRoundingEffect)EuropeanRoundingEffectAsInt; }
            set { EuropeanRoundingEffectAsInt = (int)value; }
        }

        #region IEquatable<NumberHandlingSettingsDTO> Members

        /// <summary>
        /// This is an explicit interface implementation and Equals(object) is not overridden here,
        /// so a.Equals(b) on variables typed as this class calls object.Equals and compares
        /// references. The value comparison runs only through an
        /// IEquatable&lt;NumberHandlingSettingsDTO&gt; reference, such as
        /// EqualityComparer&lt;NumberHandlingSettingsDTO&gt;.Default.
        /// </summary>
        bool IEquatable<NumberHandlingSettingsDTO>.Equals(NumberHandlingSettingsDTO pOther)
        {
            // A null argument is unequal. Each check below compares enum values, which is the same
            // as comparing the backing ints, so equal out-of-range ints still match.
            if (pOther == null)
            {
                return false;
            }

            // DecimalPointSymbol is compared too, so two settings that differ only in it are not
            // equal.
            if (DecimalPointPosition != pOther.DecimalPointPosition)
            {
                return false;
            }

            if (DecimalPointSymbol != pOther.DecimalPointSymbol)
            {
                return false;
            }

            if (AmountDevisionSymbol != pOther.AmountDevisionSymbol)
            {
                return false;
            }

            if (CurrencySymbol != pOther.CurrencySymbol)
            {
                return false;
            }

            if (UnitPriceSymbol != pOther.UnitPriceSymbol)
            {
                return false;
            }

            if (MultiplicationSymbol != pOther.MultiplicationSymbol)
            {
                return false;
            }

            if (FractionRoundingMode != pOther.FractionRoundingMode)
            {
                return false;
            }

            if (EuropeanRoundingEffect != pOther.EuropeanRoundingEffect)
            {
                return false;
            }

            if (EuropeanRoundingMode != pOther.EuropeanRoundingMode)
            {
                return false;
            }

            // Reached only when all nine values match.
            return true;
        }

        #endregion
    }
}
