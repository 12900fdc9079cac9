/*
 * A three-part version number (major, minor, fix level) with parsing, comparison and increment
 * helpers. All string input goes through SetVersion, which turns any part that fails to parse into
 * 0, so malformed text never throws. CompareTo is the single ordering rule that the other
 * comparisons build on: it returns a positive value when this version is lower and a negative one
 * when it is higher. Equals does not override object.Equals, so == and List.Contains still compare
 * references.
 */
using System;
using System.Linq;

namespace Helper_Versioning.DataTypes
{
    [Serializable]
    public class SoftwareVersionNumber
    {
        public int Major { get; set; }
        
        public int Minor { get; set; }
        
        public int FixLevel { get; set; }

        /// <summary>
        /// XmlSerializer needs this parameterless form; it yields 0.0.0.
        /// </summary>
        public SoftwareVersionNumber()
        {
            SetVersion("0", "0", "0");
        }

        public SoftwareVersionNumber(string pMajor, string pMinor, string pBugfixingLevel)
        {
            SetVersion(pMajor, pMinor, pBugfixingLevel);
        }

        /// <summary>
        /// avoids version numbers like 0.
        /// </summary>
        /// <param name="pAsString"></param>
        public SoftwareVersionNumber(string pAsString)
        {
            string[] splits = pAsString.Split('.');
            string major = "0";
            string minor = "0";
            string fixLevel = "0";

            int count = splits.Count();
            if(count > 0)
            {
                major = splits[0];
            }
            if(count > 1)
            {
                minor = splits[1];
            }
            if(count > 2)
            {
                fixLevel = splits[2];
            }

            SetVersion(major, minor, fixLevel);
        }

        /// <summary>
        /// Rebuilds the number from the other's parts as text, which gives an independent copy; a
        /// null argument throws NullReferenceException.
        /// </summary>
        public SoftwareVersionNumber(SoftwareVersionNumber pSoftwareVersionNumberDTO)
            : this(pSoftwareVersionNumberDTO.Major.ToString(), pSoftwareVersionNumberDTO.Minor.ToString(), pSoftwareVersionNumberDTO.FixLevel.ToString())
        {
        }

        /// <summary>
        /// Takes the values as given without any check, so negative parts are kept.
        /// </summary>
        public SoftwareVersionNumber(int pSoftwareVersion, int pMinor, int pBugfixingLevel)
        {
            Major = pSoftwareVersion;
            Minor = pMinor;
            FixLevel = pBugfixingLevel;
        }

        /// <summary>
        /// Each part is parsed on its own, so one bad part does not reset the others. Null,
        /// non-numeric text such as 1a, or a value beyond the int range gives 0 for that part only.
        /// </summary>
        private void SetVersion(string pMajor, string pMinor, string pBugfixingLevel)
        {
            try
            {
                Major = int.Parse(pMajor);
            }
            catch(Exception)
            {
                Major = 0;
            }
            try
            {
                Minor = int.Parse(pMinor);
            }
            catch(Exception)
            {
                Minor = 0;
            }
            try
            {
                FixLevel = int.Parse(pBugfixingLevel);
            }
            catch(Exception)
            {
                FixLevel = 0;
            }
        }
        
        public bool IsZeroVersion()
        {
            return (Minor == 0 && Major == 0 && FixLevel == 0);
        }

        /// <summary>
        /// -1 = lesser
        /// 0 = equal
        /// 1 = greater
        /// </summary>
        /// <param name="pOther"></param>
        /// <returns></returns>
        public int CompareTo(SoftwareVersionNumber pOther)
        {
            if(pOther == null)
            {
                throw new ArgumentNullException("pOther");
            }
            // Compares major first, then minor, then fix level, and stops at the first difference:
            // 1.2.9 against 1.3.0 returns 1 at the minor step, because this is the lower version.
            if(Major < pOther.Major)
            {
                return 1;
            }
            if(Major > pOther.Major)
            {
                return -1;
            }
            if(Minor < pOther.Minor)
            {
                return 1;
            }
            if(Minor > pOther.Minor)
            {
                return -1;
            }
            if(FixLevel < pOther.FixLevel)
            {
                return 1;
            }
            return FixLevel > pOther.FixLevel ? -1 : 0;
        }

        /// <summary>
        /// Read the summary of method CompareTo
        /// </summary>
        /// <param name="pOther"></param>
        /// <returns></returns>
        public bool Equals(SoftwareVersionNumber pOther)
        {
            // A null argument throws ArgumentNullException through CompareTo instead of returning
            // false.
            return CompareTo(pOther) == 0;
        }

        public override string ToString()
        {
            string text = Major + ".";
            text = text + Minor + ".";
            text += FixLevel;
            return text;
        }

        public bool Equals(int pMajor, int pMinor, int pFixLevel)
        {
            return (pMajor == Major && pMinor == Minor && pFixLevel == FixLevel);
        }

        /// <summary>
        /// true if this *Object* is greater than the passed one
        /// </summary>
        /// <param name="pMajor"></param>
        /// <param name="pMinor"></param>
        /// <param name="pBugFix"></param>
        /// <returns></returns>
        public bool GreaterThan(int pMajor, int pMinor, int pBugFix)
        {
            // CompareTo returns -1 when this is higher, so 2.0.0 against 1.9.9 is true and two
            // equal versions give false.
            return CompareTo(new SoftwareVersionNumber(pMajor, pMinor, pBugFix)) <= -1;
        }

        public bool GreaterThan(SoftwareVersionNumber pDALNETECVersionNumberDTO)
        {
            return GreaterThan(pDALNETECVersionNumberDTO.Major, pDALNETECVersionNumberDTO.Minor, pDALNETECVersionNumberDTO.FixLevel);
        }

        /// <summary>
        /// true if this *Object* is smaller than the passed one
        /// </summary>
        /// <param name="pMajor"></param>
        /// <param name="pMinor"></param>
        /// <param name="pBugFix"></param>
        /// <returns></returns>
        public bool SmallerThan(int pMajor, int pMinor, int pBugFix)
        {
            // 1.0.0 against 1.0.1 returns 1 at the fix-level step, so the result is true.
            return CompareTo(new SoftwareVersionNumber(pMajor, pMinor, pBugFix)) >= 1;
        }

        /// <summary>
        /// Resets the lower parts: 1.4.2 becomes 2.0.0.
        /// </summary>
        public void AddMajor()
        {
            Major += 1;
            Minor = 0;
            FixLevel = 0;
        }

        /// <summary>
        /// 1.4.2 becomes 1.5.0, and Major is unchanged.
        /// </summary>
        public void AddMinor()
        {
            Minor += 1;
            FixLevel = 0;
        }

        /// <summary>
        /// Only the fix level grows: 1.4.2 becomes 1.4.3.
        /// </summary>
        public void AddBugfix()
        {
            FixLevel += 1;
        }
    }
}
