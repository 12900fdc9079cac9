/*
 * One denomination of a currency: its single-unit value, cash unit type, name and icon, with a
 * protected copy constructor for derived unit types.
 */
namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . Currency . General . Unit
{
    [System.Serializable]
    public class CurrencyUnit
    {
        public CurrencyUnit ( )
        { }
        /// <summary>
        /// Copies all four properties; a null unit throws.
        /// </summary>
        protected CurrencyUnit ( CurrencyUnit unit )
        {
            SingleUnitValue = unit . SingleUnitValue;
            UnitType = unit . UnitType;
            Name = unit . Name;
            Icon = unit . Icon;
        }

        public decimal SingleUnitValue
        {
            get;
            set;
        }

        public CashUnitType UnitType
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }
        public string Icon
        {
            get;
            set;
        }

    }
}
