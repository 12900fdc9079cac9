/*
 * Holds one PLU number of a link table entry, and the copy constructor needs a non-null source.
 */
using log4net;
using MiriRex.Helper;

namespace MiriRex.DTO.Configuration.System
{
    public class LinkPluTableSettingDTO
    {
        public LinkPluTableSettingDTO(LinkPluTableSettingDTO pDto)
        {
            this.PluNumber = pDto.PluNumber;
        }

        public LinkPluTableSettingDTO()
        {

        }

        public int PluNumber { get; set; }
    }
}
