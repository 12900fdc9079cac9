using System.Collections.Generic;

namespace Common_Journal.Helper.TSERepair.RepairChain.General
{
    /// <summary>
    /// Liste von Ergebnissen
    /// </summary>
    public class RepairChainResultList :
        System.Collections.Generic.List<StageResult>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RepairChainResultList()
        {
        }
    }
}
