using MiriRex.Enum.SoftwareSwitches;

namespace MiriRex.DTO.Feedback {
    /// <summary>
    /// Informations that are needed to send a feedback message
    /// </summary>
    public class FeedbackInformationDTO {
        /// <summary>
        /// The feedback medium and type decide how the message is sent; the cash register is
        /// optional context.
        /// </summary>
        public CustomerInformationDTO CustomerInformation { get; set; }
        public string Message { get; set; }
        public FeedbackType FeedbackType { get; set; }
        public Module Component { get; set; }
        public DTO.Cashregister.CashRegister AffectedCashregister { get; set; }
        public FeedbackMedium FeedbackMedium { get; set; }
    }
}
