using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.Metadata;

namespace DALNETEC_DataAccessLayer.Dao.Interface
{
  /// <summary>
  ///   This DAO provides access to the cash register entities.
  /// </summary>
  public interface ICashRegisterDao:IFullCRUDDao<CashRegister>
  {
    /// <summary>
    ///   Gets a cash register by its manufacturer and serial.
    /// </summary>
    /// <param name="pManufacturer">The manufacturer.</param>
    /// <param name="pSerial">The serial.</param>
    /// <returns>The cash register.</returns>
    CashRegister GetBySerial (Manufacturer pManufacturer, string pSerial);

    /// <summary>
    /// Same lookup as the overload above, but the manufacturer is passed as text instead of the
    /// Manufacturer enum.
    /// </summary>
    CashRegister GetBySerial(string pManufacturer, string pSerial);

    /// <summary>
    ///   Gets the keyboard layout metadata by a cash register.
    /// </summary>
    /// <param name="pCashregister">The cash register.</param>
    /// <returns>The keyboard layout metadata.</returns>
    KeyboardLayoutMetadata GetKeyboardLayoutMetadataByModel (CashRegister pCashregister);
  }
}
