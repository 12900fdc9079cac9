/*
 * Holds a plus/minus key's sign, Halo setting and amount, with the sign and Halo stored as ints
 * behind enum-typed properties.
 */
namespace MiriRex.DTO.ConfigurationTypes
{
    public class PlusMinusKeySettingDTO
    {
        /// <summary>
        /// The source must not be null: it is read unchecked, so a null argument throws
        /// NullReferenceException.
        /// </summary>
        public PlusMinusKeySettingDTO(PlusMinusKeySettingDTO pDto)
        {
            Sign = pDto.Sign;
            Halo = pDto.Halo;
            Amount = pDto.Amount;
        }

        public PlusMinusKeySettingDTO()
        {
        }

        public int SignAsInt { get; set; }
        public Enum.ECRConfigurationSwitches.PlusMinus Sign
        {
            get { return (Enum.ECRConfigurationSwitches.PlusMinus)SignAsInt; }
            set { SignAsInt = (int)value; }
        }

        public int HaloAsInt { get; set; }
        public Enum.ECRConfigurationSwitches.Halo Halo
        {
            get { return (Enum.ECRConfigurationSwitches.Halo)HaloAsInt; }
            set { HaloAsInt = (int)value; }
        }

        public int Amount { get; set; }
    }
}
