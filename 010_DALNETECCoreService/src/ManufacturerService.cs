/*
 * Reads cash register model descriptions through DaoFactory.Instance.ManufacturerDao and shapes
 * them for callers. GetAllModel and the enum-based BuildModel pass straight through to the DAO,
 * log any failure and rethrow it unchanged. The string-based BuildModel uses the DAO's match only
 * for its name and metadata, and fills in firmware and keyboard itself. GetPossibleModels with a
 * flag can narrow the result of the one-argument GetPossibleModels overload to models with a
 * serial interface.
 */
using System;
using System.Collections.Generic;
using MiriRex.DTO;
using MiriRex.DTO.Cashregister.ECRModel;
using MiriRex.DTO.Cashregister.KeyboardType;
using DALNETEC_Core.Service.ServiceContract;
using DALNETEC_DataAccessLayer;
using MiriRex.Helper;
using DALNETEC_DataAccessLayer.Helper;

namespace DALNETEC_Core.Service
{
    public partial class ManufacturerService : AService , IManufacturerService
    {

        #region Con-/Destructor

        public ManufacturerService() : base("manufacturerService") 
        {
        }

        #endregion

        #region Implementation of IManufacturerService

        public CashregisterModelList GetAllModel()
        {
            try
            {
                return DaoFactory.Instance.ManufacturerDao.GetAll();
            }
            catch (Exception ex)
            {
                Log.Error("could not load all ECRmodels", ex);
                // A bare throw keeps the original exception and stack trace after logging, so
                // callers see the DAO's error rather than a wrapper.
                throw;
            }
        }

        public CashregisterModel BuildModel(Common_Journal.General.Enumerals.ECRModel pAsEnum,
                                            Helper_Versioning.DataTypes.SoftwareVersionNumber pFirmware = null,
                                            KeyboardMetadata pKeyboardType = null)
        {
            try
            {
                return DaoFactory.Instance.ManufacturerDao.GetModel(pAsEnum, pFirmware, pKeyboardType);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                throw;
            }
        }


        public CashregisterModel BuildModel(string pModelAsString, string pFirmwareAsString)
        {
            var model = new CashregisterModel();
            // When the DAO finds no match, the method returns null rather than a half-filled
            // model; exceptions from this lookup are not caught here.
            var dbModel = DaoFactory.Instance.ManufacturerDao.GetModel(pModelAsString, pFirmwareAsString);
            if (dbModel == null)
            {
                return null;
            }
            // Metadata is copied only when the stored entry has it; otherwise the new model keeps
            // whatever Metadata its constructor sets.
            if (dbModel.Metadata != null)
            {
                model.Metadata = dbModel.Metadata;
            }

            model.ModelName = dbModel.ModelName;
            // The firmware version comes from converting the argument string, not from the stored
            // entry.
            model.SoftwareVersionNumber = FirmwareVersionString2SoftwareVersionConverter.Convert(pFirmwareAsString);
            // The strings carry no keyboard information, so the keyboard type is always set to
            // Unknown here.
            model.KeyboardType = new KeyboardMetadata()
            {
                KeyboardKeyType = Common_Journal.General.Enumerals.KeyboardKeyType.Unknown
            };
            return model;
        }

        /// <summary>
        /// Builds a new list and leaves the input untouched. A null input gives an empty list, and
        /// null entries and entries whose AsEnum is VX805 are dropped. The rest keep their order,
        /// so [A, null, VX805, B] gives [A, B].
        /// </summary>
        private static List<CashregisterModelMetadata> FilterUnknown(List<CashregisterModelMetadata> pResult)
        {
            var retVal = new List<CashregisterModelMetadata>();
            if (pResult != null)
            {
                foreach (var m in pResult)
                {
                    if (m != null && m.AsEnum != Common_Journal.General.Enumerals.ECRModel.VX805)
                    {
                        retVal.Add(m);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// When pOnlyWithSerialInterface is true, only models with a serial interface are kept, in their original order.
        /// When it is false, the unfiltered list is returned as it is.
        /// </summary>
        public List<CashregisterModelMetadata> GetPossibleModels(CashregisterModelMetadata pModel, bool pOnlyWithSerialInterface)
        {
            // With the flag false, the overload's list itself is returned, so changes to it reach
            // that same instance; with the flag true, a new list is built.
            var tmp = GetPossibleModels(pModel);
            if (pOnlyWithSerialInterface)
            {
                var res = new List<CashregisterModelMetadata>();
                foreach (var m in tmp)
                {
                    if (m.HasSerialInterface)
                    {
                        res.Add(m);
                    }
                }
                return res;
            }
            return tmp;
        }
        #endregion
    }
}
