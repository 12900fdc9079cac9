/*
 * One cash denomination of a currency: value, type, name and icon.
 */
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Unit
{
    [Serializable]
    public class CurrencyUnit
    {
        public CurrencyUnit()
        {
        }

        /// <summary>
        /// Protected, so only derived classes such as CountableCurrencyUnit can copy a unit.
        /// </summary>
        protected CurrencyUnit(CurrencyUnit unit)
        {
            SingleUnitValue = unit.SingleUnitValue;
            UnitType = unit.UnitType;
            Name = unit.Name;
            Icon = unit.Icon;
        }

        public decimal SingleUnitValue { get; set; }
        public CashUnitType UnitType { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
    }
}
