namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.Slaves
{
    /// <summary>
    /// One sub-register attached to the cash register; all strings stay null unless set.
    /// </summary>
    public class Slave
    {
        /// <summary>
        ///   Unique slave number (alphanumeric key). It serves as an ID for the slaves that are connected to this cash register
        /// </summary>
        public string slave_id { get; set; }

        /// <summary>
        ///   Slave manufacturer
        /// </summary>
        public string brand { get; set; }

        /// <summary>
        ///   Slave model
        /// </summary>
        public string model { get; set; }

        /// <summary>
        ///   Serial number of the slave
        /// </summary>
        public string serial_number { get; set; }

        public Software software { get; set; }
    }
}
