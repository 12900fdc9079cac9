/*
 * Generic read-only contract with an existence check, a full listing and lookup by a long ID.
 */
using System.Collections.Generic;

namespace DALNETEC_DataAccessLayer.Dao.Interface
{
    public interface IReadOnlyDao<T>
    {
        bool Exists(T pObject);
        List<T> GetAll();
        T GetByID(long pID);
    }
}
