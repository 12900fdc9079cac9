/*
 * Holds a percent key's sign, stored as an int behind the PlusMinus property, and its preset and
 * limit rates. The copy constructor copies all three, and a null source leaves every value at
 * zero.
 */
using static MiriRex.Enum.ECRConfigurationSwitches;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class PercentKeyDTO
    {
        public PercentKeyDTO()
        {
        }
        public PercentKeyDTO(PercentKeyDTO pDto)
        {
            if (pDto == null)
            {
                return;
            }

            Sign = pDto.Sign;
            PresetRate = pDto.PresetRate;
            LimitRate = pDto.LimitRate;
        }

        public int SignAsInt { get; set; }
        public PlusMinus Sign
        {
            get { return (PlusMinus)SignAsInt; }
            set { SignAsInt = (int)value; }
        }

        public int PresetRate { get; set; }
        public int LimitRate { get; set; }
    }
}
