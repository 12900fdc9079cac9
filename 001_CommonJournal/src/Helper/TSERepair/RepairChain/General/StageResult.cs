namespace Common_Journal.Helper.TSERepair.RepairChain.General
{
    /// <summary>
    /// Result of one Element of the RepairChain
    /// </summary>
    public class StageResult
    {
        /// <summary>
        /// Status
        /// </summary>
        public Status Status { get; set; }
        /// <summary>
        /// Any message
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// The element that send this result
        /// </summary>
        public string Sender { get; set; }

        /// <summary>
        /// The element that send this result
        /// </summary>
        public ARepairChainElement SenderAsElement { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pStatus"></param>
        /// <param name="pSender"></param>
        /// <param name="pMessage"></param>
        public StageResult(Status pStatus, ARepairChainElement pSender, string pMessage = "" )
        {
            Status = pStatus;
            // Empty or null messages are replaced so the result always carries text.
            if (string.IsNullOrEmpty(pMessage))
            {
                pMessage = "Keine Details";
            }
            Message = pMessage;
            SenderAsElement = pSender;
            // Sender stays null when there is no sending element.
            if (pSender != null)
            {
                Sender = pSender.Name;
            }
        }



        /// <summary>
        /// ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string out1 = "";
            out1 += "Status: " + Status.ToString();
            if (string.IsNullOrEmpty(Message) == false)
            {

                out1 += " Message: " + Message;
            }

            return out1;
        }
    }
}
