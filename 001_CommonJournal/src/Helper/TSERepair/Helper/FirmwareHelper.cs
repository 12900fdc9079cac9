/*
 * Looks up the newest firmware version for a cash register model name in a fixed table. The name
 * is normalised by removing hyphens and turning NR500 into NR5x, then parsed into ECRModel, with
 * NR400 mapped to NR420. For example, NR-500 becomes NR5x and yields 3.15.0.
 */
using System;
using System.Collections.Generic;
using Common_Journal.General.Enumerals;

namespace Common_Journal.Helper.TSERepair.Helper
{
    public static class FirmwareHelper
    {
        /// <summary>
        /// The table is built anew on each call, so supporting another model means adding an entry
        /// here.
        /// </summary>
        private static Dictionary<ECRModel, Version> GetLatestVersions()
        {
            Dictionary<ECRModel, Version> tRet = new Dictionary<ECRModel, Version>()
            {        
                { ECRModel.ECR120, new Version(2, 50, 0)},
                { ECRModel.NR5x, new Version(3, 15, 0)},
                { ECRModel.ER900, new Version(3, 1, 0)},
                { ECRModel.NR420, new Version(3, 15, 0)}
            };
            return tRet;
        }

        /// <summary>
        /// A name that does not parse yields an empty Version (0.0), while a parsed model missing
        /// from the table yields null, so callers must handle both.
        /// </summary>
        public static Version GetNewestFirmwareByModel(string pModel)
        {
            if (string.IsNullOrEmpty(pModel))
            {
                throw new ArgumentNullException();
            }

            string tNormalized = NormalizeModel(pModel);
            ECRModel tNormalizedAsEnum;
            try
            {
                tNormalizedAsEnum = CashregisterModelString2Enum(tNormalized);
            }
            catch (Exception)
            {
                return new Version();
            }

            Dictionary<ECRModel, Version> tData = GetLatestVersions();
            if (tData != null)
            {
                foreach (var vData in tData)
                {
                    if (vData.Key == tNormalizedAsEnum)
                    {
                        return vData.Value;
                    }
                }
            }

            return null;
        }

        private static ECRModel CashregisterModelString2Enum(string pNormalized)
        {
            if (pNormalized == "NR400")
            {
                return ECRModel.NR420;
            }
            // Enum.Parse is case-sensitive here, so nr5x fails and leads to the empty Version.
            return (ECRModel) Enum.Parse(typeof(ECRModel), pNormalized);
        }
        private static string NormalizeModel(string pModel)
        {
            if (string.IsNullOrEmpty(pModel))
            {
                return "";
            }
            string tRet = pModel;
            tRet = tRet.Replace("-", "");
            if (tRet == "NR500")
            {
                tRet = "NR5x";
            }
            return tRet;
        }
    }
}
