/*
 * Holds date, month and time display choices, each stored as a plain int behind an enum-typed
 * property that casts to and from it, so the int and the enum always stay in step. The copy
 * constructor copies all three through the enum properties, and a null source leaves every value
 * at zero.
 */
namespace MiriRex.DTO.Configuration
{
    public class DateTimeFormatSettingDTO
    {
        public DateTimeFormatSettingDTO()
        {
        }

        public DateTimeFormatSettingDTO(DateTimeFormatSettingDTO pDateTimeFormatSetting)
        {
            if (pDateTimeFormatSetting == null)
            {
                return;
            }

            DateFormat = pDateTimeFormatSetting.DateFormat;
            MonthFormat = pDateTimeFormatSetting.MonthFormat;
            TimeFormat = pDateTimeFormatSetting.TimeFormat;
        }

        public int DateFormatAsInt { get; set; }
        public Enum.ECRConfigurationSwitches.DateFormat DateFormat
        {
            get { return (Enum.ECRConfigurationSwitches.DateFormat)DateFormatAsInt; }
            set { DateFormatAsInt = (int)value; }
        }

        public int MonthFormatAsInt { get; set; }
        public Enum.ECRConfigurationSwitches.MonthFormat MonthFormat
        {
            get { return (Enum.ECRConfigurationSwitches.MonthFormat)MonthFormatAsInt; }
            set { MonthFormatAsInt = (int)value; }
        }

        /// <summary>
        /// Backing int for TimeFormat: any int is accepted, and the getter casts it back unchecked.
        /// </summary>
        public int TimeFormatAsint { get; set; }
        public Enum.ECRConfigurationSwitches.TimeFormat TimeFormat
        {
            get { return (Enum.ECRConfigurationSwitches.TimeFormat)TimeFormatAsint; }
            set { TimeFormatAsint = (int)value; }
        }
    }
}
