/*
 * Serial-port device assignments, each an enum view over an int, with a copy constructor that
 * carries over only the two general port settings.
 */
using MiriRex.Enum;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class ComPortSettingsDTO
    {
        public ComPortSettingsDTO()
        {

        }

        /// <summary>
        /// Only Com1 and Com2 are copied; the two device-specific settings keep their default value
        /// of 0.
        /// </summary>
        public ComPortSettingsDTO(ComPortSettingsDTO pOther)
        {
            Com1 = pOther.Com1;
            Com2 = pOther.Com2;
        }

        public int ComportDevice1280AsInt { get; set; }

        public ECRConfigurationSwitches.ComportDevice1280 ComportDevice1280
        {
            get { return (ECRConfigurationSwitches.ComportDevice1280) ComportDevice1280AsInt; }
            set { ComportDevice1280AsInt = (int) value; }
        }

        /// <summary>
        /// Unlike the other settings, this value has only a private field, so it can be read or set
        /// only through the enum property.
        /// </summary>
        private int mComportDevice1810AsInt;

        public ECRConfigurationSwitches.ComportDevice1810 ComportDevice1810
        {
            get { return (ECRConfigurationSwitches.ComportDevice1810) mComportDevice1810AsInt; }
            set { mComportDevice1810AsInt = (int) value; }
        }

        /// <summary>
        /// Com1 and Com2 use the same ComportDevice enum, with separate int storage each.
        /// </summary>
        public int Com1AsInt { get; set; }

        public ECRConfigurationSwitches.ComportDevice Com1
        {
            get { return (ECRConfigurationSwitches.ComportDevice) Com1AsInt; }
            set { Com1AsInt = (int) value; }
        }

        public int Com2AsInt { get; set; }

        public ECRConfigurationSwitches.ComportDevice Com2
        {
            get { return (ECRConfigurationSwitches.ComportDevice) Com2AsInt; }
            set { Com2AsInt = (int) value; }
        }
    }
}
