/*
 * Describes the record limits of a cash register memory layout and checks whether one layout can
 * hold what another one needs.
 */
using System;
using MiriRex.Enum;

namespace MiriRex.DTO.Configuration
{
    public class ECRRamAllocationDTO
    {
        public ECRConfigurationSwitches.ECRLanguage Language { get; set; }
        public ECRConfigurationSwitches.RamAllocationTotalizer Totalizer { get; set; }
        public int MaxNumberClerks { get; set; }
        public int MaxNumberDepartments { get; set; }
        public int MaxNumberPlu { get; set; }
        public int MaxTableNumber { get; set; }
        public int MaxItemPerTable { get; set; }

        public bool MemorySharingSufficient(ECRRamAllocationDTO pNeeded)
        {
            if (pNeeded == null) { throw new ArgumentNullException("pNeeded"); }
            // Only clerks, departments and PLUs are compared, and equal counts pass. For example,
            // 10/50/1000 available against 10/60/500 needed fails on departments, because 60 > 50.
            if (pNeeded.MaxNumberClerks <= this.MaxNumberClerks 
                && pNeeded.MaxNumberDepartments <= this.MaxNumberDepartments 
                && pNeeded.MaxNumberPlu <= this.MaxNumberPlu)
            {
                return true;
            }
            return false;
        }

    }
}
