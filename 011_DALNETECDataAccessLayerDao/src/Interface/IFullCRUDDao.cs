using System.Collections.Generic;

namespace DALNETEC_DataAccessLayer.Dao.Interface
{
  /// <summary>
  ///   Defines the interface for an entity which supports all CRUD actions in full form.
  /// </summary>
  /// <typeparam name="T">Type of the genereic.</typeparam>
  public interface IFullCRUDDao<T>
  {
    #region Following IFullCrudDAO does provide a better throughput.

    T Create (T pObject);
    /// <summary>
    /// Each write operation has a single-item and a list overload, so a batch can be handled in one
    /// call.
    /// </summary>
    List<T> Create (List<T> pObjects);

    T CreateUpdate (T pObject);
    List<T> CreateUpdate (List<T> pObjects);

    T GetByID (long pID);

    T Update (T pObject);
    List<T> Update (List<T> pObjects);

    void Delete (T pObject);

    bool Exists (T pObject);

    /// <summary>
    /// Same signature as AMemoryBasedDao.GetAll, so an inherited public method can satisfy it.
    /// </summary>
    List<T> GetAll ();

    #endregion
  }
}
