/*
 * Holds the lists of plus/minus keys and percent keys, plus an ID.
 */
using System.Collections.Generic;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class ChargeDiscountKeySettingsDTO
    {
        public ChargeDiscountKeySettingsDTO()
        {
            
        }

        /// <summary>
        /// Builds new lists and adds the source's elements to them, so later adds or removals on
        /// either object leave the other's lists unchanged. The ID is not copied and stays 0. The
        /// source and both of its lists must be non-null.
        /// </summary>
        public ChargeDiscountKeySettingsDTO(ChargeDiscountKeySettingsDTO pDto)
        {
            PlusMinusKeys = new List<PlusMinusKeySettingDTO>();
            foreach (var plusMinusKeySettingDTO in pDto.PlusMinusKeys)
            {
                PlusMinusKeys.Add(plusMinusKeySettingDTO);
            }

            PercentKeys = new List<PercentKeyDTO>();
            foreach (var percentKeyDTO in pDto.PercentKeys)
            {
                PercentKeys.Add(percentKeyDTO);
            }
        }

        public long ID { get; set; }
        public List<PlusMinusKeySettingDTO> PlusMinusKeys { get; set; } 
        public List<PercentKeyDTO> PercentKeys { get; set; } 
  
    }
}
