/*
 * Holds one PLU number; the copy constructor takes it from a non-null source.
 */
using MiriRex.Enum;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class LinkPluTableSettingDTO
    {
        public LinkPluTableSettingDTO(LinkPluTableSettingDTO pDto)
        {
            PluNumber = pDto.PluNumber;
        }

        public LinkPluTableSettingDTO()
        {

        }

        public int PluNumber { get; set; }
    }
}
