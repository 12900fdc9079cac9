/*
 * Declares an empty generic base that ties a data access object to one model type T.
 */
using log4net;
using DALNETEC_DataAccessLayer.Dao.Interface;
using MiriRex.Helper;
using DALNETEC_DataAccessLayer.Exceptions;

namespace DALNETEC_DataAccessLayer.Dao.Abstract
{
    public abstract class AClassBasedDao<T> : ADao
    {
    }
}
