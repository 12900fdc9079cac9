/*
 * Security data result for a Swissbit TSE: passes the fixed brand and the given TAR container to
 * the base constructor.
 */
using Common_Journal.JournalModels.SecurityData.BSITar;
using MiriRex.DTO.Dataloader.SecurityData.Result.General;

namespace MiriRex.DTO.Dataloader.SecurityData.Result
{
    public class SwissbitSecurityDataResult : ASecurityDataResult
    {
        public SwissbitSecurityDataResult(BsiTar pTarContainer) : base(TSEBrand.Swissbit, pTarContainer)
        {
        }
    }
}
