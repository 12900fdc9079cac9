/*
 * Holds the COM port device assignments as enum views over int values. The copy constructor reads
 * Com1 and Com2 from a source that must not be null.
 */
using log4net;
using MiriRex.Helper;
using System;

namespace MiriRex.DTO.Configuration.System
{
    public class ComPortSettingsDTO
    {
        public ComPortSettingsDTO()
        {
        }

        public ComPortSettingsDTO(ComPortSettingsDTO pOther)
        {
            this.Com1 = pOther.Com1;
            this.Com2 = pOther.Com2;
        }

        public int ComportDevice1280AsInt { get; set; }
        public  MiriRex.Enum.ECRConfigurationSwitches.ComportDevice1280 ComportDevice1280 { get { return (MiriRex.Enum.ECRConfigurationSwitches.ComportDevice1280)ComportDevice1280AsInt; } set { ComportDevice1280AsInt = (int)value; } }


        /// <summary>
        /// The 1810 device value is kept in a private field, so unlike the 1280 value it has no
        /// public int view.
        /// </summary>
        private int mComportDevice1810AsInt;
        public  MiriRex.Enum.ECRConfigurationSwitches.ComportDevice1810 ComportDevice1810 { get { return (MiriRex.Enum.ECRConfigurationSwitches.ComportDevice1810)(mComportDevice1810AsInt); } set { mComportDevice1810AsInt = (int)value; } }


        /// <summary>
        /// Com1 and Com2 share the ComportDevice enum but keep separate backing ints.
        /// </summary>
        public int Com1AsInt { get; set; }
        public  MiriRex.Enum.ECRConfigurationSwitches.ComportDevice Com1 { get { return (MiriRex.Enum.ECRConfigurationSwitches.ComportDevice)Com1AsInt; } set { Com1AsInt = (int)value; } }


        public int Com2AsInt { get; set; }
        public  MiriRex.Enum.ECRConfigurationSwitches.ComportDevice Com2 { get { return (MiriRex.Enum.ECRConfigurationSwitches.ComportDevice)Com2AsInt; } set { Com2AsInt = (int)value; } }

    }
}
