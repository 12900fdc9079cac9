/*
 * Holds one password per region and compares two such settings region by region.
 */
using System;
using System.Collections.Generic;
using MiriRex.Enum.SoftwareSwitches;

namespace MiriRex.DTO.SoftwareConfiguration
{
    /// <summary>
    /// Einstellungen für Sicherheitsaspekte für die Software
    /// </summary>
    [Serializable]
    public class SoftwareSecuritySettingsDTO:IEquatable<SoftwareSecuritySettingsDTO>
    {
        public List<PasswordDTO> RegionPasswords { get; set; }

        /// <summary>
        /// Two null lists are equal, and a null list never equals a non-null one. Otherwise only
        /// regions found in both lists are compared, and only by Password. A region present in just
        /// one list is not checked, so lists of different lengths can still be equal.
        /// </summary>
        public bool Equals(SoftwareSecuritySettingsDTO pOther) {
            if(RegionPasswords == null && pOther.RegionPasswords != null) return false;
            if(RegionPasswords != null && pOther.RegionPasswords == null) return false;
            if(RegionPasswords == null && pOther.RegionPasswords == null) return true;
            foreach(var lPasswordDTO in RegionPasswords) {
                foreach(var lOtherPasswordDTO in pOther.RegionPasswords) {
                    if(lOtherPasswordDTO.PasswordRegion == lPasswordDTO.PasswordRegion) {
                        if(lOtherPasswordDTO.Password != lPasswordDTO.Password) return false;
                    }
                }
            }
            return true;
        }
    }
}
