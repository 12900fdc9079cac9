/*
 * Holds two integer values of a bottle return setting. The copy constructor copies both, and a
 * null source leaves both at 0.
 */
using log4net;
using MiriRex.Helper;

namespace MiriRex.DTO.Configuration.System
{
    public class BottleReturnSettingDTO
    {
        public BottleReturnSettingDTO() { }

        public BottleReturnSettingDTO(BottleReturnSettingDTO pBottleReturnSetting)
        {
            if (pBottleReturnSetting == null)
            {
                return;
            }

            this.FlagCode = pBottleReturnSetting.FlagCode;
            this.Field1 = pBottleReturnSetting.Field1;
        }

        public int FlagCode { get; set; }
        public int Field1 { get; set; }
    }
}
