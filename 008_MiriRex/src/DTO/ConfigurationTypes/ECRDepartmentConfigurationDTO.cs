/*
 * Holds a named set of departments and department groups and marks whether it is the register's
 * current configuration. The copy constructor deep-copies the department list through
 * DepartmentDTO's own copy constructor. Equals compares configurations by name, current flag and
 * the departments position by position, using a field-by-field check rather than DepartmentDTO's
 * own equality. ToString reports the name with the department count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiriRex.DTO.Configuration;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class ECRDepartmentConfigurationDTO : IEquatable<ECRDepartmentConfigurationDTO>
    {
        public ECRDepartmentConfigurationDTO()
        {
        }

        /// <summary>
        /// The source must not be null: it is read without a check, so a null argument throws
        /// NullReferenceException.
        /// </summary>
        public ECRDepartmentConfigurationDTO(ECRDepartmentConfigurationDTO pOther)
        {
            IsCurrentConfiguration = pOther.IsCurrentConfiguration;
            ConfigurationName = pOther.ConfigurationName;
            // The copy always gets a list, which is empty when the source list is null.
            Departments = new List<DepartmentDTO>();
            ID = pOther.ID;
            if (pOther.Departments != null)
            {
                foreach (var department in pOther.Departments)
                {
                    Departments.Add(new DepartmentDTO(department));
                }
            }
        }

        /// <summary>
        /// Is this configuration the current configuration for the cash register?
        /// </summary>
        public bool IsCurrentConfiguration { get; set; }

        public long ID { get; set; }
        /// <summary>
        /// User entered configuration name.
        /// </summary>
        public string ConfigurationName { get; set; }

        public List<DepartmentGroupDTO> DepartmentGroups { get; set; }
        public List<DepartmentDTO> Departments { get; set; }

        #region IEquatable<ECRDepartmentConfigurationDTO> Members

        public override bool Equals(object pObj)
        {
            // Any object that is not an ECRDepartmentConfigurationDTO, including null, becomes
            // null through the as cast and so compares unequal.
            return Equals(pObj as ECRDepartmentConfigurationDTO);
        }

        /// <summary>
        /// ID and DepartmentGroups take no part, so two configurations with different IDs but the
        /// same name, flag and departments are equal.
        /// </summary>
        public bool Equals(ECRDepartmentConfigurationDTO pOther)
        {
            if (pOther == null)
            {
                return false;
            }

            if (ConfigurationName != pOther.ConfigurationName)
            {
                return false;
            }

            if (IsCurrentConfiguration != pOther.IsCurrentConfiguration)
            {
                return false;
            }

            // A null Departments list counts as empty, as in the copy constructor and ToString.
            var fDepartments = Departments ?? new List<DepartmentDTO>();
            var fOtherDepartments = pOther.Departments ?? new List<DepartmentDTO>();
            if (fDepartments.Count != fOtherDepartments.Count)
            {
                return false;
            }

            // Order matters: items are matched by index, so the same departments in a different
            // order compare unequal.
            for (int index = 0; index < fDepartments.Count; index++)
            {
                if (!DepartmentsEqual(fDepartments[index], fOtherDepartments[index]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Two nulls, or the same instance, match through ReferenceEquals, and one null against a
        /// value does not. Otherwise all eleven listed fields must match with ==.
        /// </summary>
        private static bool DepartmentsEqual(DepartmentDTO pA, DepartmentDTO pB)
        {
            if (ReferenceEquals(pA, pB)) return true;
            if (pA == null || pB == null) return false;

            return pA.DepartmentID == pB.DepartmentID
                && pA.Name == pB.Name
                && pA.NormalSingleAsInt == pB.NormalSingleAsInt
                && pA.PositiveNegativeAsInt == pB.PositiveNegativeAsInt
                && pA.Taxrate == pB.Taxrate
                && pA.TakeOutTaxrate == pB.TakeOutTaxrate
                && pA.Price == pB.Price
                && pA.HashAsInt == pB.HashAsInt
                && pA.DepartmentGroupID == pB.DepartmentGroupID
                && pA.HaloAsInt == pB.HaloAsInt
                && pA.LaloAsInt == pB.LaloAsInt;
        }

        #endregion

        public override string ToString()
        {
            var fAmountofDepartments = 0;
            if (Departments != null)
            {
                fAmountofDepartments = Departments.Count;
            }

            if (!string.IsNullOrEmpty(ConfigurationName))
            {
                return ConfigurationName + " amount " + fAmountofDepartments;
            }

            return "no name. amount " + fAmountofDepartments;
        }
    }
}
