/*
 * Holds a percent key's sign, stored as an int behind the PlusMinus property, plus two plain int
 * rates whose units the code does not fix.
 */
using static MiriRex.Enum.ECRConfigurationSwitches;

namespace MiriRex.DTO.Configuration.System
{
    public class PercentKeyDTO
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

        public int PresetRate { get; set; }

        public int LimitRate { get; set; }
    }
}
