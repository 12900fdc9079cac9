/*
 * Holds the clerk settings of a cash register. ClerkSystemConfiguration keeps six switches: five
 * are stored as public int properties with enum-typed views over them, and one is kept in a
 * private field. ECRClerkConfiguration groups a named, optionally timestamped list of ClerkDTO
 * entries with such settings under a database ID. Both classes have a copy constructor that
 * returns at once when given null, which leaves every value at its default. The clerk copy builds
 * each new ClerkDTO with the new configuration as its second argument, so the copies are tied to
 * the new object rather than the source.
 */
using log4net;
using MiriRex.Helper;
using System;

namespace MiriRex.DTO.Configuration.Clerk
{
    public class ClerkSystemConfiguration
    {
        public ClerkSystemConfiguration()
        {
        }

        public ClerkSystemConfiguration(ClerkSystemConfiguration pOther)
        {
            if (pOther == null)
            {
                return;
            }

            // All six switches are copied.
            ClerkChangeSetting = pOther.ClerkChangeSetting;
            ClerkSystemActivity = pOther.ClerkSystemActivity;
            ClerkEntryType = pOther.ClerkEntryType;
            LoginEachTransaction = pOther.LoginEachTransaction;
            AutoSignOff = pOther.AutoSignOff;
            SecurityCodeCompulsory = pOther.SecurityCodeCompulsory;
        }

        /// <summary>
        /// The int property holds the stored value, and the enum property beside it only casts to
        /// and from that int, so setting either one changes both. Any int survives the round trip,
        /// even one no enum member names: storing 99 makes the getter return (ActiveInactive)99.
        /// </summary>
        public int ClerkSystemActivityAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive ClerkSystemActivity { get { return (MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive)ClerkSystemActivityAsInt; } set { ClerkSystemActivityAsInt = (int)value; } }


        public int ClerkEntryTypeAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.EntryType ClerkEntryType { get { return (MiriRex.Enum.ECRConfigurationSwitches.EntryType)ClerkEntryTypeAsInt; } set { ClerkEntryTypeAsInt = (int)value; } }


        public int ClerkChangeSettingAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.ClerkChangeSetting ClerkChangeSetting { get { return (MiriRex.Enum.ECRConfigurationSwitches.ClerkChangeSetting)ClerkChangeSettingAsInt; } set { ClerkChangeSettingAsInt = (int)value; } }



        public int LoginEachTransactionAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.YesNo LoginEachTransaction { get { return (MiriRex.Enum.ECRConfigurationSwitches.YesNo)LoginEachTransactionAsInt; } set { LoginEachTransactionAsInt = (int)value; } }


        public int AutoSignOffAsInt { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.YesNo AutoSignOff { get { return (MiriRex.Enum.ECRConfigurationSwitches.YesNo)AutoSignOffAsInt; } set { AutoSignOffAsInt = (int)value; } }

        /// <summary>
        /// Unlike the other five switches, this one lives in a private field, so no public int view
        /// of it exists.
        /// </summary>
        private int mSecurityCodeCompulsory;
        public MiriRex.Enum.ECRConfigurationSwitches.YesNo SecurityCodeCompulsory { get { return (MiriRex.Enum.ECRConfigurationSwitches.YesNo)(mSecurityCodeCompulsory); } set { mSecurityCodeCompulsory = (int)value; } }
    }

    public class ECRClerkConfiguration
    {
        public ECRClerkConfiguration()
        { }

        /// <summary>
        /// A null source leaves Clerks null, while any copied configuration ends up with a non-null
        /// list.
        /// </summary>
        public ECRClerkConfiguration(ECRClerkConfiguration pConf)
        {
            if (pConf == null)
            {
                return;
            }

            ConfigurationName = pConf.ConfigurationName;
            // After a copy, Clerks is always a fresh list, and it is empty when the source list is
            // null, so adding to or removing from the copy never touches the source list.
            Clerks = new global::System.Collections.Generic.List<ClerkDTO>();
            if (pConf.Clerks != null)
            {
                foreach (ClerkDTO preset in pConf.Clerks)
                {
                    this.Clerks.Add(new ClerkDTO(preset, this));
                }
            }

            DateTime = pConf.DateTime;
            IsCurrentConfiguration = pConf.IsCurrentConfiguration;
            ID = pConf.ID;
        }

        public long ID { get; set; }
        public DateTime? DateTime { get; set; }
        public string ConfigurationName { get; set; }
        public ClerkSystemConfiguration ClerkSystemSettings { get; set; }
        public global::System.Collections.Generic.List<ClerkDTO> Clerks { get; set; }
        public bool IsCurrentConfiguration { get; set; }

        /// <summary>
        /// The clerk count falls back to 0 when Clerks is null. For example, a configuration named
        /// "Morning" with three clerks gives "Morning amount 3", and a null or empty name with no
        /// list gives "no name. amount 0".
        /// </summary>
        public override string ToString()
        {
            int amoutn = 0;
            if (Clerks != null)
            {
                amoutn = Clerks.Count;
            }

            if (!string.IsNullOrEmpty(ConfigurationName))
            {
                return ConfigurationName + " amount " + amoutn.ToString();
            }

            return "no name. amount " + amoutn.ToString();
        }

    }
}
