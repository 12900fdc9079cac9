namespace DALNETEC_Core.Service.SecurityData
{
    using Common_Journal.JournalModels.General.DataModel;
    using DALNETEC_Core.Service.ServiceContract;
    using DALNETEC_DataAccessLayer;

    public class SecurityDataService : AService, ISecurityDataService
    {
        public SecurityDataService():base($"{nameof(SecurityDataService)}")
        {
        }

        public ASecurityDataModel GetBySerial(string pSerial)
        {
            return DaoFactory.Instance.SecurityDataDao.GetBySerial(pSerial);
        }

        public ASecurityDataModel Update(ASecurityDataModel pModel)
        {
            return DaoFactory.Instance.SecurityDataDao.Update(pModel);
        }

        public ASecurityDataModel Create(ASecurityDataModel pModel)
        {
            return DaoFactory.Instance.SecurityDataDao.Create(pModel);
        }
    }
}
