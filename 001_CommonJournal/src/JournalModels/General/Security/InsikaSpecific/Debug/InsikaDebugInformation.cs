/*
 * Collects typed Insika debug values in insertion order.
 */
using Helper_Versioning.DataTypes;
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug
{
    [Serializable]
    public class InsikaDebugInformation : List<DebugInformationItem>
    {
        /// <summary>
        /// Returns the first value stored for pType, or null when none exists. AddInfo never
        /// replaces an entry, so later entries of the same type are never returned here.
        /// </summary>
        public string GetInfoByType(InsikaDebugInfoType pType)
        {
            foreach (DebugInformationItem d in this)
            {
                if (d.Type == pType) return d.Value;
            }
            return null;
        }

        public void AddInfo(InsikaDebugInfoType pType, string pValue)
        {
            Add(new DebugInformationItem()
            {
                Type = pType,
                Value = pValue
            });
        }
    }
}
