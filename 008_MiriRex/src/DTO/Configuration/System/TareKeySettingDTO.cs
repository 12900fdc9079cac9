/*
 * Holds a single tare key weight as an int, with a copy constructor.
 */
namespace MiriRex.DTO.Configuration.System
{
    public class TareKeySettingDTO
    {
        #region Constructors

        public TareKeySettingDTO()
        {
        }

        /// <summary>
        /// There is no null check here, so passing null throws NullReferenceException.
        /// </summary>
        public TareKeySettingDTO(TareKeySettingDTO pTareKeySettingDTO)
        {
            this.Weight = pTareKeySettingDTO.Weight;
        }

        #endregion

        #region Properties

        public int Weight { get; set; }

        #endregion
    }
}
