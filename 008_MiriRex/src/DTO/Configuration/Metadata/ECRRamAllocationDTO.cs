using static MiriRex.Enum.ECRConfigurationSwitches;

namespace MiriRex.DTO.Configuration.Metadata
{
    /// <summary>
    /// Memory limits of a register.
    /// </summary>
    public class ECRRamAllocationDTO
    {
        public ECRLanguage Language { get; set; }

        /// <summary>
        /// Performance limitation wheter the ECR is a mini or mighty totalizer. The ECR version
        /// is deciding for the totalizer. That means if mini totalizer used the ram allocation is
        /// fixed 
        /// </summary>
        public RamAllocationTotalizer Totalizer { get; set; }

        /// <summary>
        /// Maximum number of clerks the ECR supports
        /// </summary>
        public int MaxNumberClerks { get; set; }

        /// <summary>
        /// Maximum number of departments the ECR supports
        /// </summary>
        public int MaxNumberDepartments { get; set; }

        /// <summary>
        /// Maximum number of Plu the ECR supports
        /// </summary>
        public int MaxNumberPlu { get; set; }

        /// <summary>
        /// Count of tables supported for purchases.
        /// </summary>
        public int MaxTableNumber { get; set; }

        /// <summary>
        /// Count of maximum lines per table
        /// </summary>
        public int MaxItemPerTable { get; set; }

        /// <summary>
        /// True only when the needed clerks, departments and PLUs each fit within these limits.
        /// Tables and language are not compared. A null argument throws.
        /// </summary>
        public bool MemorySharingSufficient(ECRRamAllocationDTO pNeeded)
        {
            if (pNeeded == null)
            {
                throw new global::System.ArgumentNullException("pNeeded");
            }

            if (pNeeded.MaxNumberClerks <= MaxNumberClerks
                && pNeeded.MaxNumberDepartments <= MaxNumberDepartments
                && pNeeded.MaxNumberPlu <= MaxNumberPlu)
            {
                return true;
            }
            else
                return false;
        }
    }
}
