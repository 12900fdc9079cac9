/*
 * Builds an in-memory catalogue of cash register manufacturers and their models, with firmware
 * versions, keyboard types and capability flags, creating new objects on every call. GetAll
 * assembles the Sam4s and Sampos manufacturers from the two private builders, then attaches
 * images, documents and external tool lists to every non-null model. The Sam4s builder goes
 * through CreateECRModel, which also asks DaoFactory.Instance for a programming tool, so the
 * factory must be usable before GetAll runs. GetCashregisterModelByString converts two strings to
 * enums and searches a freshly built catalogue for the first matching model.
 */
using System;
using System.Collections.Generic;
using MiriRex.DTO.Cashregister.ECRModel;
using Manufacturer = MiriRex.DTO.Cashregister.Manufacturer.Manufacturer;
using MiriRex.DTO.Cashregister.Documents;
using MiriRex.DTO.Cashregister.ExternalTools;
using DALNETEC_DataAccessLayer.Dao;
using Helper_Versioning.DataTypes;
using DALNETEC_ECRWrapper.Driver;
using DALNETEC_ECRWrapper.Driver.Abstract;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper.Converter;
using MiriRex.DTO.Cashregister.KeyboardType;

namespace DALNETEC_DataAccessLayer.Dao.MemoryBased.CashregisterRepo
{
  public static class CashregisterRepo
  {
    /// <summary>
    /// Returns a new list of two manufacturers, Sam4s first and Sampos second, with new
    /// manufacturer and model objects built on each call.
    /// </summary>
    public static List<Manufacturer> GetAll()
    {
      var lManufacturers = new List<Manufacturer>
                           {
                             GetSam4SModels (),
                             GetSamposModels ()
                           };

      // A manufacturer without a model list is skipped, null models are skipped, and a model
      // without metadata gets an empty one before being filled.
      foreach (var lCurManufacturer in lManufacturers)
      {
        if (lCurManufacturer.AvailableCashregisterModel != null)
        {
          foreach (var lCurModel in lCurManufacturer.AvailableCashregisterModel)
          {
            if (lCurModel != null)
            {
              if (lCurModel.Metadata == null)
              {
                lCurModel.Metadata = new CashregisterModelMetadata ();
              }

              // These three assignments replace the images, documents and tool lists that
              // CreateECRModel already set on Sam4s models. The Sampos models are built without
              // CreateECRModel, so this is where they receive them.
              lCurModel.Metadata.Images = Images.CreateByModel (lCurModel);
              lCurModel.Metadata.Documents = DocumentRepository.CreateByModel (lCurModel);
              lCurModel.Metadata.ExternalToolList = ExternalTools.GetByModel (lCurModel);
            }
          }
        }
      }

      return lManufacturers;
    }

    /// <summary>
    /// Builds the Sam4s manufacturer with three models, ER900, NR5x and NR420, each created by
    /// CreateECRModel and then given its firmware versions and keyboard types.
    /// </summary>
    private static Manufacturer GetSam4SModels()
    {
      var cManufacturerSam4S = new Manufacturer {AsEnum = Common_Journal.General.Enumerals.Manufacturer.Sam4s};
      var lEcr220 = CreateECRModel(cManufacturerSam4S.AsEnum, ECRModel.ER900);

      if (lEcr220 != null)
      {
        if (lEcr220.Metadata == null)
        {
          lEcr220.Metadata = new CashregisterModelMetadata();
        }

        // ER900 firmware, nine versions from 3-part 2.0.0 up to 3.5.0, replacing the empty list
        // that CreateECRModel assigned.
        lEcr220.Metadata.AvailableFirmware = new SoftwareVersionNumberList
                                             {
                                               new SoftwareVersionNumber (2, 0, 0),
                                               new SoftwareVersionNumber (3, 0, 0),
                                               new SoftwareVersionNumber (3, 0, 1),
                                               new SoftwareVersionNumber (3, 0, 2),
                                               new SoftwareVersionNumber (3, 0, 3),
                                               new SoftwareVersionNumber (3, 1, 0),
                                               new SoftwareVersionNumber (3, 2, 0),
                                               new SoftwareVersionNumber (3, 4, 0),
                                               new SoftwareVersionNumber (3, 5, 0)
                                             };

        // ER900 gets three keyboard entries: one Flat and two Hub, the two Hub entries differing
        // only in their numeric argument.
        lEcr220.Metadata.AvailableKeyboardTypes = new KeyboardTypeList();
        lEcr220.Metadata.AvailableKeyboardTypes.AddKeyboardType (KeyboardKeyType.Flat, 150);
        lEcr220.Metadata.AvailableKeyboardTypes.AddKeyboardType (KeyboardKeyType.Hub, 63);
        lEcr220.Metadata.AvailableKeyboardTypes.AddKeyboardType (KeyboardKeyType.Hub, 98);
      }

      // NR5x gets nine firmware versions from 3.0.1 to 3.15.0 and a single Hub keyboard entry.
      var lEcr230 = CreateECRModel(cManufacturerSam4S.AsEnum, ECRModel.NR5x);

      lEcr230.Metadata.AvailableFirmware = new SoftwareVersionNumberList
                                           {
                                             new SoftwareVersionNumber (3, 0, 1),
                                             new SoftwareVersionNumber (3, 0, 2),
                                             new SoftwareVersionNumber (3, 0, 3),
                                             new SoftwareVersionNumber (3, 0, 4),
                                             new SoftwareVersionNumber (3, 0, 5),
                                             new SoftwareVersionNumber (3, 0, 6),
                                             new SoftwareVersionNumber (3, 1, 0),
                                             new SoftwareVersionNumber (3, 2, 0),
                                             new SoftwareVersionNumber (3, 15, 0)
                                           };

      lEcr230.Metadata.AvailableKeyboardTypes = new KeyboardTypeList();
      lEcr230.Metadata.AvailableKeyboardTypes.AddKeyboardType (KeyboardKeyType.Hub, 0);

      // NR420 lists six firmware versions in descending order, from 3.15.0 down to 2.0.0, plus one
      // Hub and one Flat keyboard entry.
      var l225 = CreateECRModel(cManufacturerSam4S.AsEnum, ECRModel.NR420);

      l225.Metadata.AvailableFirmware = new SoftwareVersionNumberList
                                        {
                                          new SoftwareVersionNumber (3, 15, 0),
                                          new SoftwareVersionNumber (3, 14, 0),
                                          new SoftwareVersionNumber (3, 13, 0),
                                          new SoftwareVersionNumber (3, 2, 0),
                                          new SoftwareVersionNumber (3, 1, 0),
                                          new SoftwareVersionNumber (2, 0, 0)
                                        };

      l225.Metadata.AvailableKeyboardTypes = new KeyboardTypeList();
      l225.Metadata.AvailableKeyboardTypes.AddKeyboardType (KeyboardKeyType.Hub, 0);
      l225.Metadata.AvailableKeyboardTypes.AddKeyboardType (KeyboardKeyType.Flat, 0);

      var lModels = new List<CashregisterModel>
                    {
                      lEcr220,
                      lEcr230,
                      l225
                    };

      // The model list is assigned only after all three models are configured. GetAll then
      // decorates each one.
      cManufacturerSam4S.AvailableCashregisterModel = lModels;
      return cManufacturerSam4S;
    }

    /// <summary>
    /// Builds the Sampos manufacturer by hand rather than through CreateECRModel, so its two
    /// models, ECR120 and ECR220, are flagged with a serial interface and GUI programming. They get
    /// no ProgrammingTool assigned here.
    /// </summary>
    private static Manufacturer GetSamposModels()
    {
      // The model list starts empty so the Add calls below can append ECR120 and then ECR220.
      var lNewManufacturer = new Manufacturer
                             {
                               AsEnum = Common_Journal.General.Enumerals.Manufacturer.Sampos,
                               AvailableCashregisterModel = new List<CashregisterModel>()
                             };

      //Alle Samoposystemkassen
      var lModel1 = new CashregisterModel
                    {
                      Metadata = new CashregisterModelMetadata
                                 {
                                   Manufacturer = Common_Journal.General.Enumerals.Manufacturer.Sampos,
                                   IsProgrammable = true,
                                   HasSerialInterface = true,
                                   AvailableFirmware = new SoftwareVersionNumberList (),
                                   IsProgrammableViaInteralGUI = true
                                 },
                      ModelName = ECRModel.ECR120
                    };

      // Replaces the empty firmware list from the initializer with nineteen versions given as
      // strings, from "02.015" to "02.050".
      lModel1.Metadata.AvailableFirmware = new SoftwareVersionNumberList
                                           {
                                             new SoftwareVersionNumber ("02.015"),
                                             new SoftwareVersionNumber ("02.016"),
                                             new SoftwareVersionNumber ("02.018"),
                                             new SoftwareVersionNumber ("02.019"),
                                             new SoftwareVersionNumber ("02.020"),
                                             new SoftwareVersionNumber ("02.021"),
                                             new SoftwareVersionNumber ("02.022"),
                                             new SoftwareVersionNumber ("02.023"),
                                             new SoftwareVersionNumber ("02.024"),
                                             new SoftwareVersionNumber ("02.025"),
                                             new SoftwareVersionNumber ("02.026"),
                                             new SoftwareVersionNumber ("02.027"),
                                             new SoftwareVersionNumber ("02.032"),
                                             new SoftwareVersionNumber ("02.037"),
                                             new SoftwareVersionNumber ("02.038"),
                                             new SoftwareVersionNumber ("02.043"),
                                             new SoftwareVersionNumber ("02.045"),
                                             new SoftwareVersionNumber ("02.047"),
                                             new SoftwareVersionNumber ("02.050")
                                           };

      lModel1.Metadata.AvailableKeyboardTypes = new KeyboardTypeList();
      lModel1.Metadata.AvailableKeyboardTypes.AddKeyboardType (KeyboardKeyType.Hub, 0);
      // AsEnum is not part of the initializer above, so it is set here to match ModelName.
      lModel1.Metadata.AsEnum = ECRModel.ECR120;

      lModel1.ModelName = ECRModel.ECR120;
      lModel1.Metadata.IsProgrammableViaInteralGUI = true;
      lNewManufacturer.AvailableCashregisterModel.Add (lModel1);

      //Alle Samopo200s
      var lModel2 = new CashregisterModel
                    {
                      Metadata = new CashregisterModelMetadata
                                 {
                                   Manufacturer = Common_Journal.General.Enumerals.Manufacturer.Sampos,
                                   IsProgrammable = true,
                                   HasSerialInterface = true,
                                   AvailableFirmware = new SoftwareVersionNumberList (),
                                   IsProgrammableViaInteralGUI = true
                                 },
                      ModelName = ECRModel.ECR220
                    };

      lModel2.Metadata.AsEnum = ECRModel.ECR220;

      // ECR220 firmware is filled by eleven AddFirmwareVersion calls, from (30, 27, 0) to (30, 42,
      // 0), instead of by a collection initializer.
      lModel2.Metadata.AvailableFirmware = new SoftwareVersionNumberList();
      lModel2.Metadata.AvailableFirmware.AddFirmwareVersion (30, 27, 0);
      lModel2.Metadata.AvailableFirmware.AddFirmwareVersion (30, 28, 0);
      lModel2.Metadata.AvailableFirmware.AddFirmwareVersion (30, 29, 0);
      lModel2.Metadata.AvailableFirmware.AddFirmwareVersion (30, 30, 0);
      lModel2.Metadata.AvailableFirmware.AddFirmwareVersion (30, 32, 0);
      lModel2.Metadata.AvailableFirmware.AddFirmwareVersion (30, 33, 0);
      lModel2.Metadata.AvailableFirmware.AddFirmwareVersion (30, 34, 0);
      lModel2.Metadata.AvailableFirmware.AddFirmwareVersion (30, 38, 0);
      lModel2.Metadata.AvailableFirmware.AddFirmwareVersion (30, 39, 0);
      lModel2.Metadata.AvailableFirmware.AddFirmwareVersion (30, 40, 0);
      lModel2.Metadata.AvailableFirmware.AddFirmwareVersion (30, 42, 0);

      // A driver instance is created only to obtain ECR220 programming metadata, with null as the
      // argument. Nothing here catches an exception from it, so one would propagate out of GetAll.
      var lTmpConverter = new ECR220 ();
      lModel2.Metadata.CashregisterFunctionalMetadata = lTmpConverter.GetProgrammingMetadata (null);
      lNewManufacturer.AvailableCashregisterModel.Add (lModel2);

      return lNewManufacturer;
    }

    /// <summary>
    /// Creates a model whose metadata has no serial interface, is programmable, and allows GUI
    /// programming only for Sampos. It also gets an empty firmware list and a programming tool
    /// looked up through DaoFactory.Instance for the model enum.
    /// </summary>
    private static CashregisterModel CreateECRModel(Common_Journal.General.Enumerals.Manufacturer pManufacturer, ECRModel pECRModel)
    {
      var lRetVal = new CashregisterModel();
      var lNewMetaData = new CashregisterModelMetadata
              {
                Manufacturer = pManufacturer,
                AsEnum = pECRModel,
                HasSerialInterface = false,
                IsProgrammable = true,
                IsProgrammableViaInteralGUI = pManufacturer == Common_Journal.General.Enumerals.Manufacturer.Sampos,
                Documents = new ECRDocumentListDTO (),
                ProgrammingTool = DaoFactory.Instance.ExternalProgrammingToolsDao.GetByModel (pECRModel),
                AvailableFirmware = new SoftwareVersionNumberList ()
              };

      // The three lookups below receive this model object, with ModelName already set, rather than
      // the enum.
      lRetVal.ModelName = pECRModel;

      lNewMetaData.Documents = DocumentRepository.CreateByModel (lRetVal);
      lNewMetaData.ExternalToolList = ExternalTools.GetByModel (lRetVal);
      lNewMetaData.Images = Images.CreateByModel (lRetVal);
      
      // The metadata is attached only after its documents, tools and images have been filled in.
      lRetVal.Metadata = lNewMetaData;
      return lRetVal;
    }

    /// <summary>
    /// Finds a model by manufacturer and model strings and returns null when nothing matches. For
    /// example, if the converters yield Sampos and ECR220, the search skips Sam4s, passes ECR120,
    /// and returns the ECR220 model built in GetSamposModels.
    /// </summary>
    public static CashregisterModel GetCashregisterModelByString(string pManufacturerAsString, string pInfoCashregisterModel)
    {
      // Each call builds a fresh catalogue through GetAll, so the returned model is not shared
      // with other callers.
      var lData = GetAll();

      if (lData == null)
      {
        throw new global::System.Exception("no cashregisterModels defined");
      }

      // A null or empty model or manufacturer string throws ArgumentNullException before either
      // conversion runs.
      if (string.IsNullOrEmpty (pInfoCashregisterModel))
      {
        throw new ArgumentNullException ("pInfoCashregisterModel");
      }

      if (string.IsNullOrEmpty (pManufacturerAsString))
      {
        throw new ArgumentNullException ("pManufacturerAsString");
      }

      // How unrecognised strings are handled is left to the two converters; the loop below only
      // compares the enums they return.
      var lSelectedManufacturer = ManufacturerString2ManufacturerEnum.Convert (pManufacturerAsString);
      var lECrModel = CashregisterModelString2CashregisterModelConverter.Convert (pInfoCashregisterModel);

      foreach (var lCurManufacturer in lData)
      {
        if (lCurManufacturer.AsEnum == lSelectedManufacturer)
        {
          var models = lCurManufacturer.AvailableCashregisterModel;
          if (models != null)
          {
            foreach (var lCurModel in models)
            {
              // Returns the first model of the matching manufacturer whose ModelName equals the
              // converted enum. Models of other manufacturers are never compared.
              if (lCurModel.ModelName == lECrModel)
              {
                return lCurModel;
              }
            }
          }
        }
      }
      // Reached when no manufacturer has the converted enum, its model list is null, or none of
      // its models matches.
      return null;
    }
  }
}
