/*
 * Setting made of two integers, with a copy constructor.
 */
namespace MiriRex.DTO.ConfigurationTypes
{
    public class BottleReturnSettingDTO
    {
        public BottleReturnSettingDTO()
        {

        }

        public BottleReturnSettingDTO(BottleReturnSettingDTO pBottleReturnSetting)
        {
            // A null source leaves both values at their default of 0.
            if (pBottleReturnSetting == null) return;

            FlagCode = pBottleReturnSetting.FlagCode;
            Field1 = pBottleReturnSetting.Field1;
        }

        public int FlagCode { get; set; }
        public int Field1 { get; set; }
    }
}
