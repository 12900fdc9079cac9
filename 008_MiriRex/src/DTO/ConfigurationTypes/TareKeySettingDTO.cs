/*
 * Holds a tare key's weight; the copy constructor reads its source unchecked, so a null argument
 * throws NullReferenceException.
 */
namespace MiriRex.DTO.ConfigurationTypes
{
    public class TareKeySettingDTO
    {
        public TareKeySettingDTO()
        {
        }
        public TareKeySettingDTO(TareKeySettingDTO pTareKeySettingDTO)
        {
            this.Weight = pTareKeySettingDTO.Weight;
        }

        public int Weight { get; set; }
    }
}
