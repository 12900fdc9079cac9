namespace DALNETEC_DataAccessLayer.Dao.Abstract
{
  /// <summary>
  /// This is the first abstract class this unit can use.
  /// It shares the FileSystem related dependency.
  /// </summary>
  /// <typeparam name="T">Type of this DAO</typeparam>
  public abstract class AFileSystemDao<T>: ADao
  {
  }
}
