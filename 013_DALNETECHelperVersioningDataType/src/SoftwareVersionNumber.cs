/*
 * A three-part version number (major, minor and fix level) built from ints, from three strings or
 * from one free-form string, with lenient parsing that turns any bad part into 0. Comparisons go
 * through CompareTo, which returns 1 when this version is lower than the other and -1 when it is
 * higher. GreaterThan, SmallerThan and Equals build on CompareTo. AddMajor and AddMinor bump one
 * part and reset the parts below it.
 */
using System;
using System.Linq;

namespace DALNETEC_Helper_Versioning.DataTypes
{
    [Serializable]
    public class SoftwareVersionNumber
    {
        /// <summary>
        /// XmlSerializer uses this parameterless constructor and the public setters to store
        /// versions inside the metadata files.
        /// </summary>
        public SoftwareVersionNumber()
        {
        }

        public SoftwareVersionNumber(string pMajor, string pMinor, string pBugfixingLevel)
        {
            SetVersion(pMajor, pMinor, pBugfixingLevel);
        }

        public SoftwareVersionNumber(string pAsString)
        {
            if (string.IsNullOrEmpty(pAsString))
                return;

            string tmpNew = "";

            // Keeps only digits and dots, so v1.2.3-beta gives 1.2.3 but 1.2.3-rc4 gives 1.2.34.
            // Empty pieces such as in 1..3 parse as 0, giving 1.0.3.
            foreach (var c in pAsString)
            {
                if (char.IsNumber(c) || ('.' == c))
                {
                    tmpNew = tmpNew + c;
                }
            }

            var splittedVersion = tmpNew.Split('.');
            string sMajor = "0";
            string sMinor = "0";
            string sBugfixing = "0";

            int cnt = splittedVersion.Count();

            // Fewer than three pieces leave the rest at 0, and extra pieces are ignored.
            if (cnt > 0)
                sMajor = splittedVersion[0];
            if (cnt > 1)
                sMinor = splittedVersion[1];
            if (cnt > 2)
                sBugfixing = splittedVersion[2];

            SetVersion(sMajor, sMinor, sBugfixing);
        }

        public SoftwareVersionNumber(SoftwareVersionNumber pSoftwareVersionNumber)
            : this(
                pSoftwareVersionNumber.Major.ToString(), pSoftwareVersionNumber.Minor.ToString(),
                pSoftwareVersionNumber.FixLevel.ToString()) {}

        /// <summary>
        /// No validation is done; negative parts are stored as given.
        /// </summary>
        public SoftwareVersionNumber(int pSoftwareVersion, int pMinor, int pBugfixingLevel)
        {
            Major = pSoftwareVersion;
            Minor = pMinor;
            FixLevel = pBugfixingLevel;
        }

        #region "versioning"

        public int Major { get; set; }

        public int Minor { get; set; }

        public int FixLevel { get; set; }

        #endregion

        /// <summary>
        /// Each part is parsed on its own, so one bad part, including null, sets only that part to
        /// 0.
        /// </summary>
        private void SetVersion(string pMajor, string pMinor, string pBugfixingLevel)
        {
            try
            {
                Major = int.Parse(pMajor);
            }
            catch (Exception)
            {
                Major = 0;
            }

            try
            {
                Minor = int.Parse(pMinor);
            }
            catch (Exception)
            {
                Minor = 0;
            }

            try
            {
                FixLevel = int.Parse(pBugfixingLevel);
            }
            catch (Exception)
            {
                FixLevel = 0;
            }
        }

        public bool IsZeroVersion()
        {
            return Minor == 0 && Major == 0 && FixLevel == 0;
        }

        public int CompareTo(SoftwareVersionNumber pOther)
        {
            if (pOther == null)
            {
                throw new ArgumentNullException(nameof(pOther));
            }
            
            // Example: 1.2.3 against 1.3.0 returns 1 at the minor step, and 1.3.0 against 1.2.3
            // returns -1.
            if (Major < pOther.Major)
                return 1;
            if (Major > pOther.Major)
                return -1;
            if (Minor < pOther.Minor)
                return 1;
            if (Minor > pOther.Minor)
                return -1;
            if (FixLevel < pOther.FixLevel)
                return 1;
            if (FixLevel > pOther.FixLevel)
                return -1;


            return 0;
        }

        /// <summary>
        /// Does not override object.Equals, so List.Contains and other default-equality lookups
        /// still compare references; a null argument throws ArgumentNullException.
        /// </summary>
        public bool Equals(SoftwareVersionNumber pOther)
        {
            return (CompareTo(pOther) == 0);
        }

        public override string ToString()
        {
            return Major + "." + Minor + "." + FixLevel;
        }

        public bool Equals(int pMajor, int pMinor, int pFixLevel)
        {
            return ((pMajor == Major) && (pMinor == Minor) &&
                    (pFixLevel == FixLevel));
        }
        public bool GreaterThan(int pMajor, int pMinor, int pBugFix)
        {
            // Strictly greater: CompareTo gives -1 only when this version is higher, e.g. 2.0.0
            // against 1.9.9.
            return CompareTo(new SoftwareVersionNumber(pMajor, pMinor, pBugFix)) <= -1;
        }

        public bool GreaterThan(SoftwareVersionNumber pDALNETECVersionNumberDTO)
        {
            return GreaterThan(pDALNETECVersionNumberDTO.Major, pDALNETECVersionNumberDTO.Minor,
                               pDALNETECVersionNumberDTO.FixLevel);
        }

        public bool SmallerThan(int pMajor, int pMinor, int pBugFix)
        {
            // Strictly smaller, mirroring GreaterThan.
            return CompareTo(new SoftwareVersionNumber(pMajor, pMinor, pBugFix)) >= 1;
        }

        public void AddMajor()
        {
            // Example: 1.4.7 becomes 2.0.0.
            Major++;
            Minor = 0;
            FixLevel = 0;
        }

        public void AddMinor()
        {
            // Example: 1.4.7 becomes 1.5.0.
            Minor++;
            FixLevel = 0;
        }

        public void AddBugfix()
        {
            FixLevel++;
        }
    }
}
