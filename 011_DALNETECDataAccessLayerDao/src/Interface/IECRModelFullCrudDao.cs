using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Cashregister.ECRModel;

namespace DALNETEC_DataAccessLayer.Dao.Interface
{
  /// <summary>
  /// This interface defines the Dao for the CashregisterModels, which is also the newest implementation of the IManufacturerDao.
  /// </summary>
  public interface IECRModelFullCrudDao:IFullCRUDDao<CashregisterModelMetadata>
  {
    /// <summary>
    /// Adds a lookup by register instance to the generic CRUD operations.
    /// </summary>
    CashregisterModelMetadata LoadByCashregister(CashRegister pCashRegister);
  }
}
