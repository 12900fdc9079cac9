/*
 * Models the departments of a cash register configuration. DepartmentList holds Department objects
 * and offers deep copy, replace-by-instance, sorting and lookup by DepartmentID.
 * CashregisterDepartmerntConfiguration names a set of departments and groups and defines value
 * equality over them. Each switch on Department is stored as an int property with an enum view
 * that casts back and forth, and the colour is kept as a string that is parsed on each read.
 * Inside this namespace, System.TaxConfig resolves to MiriRex.DTO.Configuration.System.TaxConfig,
 * not to the framework's System.
 */
using MiriRex.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Xml.Serialization;

namespace MiriRex.DTO.Configuration.Department
{
    public class DepartmentList : List<Department>
    {
        #region Constructor
        public DepartmentList() { }

        /// <summary>
        /// Each Department is rebuilt with its copy constructor, so edits to the copy do not touch
        /// the source; a null source gives an empty list.
        /// </summary>
        public DepartmentList(DepartmentList pOtherDepartments)
        {
            if (pOtherDepartments != null)
            {
                foreach (Department department in pOtherDepartments)
                {
                    Add(new Department(department));
                }
            }
        }

        #endregion

        public void AddOrRefresh(Department pModel)
        {
            if (pModel == null) return;

            // Because Department does not override Equals, List.Remove looks for the same
            // instance. An instance already present is therefore moved to the end, and any other
            // object is simply appended.
            this.Remove(pModel);
            this.Add(pModel);
        }

        private Department GetByID(long pID)
        {
            foreach (Department dept in this)
            {
                if (dept.DepartmentID == pID)
                {
                    return dept;
                }
            }

            return null;
        }

        public void SortByID()
        {
            // OrderBy is a stable sort, so departments sharing an ID keep their relative order.
            // The list is then refilled in place, so existing references to it see the new order.
            var sorted = this.OrderBy(p => p.DepartmentID).ToList();
            this.Clear();
            foreach (var model in sorted)
            {
                this.Add(model);
            }
        }

        public Department GetByDepartmentID(long pDepartmentID)
        {
            // Returns the first department with a matching ID, or null when none matches.
            foreach (Department dept in this)
            {
                if (dept.DepartmentID == pDepartmentID)
                {
                    return dept;
                }
            }

            return null;
        }
    }

    public class Department
    {
        
        #region Constructor

        public Department()
        {
        }

        /// <summary>
        /// Copies the switch values and IDs listed here. The two TaxRate references are shared with
        /// pOther, and the colour, PluType and BelongsToConfiguration keep their defaults.
        /// </summary>
        public Department(Department pOther)
        {
            DepartmentID           = pOther.DepartmentID;
            Name                   = pOther.Name;
            NormalSingle           = pOther.NormalSingle;
            PositiveNegative       = pOther.PositiveNegative;
            Taxrate                = pOther.Taxrate;
            TakeOutTaxrate         = pOther.TakeOutTaxrate;
            Price                  = pOther.Price;
            Hash                   = pOther.Hash;
            DepartmentGroupID      = pOther.DepartmentGroupID;
            Halo                   = pOther.Halo;
            Lalo                   = pOther.Lalo;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Backing text for DepartmentColor, in the form produced by Color.ToString().
        /// </summary>
        private string mColor;

        /// <summary>
        /// HashAsInt holds the stored value and Hash only casts it, so any integer, whether defined
        /// in YesNo or not, round-trips unchanged.
        /// </summary>
        public int HashAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo Hash
        {
            get
            {
                return (ECRConfigurationSwitches.YesNo) HashAsInt;
            }
            set
            {
                HashAsInt = (int) value;
            }
        }

        public int DepartmentGroupID { get; set; }

        public System.TaxConfig.TaxRate Taxrate { get; set; }
        public System.TaxConfig.TaxRate TakeOutTaxrate { get; set; }

        public int HaloAsInt { get; set; }
        /// <summary>
        /// XmlIgnore leaves HaloAsInt as the only serialized form of this switch.
        /// </summary>
        [XmlIgnore]
        public ECRConfigurationSwitches.Halo Halo
        {
            get
            {
                return (ECRConfigurationSwitches.Halo) HaloAsInt;
            }

            set
            {
                HaloAsInt = (int) value;
            }
        }

        public int LaloAsInt { get; set; }
        [XmlIgnore]
        public ECRConfigurationSwitches.Halo Lalo
        {
            get
            {
                return (ECRConfigurationSwitches.Halo) LaloAsInt;
            }

            set
            {
                LaloAsInt = (int) value;
            }
        }

        public long DepartmentID { get; set; }
        public string Name { get; set; }
        public int NormalSingleAsInt { get; set; }
        public ECRConfigurationSwitches.NormalSingle NormalSingle
        {
            get
            {
                return (ECRConfigurationSwitches.NormalSingle) NormalSingleAsInt;
            }

            set
            {
                NormalSingleAsInt = (int) value;
            }
        }

        public int PositiveNegativeAsInt { get; set; }
        public ECRConfigurationSwitches.PositiveNegative PositiveNegative
        {
            get
            {
                return (ECRConfigurationSwitches.PositiveNegative) PositiveNegativeAsInt;
            }

            set
            {
                PositiveNegativeAsInt = (int) value;
            }
        }

        public int Price { get; set; }

        /// <summary>
        /// The ID and the object reference are set independently; nothing here keeps them in
        /// agreement.
        /// </summary>
        public long BelongsToConfigurationID { get; set; }
        public CashregisterDepartmerntConfiguration BelongsToConfiguration { get; set; }

        public Color DepartmentColor
        {
            get
            {
                // Empty or whitespace text, which is the state of a new Department, reads as
                // default(Color), with all channels zero.
                if (string.IsNullOrWhiteSpace(mColor))
                {
                    return new Color();
                }
                
                object convertResult = ColorConverter.ConvertFromString(mColor);
                if (convertResult != null)
                {
                    return (Color)convertResult;
                }
                return new Color();
            }
            set
            {
                // Color.ToString() yields a hex string such as "#FFFF0000" for red, which
                // ConvertFromString parses back to the same colour.
                mColor = value.ToString();
            }
        }
        /// <summary>
        /// Public field backing DepartmentPluType.
        /// </summary>
        public int DepartmentTypeAsInt;
        public ECRConfigurationSwitches.PluType DepartmentPluType
        {
            get
            {
                return (ECRConfigurationSwitches.PluType)DepartmentTypeAsInt;
            }

            set
            {
                DepartmentTypeAsInt = (int)value;
            }
        }

        #endregion

        public override string ToString()
        {
            string res = "Dep: ";

            // For example, ID 3 named "Food" gives "Dep: 3 Food" followed by a newline.
            res += DepartmentID + " " + Name + "\n";

            return res;
        }
    }

    public class CashregisterDepartmerntConfiguration : IEquatable<CashregisterDepartmerntConfiguration>
    {
        #region Constructor

        public CashregisterDepartmerntConfiguration()
        {
        }

        public CashregisterDepartmerntConfiguration(CashregisterDepartmerntConfiguration pOther)
        {
            // A null source leaves every property at its default, including a null Departments
            // list.
            if (pOther == null) return;

            IsCurrentConfiguration = pOther.IsCurrentConfiguration;
            ConfigurationName      = pOther.ConfigurationName;
            // Departments are deep-copied through DepartmentList's copy constructor;
            // DepartmentGroups is not copied and stays null.
            Departments            = new DepartmentList(pOther.Departments);
            ID                     = pOther.ID;
        }

        #endregion

        #region Properties

        public bool   IsCurrentConfiguration { get; set; }
        public long   ID                     { get; set; }
        public string ConfigurationName      { get; set; }
        public DepartmentGroupList DepartmentGroups { get; set; }
        public DepartmentList      Departments      { get; set; }
        #endregion

        #region IEquatable<CashregisterDepartmerntConfiguration>

        public override bool Equals(object pObj)
        {
            // Any object that is not a CashregisterDepartmerntConfiguration becomes null here and
            // so compares unequal.
            return this.Equals(pObj as CashregisterDepartmerntConfiguration);
        }

        /// <summary>
        /// ID and DepartmentGroups are ignored. Departments are compared position by position, so
        /// the order matters. A null Departments list counts as empty, as in the copy constructor.
        /// </summary>
        public bool Equals(CashregisterDepartmerntConfiguration pOther)
        {
            if (null == pOther)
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

            var departments = Departments ?? new DepartmentList();
            var otherDepartments = pOther.Departments ?? new DepartmentList();
            // For example, if one side has two departments and the other has none, the check fails
            // here before any department is inspected.
            if (departments.Count != otherDepartments.Count)
            {
                return false;
            }

            for (int i = 0; i < departments.Count; i++)
            {
                if (!DepartmentsEqual(departments[i], otherDepartments[i]))
                {
                    return false;
                }
            }

            return true;
        }

        private static bool DepartmentsEqual(Department pA, Department pB)
        {
            // Two nulls, or the same object twice, count as equal; exactly one null does not.
            if (ReferenceEquals(pA, pB)) return true;
            if (pA == null || pB == null) return false;

            // The raw AsInt values are compared. Colour, PluType and BelongsToConfiguration are
            // not part of the comparison.
            return pA.DepartmentID == pB.DepartmentID
                && pA.Name == pB.Name
                && pA.NormalSingleAsInt == pB.NormalSingleAsInt
                && pA.PositiveNegativeAsInt == pB.PositiveNegativeAsInt
                && TaxratesEqual(pA.Taxrate, pB.Taxrate)
                && TaxratesEqual(pA.TakeOutTaxrate, pB.TakeOutTaxrate)
                && pA.Price == pB.Price
                && pA.HashAsInt == pB.HashAsInt
                && pA.DepartmentGroupID == pB.DepartmentGroupID
                && pA.HaloAsInt == pB.HaloAsInt
                && pA.LaloAsInt == pB.LaloAsInt;
        }

        private static bool TaxratesEqual(System.TaxConfig.TaxRate pA, System.TaxConfig.TaxRate pB)
        {
            if (ReferenceEquals(pA, pB)) return true;
            if (pA == null || pB == null) return false;

            // Both the integer Rate and RateAsDouble must match, the latter with exact double
            // equality.
            return pA.TaxID == pB.TaxID
                && pA.Rate == pB.Rate
                && pA.RateAsDouble == pB.RateAsDouble
                && pA.TaxClassification == pB.TaxClassification;
        }
        #endregion

        public override string ToString()
        {
            int departmentAmount = 0;
            if (Departments != null)
            {
                departmentAmount = Departments.Count;
            }

            if (!string.IsNullOrEmpty(ConfigurationName))
            {
                // For example, "Main" with three departments gives "Main amount 3", and an unnamed
                // one with no list gives "no name. amount 0".
                return ConfigurationName + " amount " + departmentAmount;
            }

            return "no name. amount " + departmentAmount;
        }

        public Department GetByDepartmentID(long pDepartmentID)
        {
            // Forwards to the list's first-match lookup; a missing Departments list yields null.
            if (Departments != null)
            {
                return Departments.GetByDepartmentID(pDepartmentID);
            }
            return null;
        }
    }
}
