using static MiriRex.Enum.ECRConfigurationSwitches;

namespace MiriRex.DTO.Configuration.System
{
    /// <summary>
    /// Half Pint Setting DTO Class
    /// </summary>
    public class HalfPintSettingDTO
    {
        /// <summary>
        /// Constructor Method for HalfPintSettingDTO
        /// </summary>
        public HalfPintSettingDTO() { }

        /// <summary>
        /// Constructor Method for HalfPintSettingDTO
        /// </summary>
        /// <param name="pDto"></param>
        public HalfPintSettingDTO(HalfPintSettingDTO pDto)
        {
            // There is no null check here, unlike the other settings classes; passing null throws
            // NullReferenceException.
            Name = pDto.Name;
            Rate = pDto.Rate;
            // Level is stored as the enum itself, with no integer twin, so it is kept differently
            // from the options in the other settings classes.
            Level = pDto.Level;
        }

        /// <summary>
        /// Holds the setting Name of Half Pint
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Holds the Rate value
        /// </summary>
        public int Rate { get; set; }

        /// <summary>
        /// Holds the Price Level
        /// </summary>
        public PriceLevel Level { get; set; }
    }
}
