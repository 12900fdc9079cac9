/*
 * Clerk-system switches, each kept as an int property with an enum-typed view that casts to and
 * from it. The copy constructor assigns through the enum views, which write the int backers, so
 * all five settings carry over to the new object. Reading a switch through either form returns the
 * same stored value.
 */
using MiriRex.Enum;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class ClerkSystemConfigurationDTO
    {
        public ClerkSystemConfigurationDTO()
        {

        }

        /// <summary>
        /// Copies all five settings; a null source throws NullReferenceException at the first
        /// property read.
        /// </summary>
        public ClerkSystemConfigurationDTO(ClerkSystemConfigurationDTO pDto)
        {
            ClerkChangeSetting = pDto.ClerkChangeSetting;
            ClerkSystemActivity = pDto.ClerkSystemActivity;
            ClerkEntryType = pDto.ClerkEntryType;
            LoginEachTransaction = pDto.LoginEachTransaction;
            AutoSignOff = pDto.AutoSignOff;
        }

        /// <summary>
        /// Setting either ClerkSystemActivity or this int changes both, since the enum property has
        /// no storage of its own.
        /// </summary>
        public int ClerkSystemActivityAsInt { get; set; }

        public ECRConfigurationSwitches.ActiveInactive ClerkSystemActivity
        {
            get { return (ECRConfigurationSwitches.ActiveInactive) ClerkSystemActivityAsInt; }
            set { ClerkSystemActivityAsInt = (int) value; }
        }

        public int ClerkEntryTypeAsInt { get; set; }

        public ECRConfigurationSwitches.EntryType ClerkEntryType
        {
            get { return (ECRConfigurationSwitches.EntryType) ClerkEntryTypeAsInt; }
            set { ClerkEntryTypeAsInt = (int) value; }
        }

        public int ClerkChangeSettingAsInt { get; set; }

        public ECRConfigurationSwitches.ClerkChangeSetting ClerkChangeSetting
        {
            get { return (ECRConfigurationSwitches.ClerkChangeSetting) ClerkChangeSettingAsInt; }
            set { ClerkChangeSettingAsInt = (int) value; }
        }

        /// <summary>
        /// LoginEachTransaction and AutoSignOff share the YesNo enum but are stored independently.
        /// </summary>
        public int LoginEachTransactionAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo LoginEachTransaction
        {
            get { return (ECRConfigurationSwitches.YesNo) LoginEachTransactionAsInt; }
            set { LoginEachTransactionAsInt = (int) value; }
        }

        public int AutoSignOffAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo AutoSignOff
        {
            get { return (ECRConfigurationSwitches.YesNo) AutoSignOffAsInt; }
            set { AutoSignOffAsInt = (int) value; }
        }
    }
}
