using System;
using System.Collections.Generic;
using System.Linq;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.Functions;

namespace DALNETEC_ECRWrapper.Driver.Helper
{
    /// <summary>
    /// The padding methods change the list passed in and return that same instance. They only ever
    /// append entries and never shorten a list that already has pMaxLists or pMaxElements entries
    /// or more.
    /// </summary>
    public static class ProgrammingFileHelper
    {
        #region PopUpFunctionList

        /// <summary>
        /// If the popUpFunctionList List does not contain the maximum amount of popUpFunctionList, it will add new PopUpFunctionList with empty temples.
        /// </summary>
        /// <param name="pMaxLists">Amount of maximum Lists to set</param>
        /// <param name="pPopUpFunctionLists">PopUpFunctionLists List</param>
        public static List<PopUpFunctionListDTO> PopUpFunctionListToSize(int pMaxLists,
            List<PopUpFunctionListDTO> pPopUpFunctionLists)
        {
            // A zero or negative maximum, like a list that is already full, returns the list
            // unchanged. A null list is not handled here and fails on Count.
            if (pPopUpFunctionLists.Count >= pMaxLists)
                return pPopUpFunctionLists;

            // Appends exactly pMaxLists minus Count default entries. For example, 3 existing
            // entries with a maximum of 8 gives 5 new ones.
            for (int i = pPopUpFunctionLists.Count; i < pMaxLists; i++)
                pPopUpFunctionLists.Add(new PopUpFunctionListDTO());

            return pPopUpFunctionLists;
        }

        #endregion
        #region PLU

        /// <summary>
        /// If the PLU List does not contain the maximum amount of PLUS to fit in a PLU File, it will add new PLU with empty temples.
        /// </summary>
        /// <param name="pMaxPlusInList">Maximum amount of PLU in a CR PLU List</param>
        /// <param name="pList">List of PLUs</param>
        public static List<PluDTO> FillListWithEmptyElements(int pMaxPlusInList, List<PluDTO> pList)
        {
            // A null pList throws here; only FunctionListToSize replaces null with a new list.
            if (pList.Count >= pMaxPlusInList)
                return pList;

            for (int i = pList.Count; i < pMaxPlusInList; i++)
                pList.Add(new PluDTO() { PluID = 0 });

            return pList;
        }

        #endregion

        #region PopUpPluList

        /// <summary>
        /// If the PopUpPluList does not contain the maximum amount of PopUpPluList to fit in a PopUpPluList File, it will add new POPUP with empty temples.
        /// </summary>
        /// <param name="pMaxLists">Maximum Lists</param>
        public static List<PopUpPluListDTO> FillPopUpPluListList(int pMaxLists, List<PopUpPluListDTO> pList)
        {
            if (pList.Count >= pMaxLists)
                return pList;

            for (var i = pList.Count; i < pMaxLists; i++)
                pList.Add(new PopUpPluListDTO());

            return pList;
        }

        #endregion

        /// <summary>
        /// If the provided list of functions doesnt contain the number of maximum elements, it will add empty ones.
        /// </summary>
        /// <param name="pMaxElements">Maximum number of FunctionDTOs in the Function List</param>
        /// <param name="pFunctions">FunctionList</param>
        /// <returns>FunctionList</returns>
        public static List<FunctionDTO> FunctionListToSize(int pMaxElements, List<FunctionDTO> pFunctions)
        {
            // A null input is the one case where the returned list is a new instance rather than
            // the caller's own list.
            if (pFunctions == null)
                pFunctions = new List<FunctionDTO>();
            if (pFunctions.Count >= pMaxElements)
                return pFunctions;
            int count = pFunctions.Count;
            while (pFunctions.Count < pMaxElements)
            {
                // Padding functions use InternalFunctionCode 0, the same marker value for an empty
                // slot that the PLU padding uses with PluID 0.
                pFunctions.Add(new FunctionDTO { InternalFunctionCode = 0 });
                count++;
            }

            return pFunctions;
        }
    }
}
