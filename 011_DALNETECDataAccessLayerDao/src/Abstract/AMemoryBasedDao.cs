/*
 * Holds a DAO's items in a list that the subclass's Init builds on first read. GetAll returns that
 * same list, not a copy.
 */
using System.Collections.Generic;

namespace DALNETEC_DataAccessLayer.Dao.Abstract
{
  public abstract class AMemoryBasedDao<T>:ADao
  {
    private List<T> mItems;

    protected abstract List<T> Init ();
    
    public List<T> Items
    {
      get
      {
        if (mItems == null)
        {
          mItems = Init ();
        }
        return mItems;
      }
      set { mItems = value; }
    }

    public List<T> GetAll ()
    {
      return Items;
    }
  }
}
