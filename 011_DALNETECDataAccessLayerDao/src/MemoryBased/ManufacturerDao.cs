/*
 * Serves cash register models from an in-memory list of manufacturers that Init loads from
 * CashregisterRepo. Lookups flatten the models of all manufacturers into one CashregisterModelList
 * and find an entry by its model enum. They clear that entry's Serial and, when a firmware version
 * is given, return it only if the model's firmware list contains that version. String overloads
 * first convert model names and firmware strings through helper converters. Manufacturer lookup
 * walks the loaded items directly and throws when no manufacturer has the model.
 */
using System;
using System.Collections.Generic;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using MiriRex.DTO.Cashregister.ECRModel;
using MiriRex.DTO.Cashregister.KeyboardType;
using MiriRex.Helper;
using DALNETEC_DataAccessLayer.Helper;
using DALNETEC_DataAccessLayer.Dao.Abstract;
using DALNETEC_DataAccessLayer.Dao.Interface;
using Helper_Versioning.DataTypes;
using Manufacturer = MiriRex.DTO.Cashregister.Manufacturer.Manufacturer;

namespace DALNETEC_DataAccessLayer.Dao.MemoryBased
{
    internal class ManufacturerDao : AMemoryBasedDao<Manufacturer>, IManufacturerDao
    {
        /// <summary>
        /// Supplies the manufacturer list that the base class exposes through base.GetAll and
        /// Items.
        /// </summary>
        protected override List<Manufacturer> Init()
        {
            return CashregisterRepo.CashregisterRepo.GetAll();
        }

        public Manufacturer GetByID(long pID)
        {
            throw new NotImplementedException();
        }

        public bool Exists(Manufacturer pObject)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds a new flattened list on every call. Manufacturers that are null or have no model
        /// list are skipped, and an empty list is returned when the base list is null.
        /// </summary>
        public CashregisterModelList GetAll()
        {
            var lRetVal = new CashregisterModelList();

            List<Manufacturer> lListOfManufacturers = base.GetAll();

            if (lListOfManufacturers != null)
            {
                foreach (var lCashregisterManufacturer in lListOfManufacturers)
                {
                    if (lCashregisterManufacturer != null && lCashregisterManufacturer.AvailableCashregisterModel != null)
                    {
                        lRetVal.AddRange(lCashregisterManufacturer.AvailableCashregisterModel);
                    }
                }
            }

            return lRetVal;
        }

        /// <summary>
        /// Returns the best matching ECRModel for the given input
        ///
        /// A given KeyboardType is not supported
        /// </summary>
        public CashregisterModel GetModel(ECRModel pModel, SoftwareVersionNumber pFirmwareVersion, KeyboardMetadata pKeyboardType)
        {
            // Only a null keyboard argument is handled; it delegates to the firmware-only
            // overload.
            if (pKeyboardType == null)
            {
                return GetModel(pModel, pFirmwareVersion);
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns null when the model is not found, has no metadata or firmware list, or
        /// ContainsFirmware rejects the version. On a match, the requested version is written onto
        /// the returned model.
        /// </summary>
        public CashregisterModel GetModel(ECRModel pModelEnum, SoftwareVersionNumber pSoftwareVersion)
        {
            CashregisterModel lModel = GetModel(pModelEnum);
            if (lModel != null && lModel.Metadata != null && lModel.Metadata.AvailableFirmware != null)
            {
                var lMatchedRevision = lModel.Metadata.AvailableFirmware.ContainsFirmware(pSoftwareVersion);
                if (lMatchedRevision)
                {
                    lModel.SoftwareVersionNumber = pSoftwareVersion;
                    return lModel;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the ECRModel for the given model enum
        /// </summary>
        public CashregisterModel GetModel(ECRModel pAsEnum)
        {
            // Each call rebuilds the flattened list through GetAll, so the cost grows with the
            // total number of models.
            CashregisterModel lRetVal = null;

            CashregisterModelList lModelList = GetAll();
            if (lModelList != null)
            {
                lRetVal = lModelList.GetByEnum(pAsEnum);
            }

            if (lRetVal != null)
            {
                // Serial is cleared on the object that GetByEnum returns, so callers always get a
                // model with an empty serial.
                lRetVal.Serial = "";
            }

            return lRetVal;
        }

        public Manufacturer GetManufacturerByModel(ECRModel pModel)
        {
            if (this.Items != null)
            {
                // The first manufacturer whose model list contains the enum wins, and the loop
                // returns at once.
                foreach (Manufacturer lManufacturer in this.Items)
                {
                    if (lManufacturer.AvailableCashregisterModel != null)
                    {
                        foreach (CashregisterModel lCashregisterModel in lManufacturer.AvailableCashregisterModel)
                        {
                            if (lCashregisterModel.ModelName == pModel)
                            {
                                return lManufacturer;
                            }
                        }
                    }
                }
            }

            // Callers must handle this exception, because a missing model is not reported by
            // returning null.
            throw new Exception("Model not found");
        }

        public CashregisterModel GetModel(string pValue)
        {
            ECRModel lModelNameAsEnum = ModelName2EnumConverter.Convert(pValue);
            // The converter signals an unrecognised name with Unknown. The input text is then
            // passed as the exception's parameter name.
            if (lModelNameAsEnum == ECRModel.Unknown)
            {
                throw new ArgumentOutOfRangeException("pValue: " + pValue);
            }

            return GetModel(lModelNameAsEnum);
        }

        public CashregisterModel GetModel(string pModelNameAsString, string pFirmwareAsString)
        {
            // Unlike the single-string overload, an Unknown result is not rejected here and goes
            // on to the lookup.
            ECRModel lModelNameAsEnum = ModelName2EnumConverter.Convert(pModelNameAsString);

            // A null or empty firmware string skips the version check entirely.
            if (string.IsNullOrEmpty(pFirmwareAsString))
            {
                return GetModel(lModelNameAsEnum);
            }

            var lFirmware = FirmwareVersionString2SoftwareVersionConverter.Convert(pFirmwareAsString);

            return GetModel(lModelNameAsEnum, lFirmware);
        }

        public bool ModelExists(CashregisterModel pModel)
        {
            // pModel must not be null. The result is true only when the model exists and its
            // firmware list contains the version; the lookup also writes that version onto the
            // stored model it finds.
            return GetModel(pModel.ModelName, pModel.SoftwareVersionNumber) != null;
        }

        public CashregisterModel GetByRegisterInfo(RegisterInfo pRegisterInfo)
        {
            if (pRegisterInfo == null)
            {
                // A null register info is rejected up front, before any lookup runs.
                throw new ArgumentNullException("pRegisterInfo");
            }

            return GetModel(pRegisterInfo.CashregisterModel, pRegisterInfo.SoftwareVersion);
        }
    }
}
