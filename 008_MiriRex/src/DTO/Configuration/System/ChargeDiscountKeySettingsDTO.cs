/*
 * Groups the settings of the plus/minus keys and the percent keys under an ID. The copy
 * constructor builds new lists that hold the same element objects, so adding or removing in one
 * list leaves the other alone, while edits to an element show in both.
 */
using log4net;
using MiriRex.Helper;
using System.Collections.Generic;

namespace MiriRex.DTO.Configuration.System
{
    public class ChargeDiscountKeySettingsDTO
    {
        public ChargeDiscountKeySettingsDTO() { }
        /// <summary>
        /// pDto and both of its lists are read without checks, so none of them may be null.
        /// </summary>
        public ChargeDiscountKeySettingsDTO(ChargeDiscountKeySettingsDTO pDto)
        {
            this.PlusMinusKeys = new List<PlusMinusKeySettingDTO>();
            foreach (PlusMinusKeySettingDTO cpKey in pDto.PlusMinusKeys)
            {
                this.PlusMinusKeys.Add(cpKey);
            }

            this.PercentKeys = new List<PercentKeyDTO>();
            foreach (PercentKeyDTO cpKey in pDto.PercentKeys)
            {
                this.PercentKeys.Add(cpKey);
            }
        }
        public long ID { get; set; }
        public List<PlusMinusKeySettingDTO> PlusMinusKeys { get; set; }
        public List<PercentKeyDTO> PercentKeys { get; set; }
    }
}
