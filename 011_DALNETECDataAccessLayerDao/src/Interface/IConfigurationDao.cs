using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.Metadata;

namespace DALNETEC_DataAccessLayer.Dao.Interface
{
  /// <summary>
  ///   Defines the configuration dao CRUD.
  /// </summary>
  public interface IConfigurationDao
  {
    /// <summary>
    /// Create is the only write operation here; configurations are not updated or deleted through
    /// this interface.
    /// </summary>
    CashregisterConfiguration Create (CashregisterConfiguration pObject);
    /// <summary>
    ///   Gets the configuration by cash register.
    /// </summary>
    /// <param name="pRegister">The register.</param>
    /// <param name="pMaxCount">The maximum count.</param>
    /// <returns>A list of at most the max count configurations.</returns>
    CashregisterConfigurationList GetConfigurationByCashregister (CashRegister pRegister, int pMaxCount);

    /// <summary>
    /// Takes the same register and maximum-count arguments as GetConfigurationByCashregister.
    /// </summary>
    CashregisterConfigurationList GetCompatibleConfigurationsDALNETEC2(CashRegister pCashregister, int pMaxCount);
  }
}
