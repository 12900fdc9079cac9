namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Security.TIM
{
    /// <summary>
    /// Parameter set of the security device; only plain properties, with no validation of the
    /// stated ranges.
    /// </summary>
    public class TimParams
    {
        /// <summary>
        ///   The TSE Version (TIM Version) must contain the TSE data (Currently mandatory "v1.0")
        /// </summary>
        public string tim_version { get; set; }

        /// <summary>
        ///   Unique ID of the TSE information (Note: An alphanumeric key can be used.)
        /// </summary>
        public string tim_tp_id { get; set; }

        /// <summary>
        ///   Unique serial number of TIM10TIM100000000000 - 9999999999999
        /// </summary>
        public long tim_tp_id_no { get; set; }

        /// <summary>
        ///   18-bit integer for the availability of the value for any invoice item flag
        /// </summary>
        public int item_profile { get; set; }

        /// <summary>
        ///   base64 coded 64 digit as shown in Figure 3. If this information is not available, it must not be used.
        /// </summary>
        public string certificate { get; set; }
    }
}
