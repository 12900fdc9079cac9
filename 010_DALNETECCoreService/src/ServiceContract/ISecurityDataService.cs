using CytaNex.IF.LogMessageLink;
using Common_Journal.JournalModels.General.DataModel;

namespace DALNETEC_Core.Service.ServiceContract
{
    /// <summary>
    ///     Integration Service for security data objects.
    ///     Since the soft and hard keys are disjoint, we have to handle this service with care.
    /// </summary>
    public interface ISecurityDataService
    {
        ASecurityDataModel GetBySerial(string pSerial);

        ASecurityDataModel Update(ASecurityDataModel pModel);

        ASecurityDataModel Create(ASecurityDataModel pModel);

        /// <summary>
        /// Finds the security data whose signature counters cover the given range; keys can be
        /// looked up by serial or by this range.
        /// </summary>
        ASecurityDataModel GetBySignatureCounterRange(LogMessageRange pRange);
    }
}
