/*
 * Holds date, month and time display formats as enum-typed properties, each backed by a plain int
 * property that holds the actual stored value; the copy constructor duplicates all three.
 */
using static MiriRex.Enum.ECRConfigurationSwitches;

namespace MiriRex.DTO.Configuration.System
{
    public class DateTimeFormatSettingDTO
    {
        #region Constructors

        public DateTimeFormatSettingDTO()
        { }

        /// <summary>
        /// A null source returns early and leaves every backing int at 0, the same state the
        /// parameterless constructor gives.
        /// </summary>
        public DateTimeFormatSettingDTO(DateTimeFormatSettingDTO pDateTimeFormatSetting)
        {
            if (pDateTimeFormatSetting == null)
                return;

            this.DateFormat = pDateTimeFormatSetting.DateFormat;
            this.MonthFormat = pDateTimeFormatSetting.MonthFormat;
            this.TimeFormat = pDateTimeFormatSetting.TimeFormat;
        }

        #endregion

        #region Properties

        public int DateFormatAsInt { get; set; }

        /// <summary>
        /// The cast neither checks nor maps values, so any int stored in DateFormatAsInt comes back
        /// unchanged, even one outside the enum's named members.
        /// </summary>
        public DateFormat DateFormat
        {
            get
            {
                return (DateFormat)DateFormatAsInt;
            }
            set
            {
                DateFormatAsInt = (int)value;
            }
        }

        public int MonthFormatAsInt { get; set; }

        public MonthFormat MonthFormat
        {
            get
            {
                return (MonthFormat)MonthFormatAsInt;
            }
            set
            {
                MonthFormatAsInt = (int)value;
            }
        }

        public int TimeFormatAsint { get; set; }

        public TimeFormat TimeFormat 
        {
            get
            {
                return (TimeFormat)TimeFormatAsint;
            }
            set
            {
                TimeFormatAsint = (int)value ;
            }
        }

        #endregion
    }
}
