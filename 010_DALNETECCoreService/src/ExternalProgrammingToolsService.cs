using MiriRex.DTO.Cashregister.ExternalTools;
using DALNETEC_Core.Service.ServiceContract;
using DALNETEC_DataAccessLayer;

namespace DALNETEC_Core.Service
{
    public class ExternalProgrammingToolsService : AService, IExternalProgrammingToolsService
    {
        public ExternalProgrammingToolsService() : base("ExternalProgrammingToolsService")
        {
        }

        public ExternalProgrammingToolListDTO GetAll(bool pWithFoundData = false)
        {
            // The flag is forwarded unchanged, and the DAO result is returned as is, with no
            // filtering or copying in this service.
            return DaoFactory.Instance.ExternalProgrammingToolsDao.GetAll(pWithFoundData);
        }
    }
}
