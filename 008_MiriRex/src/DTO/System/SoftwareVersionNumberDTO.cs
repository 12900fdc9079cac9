/*
 * Stores a three-part version number (Major.Minor.FixLevel) and compares and increments it. String
 * constructors go through SetVersion, which turns each part that fails to parse into 0. The int
 * constructor assigns the parts directly. CompareTo is the base for Equals, GreaterThan and
 * SmallerThan. Its sign is the reverse of the usual ordering: it gives -1 when this version is
 * higher.
 */
using System;
using System.Linq;

namespace MiriRex.DTO.System {
    [Serializable]
    public class SoftwareVersionNumberDTO : IComparable<SoftwareVersionNumberDTO>, IEquatable<SoftwareVersionNumberDTO> {
        public int Major { get; set; }
        public int Minor { get; set; }
        public int FixLevel { get; set; }

        #region Konstruktoren

        public SoftwareVersionNumberDTO() {
            SetVersion("0", "0", "0");
        }

        public SoftwareVersionNumberDTO(string pMajor, string pMinor, string pBugfixingLevel) {
            SetVersion(pMajor, pMinor, pBugfixingLevel);
        }

        public SoftwareVersionNumberDTO(string pAsString) {
            string[] lSplit = pAsString.Split('.');
            string lMajor = "0";
            string lMinor = "0";
            string lFixLevel = "0";
            int lCount = lSplit.Count();
            if(lCount > 0)lMajor = lSplit[0];
            if(lCount > 1)lMinor = lSplit[1];
            if(lCount > 2)lFixLevel = lSplit[2];
            SetVersion(lMajor, lMinor, lFixLevel);
        }

        public SoftwareVersionNumberDTO(SoftwareVersionNumberDTO pSoftwareVersionNumberDTO)
            : this(pSoftwareVersionNumberDTO.Major.ToString(), pSoftwareVersionNumberDTO.Minor.ToString(),
                pSoftwareVersionNumberDTO.FixLevel.ToString()) {
        }

        public SoftwareVersionNumberDTO(int pSoftwareVersion, int pMinor, int pBugfixingLevel) {
            this.Major = pSoftwareVersion;
            this.Minor = pMinor;
            this.FixLevel = pBugfixingLevel;
        }

        #endregion

        /// <summary>
        /// Each part is parsed on its own, so one bad part does not reset the others. For example,
        /// ("2", "x", "5") gives 2.0.5.
        /// </summary>
        private void SetVersion(string pMajor, string pMinor, string pBugfixingLevel) {
            try {
                Major = int.Parse(pMajor);
            }
            catch(Exception) {
                Major = 0;
            }
            try {
                Minor = int.Parse(pMinor);
            }
            catch(Exception) {
                Minor = 0;
            }
            try {
                FixLevel = int.Parse(pBugfixingLevel);
            }
            catch(Exception) {
                FixLevel = 0;
            }
        }

        public bool IsZeroVersion() {
            return Minor == 0 && Major == 0 && FixLevel == 0;
        }

        #region IComparable<SoftwareVersionNumberDTO> Members

        /// <summary>
        /// Compares Major first, then Minor, then FixLevel. It returns 1 when this version is lower
        /// than pOther and -1 when it is higher. For example, 2.1.0 against 2.0.5: the Majors are
        /// equal and Minor 1 &gt; 0, so the result is -1.
        /// </summary>
        public int CompareTo(SoftwareVersionNumberDTO pOther) {
            if (pOther == null) {
                throw new ArgumentNullException(nameof(pOther));
            }
            if(this.Major < pOther.Major) return 1;
            if(this.Major > pOther.Major) return -1;

            if(this.Minor < pOther.Minor) return 1;
            if(this.Minor > pOther.Minor) return -1;

            if(this.FixLevel < pOther.FixLevel) return 1;
            if(this.FixLevel > pOther.FixLevel) return -1;
            return 0;
        }

        #endregion


        public bool Equals(SoftwareVersionNumberDTO pOther) {
            return CompareTo(pOther) == 0;
        }

        public override string ToString() {
            return Major.ToString() + "." + Minor.ToString() + "." + FixLevel.ToString();
        }


        public bool Equals(int pMajor, int pMinor, int pFixLevel) {
            return pMajor == Major && pMinor == Minor && pFixLevel == FixLevel;
        }

        /// <summary>
        /// True when CompareTo is -1, meaning this version is higher. For example, 2.1.0
        /// GreaterThan(2, 0, 5) is true.
        /// </summary>
        public bool GreaterThan(int pMajor, int pMinor, int pBugFix) {
            return CompareTo(new SoftwareVersionNumberDTO(pMajor, pMinor, pBugFix)) <= -1;
        }

        public bool GreaterThan(SoftwareVersionNumberDTO pDALNETECVersionNumberDTO) {
            return GreaterThan(pDALNETECVersionNumberDTO.Major, pDALNETECVersionNumberDTO.Minor, pDALNETECVersionNumberDTO.FixLevel);
        }

        /// <summary>
        /// True when CompareTo is 1, meaning this version is lower than the given one.
        /// </summary>
        public bool SmallerThan(int pMajor, int pMinor, int pBugFix) {
            return CompareTo(new SoftwareVersionNumberDTO(pMajor, pMinor, pBugFix)) >= 1;
        }

        /// <summary>
        /// Raising Major resets Minor and FixLevel to 0, so 1.4.7 becomes 2.0.0.
        /// </summary>
        public void AddMajor() {
            this.Major++;
            this.Minor = 0;
            this.FixLevel = 0;
        }

        /// <summary>
        /// Raising Minor resets FixLevel, so 1.4.7 becomes 1.5.0.
        /// </summary>
        public void AddMinor() {
            this.Minor++;
            this.FixLevel = 0;
        }

        public void AddBugfix() {
            this.FixLevel++;
        }
    }
}
