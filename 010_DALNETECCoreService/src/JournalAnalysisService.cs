using DALNETEC_Core.Service.ServiceContract;

namespace DALNETEC_Core.Service
{
    /// <summary>
    /// Journalanalysis service for the local case
    /// </summary>
    class JournalAnalysisService : AService, IJournalAnalysisService
    {
        /// <summary>
        /// Passes the service name to the base class; this service adds no members of its own.
        /// </summary>
        public JournalAnalysisService() : base("JournalAnalysisService") { }
    }
}
