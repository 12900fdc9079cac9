namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.Head
{
    /// <summary>
    /// Identifies the register that closed the transaction; both ids stay null unless set.
    /// </summary>
    public class ClosingCashregister
    {
        /// <summary>
        ///   Unique ID. May also be the serial number of the cash register (alphanumerical code for the identification of the
        ///   closed counter).
        /// </summary>
        public string id { get; set; }

        /// <summary>
        ///   Unique slave ID. May also be the serial number of a sub-register (alphanumerical code for the identification of
        ///   the affected sub register).
        ///   Optional-not mandatory. Process extension *
        /// </summary>
        public string slave_id { get; set; }
    }
}
