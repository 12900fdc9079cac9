namespace MiriRex.DTO.ConfigurationTypes
{
    /// <summary>
    /// Rate and RateAsDouble are independent auto-properties; setting one never updates the other.
    /// </summary>
    public class TaxRateDTO
    {
        #region Properties

        /// <summary>
        /// Tax Number Id
        /// </summary>
        public int TaxID { get; set; }

        /// <summary>
        /// Rate of Tax
        /// </summary>
        public int Rate { get; set; }

        /// <summary>
        /// Tax Rate as Double
        /// </summary>
        public double RateAsDouble { get; set; }



        #endregion
    }


}
