/*
 * Extends the full CRUD contract for ASecurityDataModel with a lookup by serial string and an
 * Integrate operation that turns a FileInfoList and a TSEInfo into an IntegrationResult.
 */
using Common_Journal.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using MiriRex.DTO.Dataloader.Integration;

namespace DALNETEC_DataAccessLayer.Dao.Interface
{
    public interface ISecurityDataDao : IFullCRUDDao<ASecurityDataModel>
    {
        ASecurityDataModel GetBySerial(string pSerial);
        IntegrationResult Integrate(FileInfoList pFilesToIntegrate, TSEInfo pLoaderResultDataProducer);
    }
}
