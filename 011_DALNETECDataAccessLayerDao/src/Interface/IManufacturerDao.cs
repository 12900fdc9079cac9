using System;
using Common_Journal.General.Enumerals;
using Manufacturer = MiriRex.DTO.Cashregister.Manufacturer.Manufacturer;
using MiriRex.DTO.Cashregister.ECRModel;
using MiriRex.DTO.Cashregister.KeyboardType;
using Helper_Versioning.DataTypes;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace DALNETEC_DataAccessLayer.Dao.Interface
{
  /// <summary>
  /// This interface implements the data access for methods related to manufacturers and their cash registers.
  /// <para/>
  /// This interface is summarizing the old behaviours and should be replaced in the near future. 
  /// <remarks><see cref="IECRModelFullCrudDao"/> is presented as alternative.</remarks>
  /// </summary>
  public interface IManufacturerDao: IReadOnlyDao<Manufacturer>
  {
    /// <summary>
    /// Returns a CashregisterModelList, not Manufacturer items, even though the base is
    /// IReadOnlyDao&lt;Manufacturer&gt;.
    /// </summary>
    CashregisterModelList GetAll ();

    /// <summary>
    /// Gets the manufacturer by a model.
    /// </summary>
    /// <param name="pModel">The model.</param>
    /// <returns>The manufacturer which provides the model.</returns>
    Manufacturer GetManufacturerByModel (ECRModel pModel);

    /// <summary>
    /// Looks a model up by its name as text only.
    /// </summary>
    CashregisterModel GetModel (String pModelNameAsString);

    /// <summary>
    /// The GetModel overloads narrow the match step by step: enum only; enum and firmware; or enum,
    /// firmware and keyboard metadata, as here.
    /// </summary>
    CashregisterModel GetModel (ECRModel pModel, SoftwareVersionNumber pFirmwareVersion, KeyboardMetadata pKeyboardType);

    /// <summary>
    /// Gets the model of the given parameters or null.
    /// </summary>
    /// <param name="pModelEnum">The model enumeral</param>
    /// <param name="pSoftwareVersion">The model version</param>
    /// <returns>The model or null if there is no matching cashregister</returns>
    /// <exception cref="Exception">
    /// If something is broken internally, this is likely to be cause by a programming error.
    /// </exception>
    CashregisterModel GetModel (ECRModel pModelEnum, SoftwareVersionNumber pSoftwareVersion);

    /// <summary>
    /// Gets the cash register by its enum.
    /// </summary>
    /// <param name="pAsEnum">The enum.</param>
    /// <returns>The cashregister.</returns>
    /// <exception cref="Exception">If the enum was not found.</exception>
    CashregisterModel GetModel (ECRModel pAsEnum);

    /// <summary>
    /// Text form of the name-and-firmware lookup, for values read as strings.
    /// </summary>
    CashregisterModel GetModel(string pModelNameAsString, string pFirmwareAsString);

    /// <summary>
    /// Checks whether the given model is known to this DAO.
    /// </summary>
    bool ModelExists (CashregisterModel pModel);

    /// <summary>
    /// Gets the register info and tries to match a cash register out of it.
    /// </summary>
    /// <remarks>
    /// <paramref name="pRegisterInfo"/> is often nearly entire correct information parsed from channel Indent. In ideal world this method shall not work.
    /// </remarks>
    /// <param name="pRegisterInfo">The register information.</param>
    /// <returns>The cashregister or null.</returns>
    CashregisterModel GetByRegisterInfo(RegisterInfo pRegisterInfo);
  }
}
