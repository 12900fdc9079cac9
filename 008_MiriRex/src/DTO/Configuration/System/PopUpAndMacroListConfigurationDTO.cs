/*
 * Groups pop-up PLU lists, pop-up function lists and macros into one configuration object with an
 * ID; each pop-up list carries its own ID and list number.
 */
using System.Collections.Generic;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System.Functions;

namespace MiriRex.DTO.Configuration.System
{
    public class PopUpAndMacroListConfigurationDTO
    {
        #region Properties

        public long ID { get; set; }

        /// <summary>
        /// None of these lists is initialized, so each is null on a new object until assigned.
        /// </summary>
        public List<PopUpPluListDTO> PopUpPluLists { get; set; }

        public List<PopUpFunctionListDTO> PopUpFunctionLists { get; set; }

        public List<MacroDTO> Macros { get; set; }

        #endregion
    }

    public class PopUpFunctionListDTO
    {
        #region Properties

        public long ID { get; set; }

        public int ListNumber { get; set; }

        public List<FunctionDTO> Functions { get; set; }

        #endregion
    }

    public class PopUpPluListDTO
    {
        #region Properties

        public long ID { get; set; }

        public int ListNumber { get; set; }

        public List<Plu.PluDTO> Plus { get; set; }

        #endregion
    }
}
