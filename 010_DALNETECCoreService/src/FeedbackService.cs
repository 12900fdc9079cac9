namespace DALNETEC_Core.Service
{
    /// <summary>
    /// The service ServiceFactory holds as FeedBackService; nothing in the program calls it yet.
    /// </summary>
    public class FeedbackService : AService
    {
        public FeedbackService() : base("FeedbackService")
        {
        }
    }
}
