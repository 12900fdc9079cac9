using MiriRex.DTO.Feedback;

namespace DALNETEC_Core.Service.ServiceContract
{
    interface IFeedbackService
    {
        /// <summary>
        ///     Sends the passed information to a service api. The caller should pick a
        ///     success message and not report any service related information back to the user.
        /// </summary>
        /// <param name="pInformation">The information to send.</param>
        void SendFeedback(FeedbackInformationDTO pInformation);
    }
}
