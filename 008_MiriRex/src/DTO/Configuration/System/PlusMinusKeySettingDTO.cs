/*
 * Holds a plus/minus key setting: sign and Halo as enum properties over stored ints, plus an int
 * Amount.
 */
using static MiriRex.Enum.ECRConfigurationSwitches;

namespace MiriRex.DTO.Configuration.System
{
    public class PlusMinusKeySettingDTO
    {
        public int SignAsInt { get; set; }

        public PlusMinus Sign
        {
            get
            {
                return (PlusMinus)SignAsInt;
            }
            set
            {
                SignAsInt = (int)value;
            }
        }

        /// <summary>
        /// No constructor sets values, so a new object has HaloAsInt 0, and Halo reads as whatever
        /// the enum maps to 0.
        /// </summary>
        public int HaloAsInt { get; set; }

        public Halo Halo
        {
            get
            {
                return (Halo)HaloAsInt;
            }
            set
            {
                HaloAsInt = (int)value;
            }
        }

        public int Amount { get; set; }
    }
}
