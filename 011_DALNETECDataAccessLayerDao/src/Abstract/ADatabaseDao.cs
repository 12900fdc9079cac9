/*
 * Empty internal generic subclass of ADao that declares no members of its own.
 */
namespace DALNETEC_DataAccessLayer.Dao.Abstract
{
  internal abstract class ADatabaseDao<T>:ADao
  {
  }
}
