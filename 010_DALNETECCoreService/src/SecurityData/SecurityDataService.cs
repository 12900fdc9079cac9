/*
 * Passes security data lookups, creates and updates straight to the DAO from DaoFactory, and adds
 * a range lookup built on the serial lookup.
 */
namespace DALNETEC_Core.Service.SecurityData
{
    using Common_Journal.JournalModels.General.DataModel;
    using CytaNex.IF.LogMessageLink;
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

        /// <summary>
        /// The stored data of the range's TSE, or null when the message at either end of the range
        /// is missing from it.
        /// </summary>
        public ASecurityDataModel GetBySignatureCounterRange(LogMessageRange pRange)
        {
            // pRange must not be null. Both counters are checked on the same model: a range 10..20
            // returns the model only if messages 10 and 20 are both found.
            ASecurityDataModel model = GetBySerial(pRange.SerialTSE);
            return model != null && model.GetLogMessageBySignatureCounter(pRange.SigCounterMin) != null
                && model.GetLogMessageBySignatureCounter(pRange.SigCounterMax) != null ? model : null;
        }
    }
}
