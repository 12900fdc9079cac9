using System;

namespace MiriRex.Helper
{
    public static class VersionComparer
    {
        /// <summary>
        /// Compares two DALNETECVersions. Returns true, if pVersion1 is bigger or equal than pSubjectVersion.
        /// </summary>
        public static bool AtLeast(string pVersion1, string pSubjectVersion)
        {
            // True only for a Compare result of 0 or 1; Compare runs twice, parsing both strings
            // each time.
            return Compare(pVersion1, pSubjectVersion) == 0 || Compare(pVersion1, pSubjectVersion) == 1;
        }

        /// <summary>
        /// Compares Versions in Format DALNETECVersion, invokes exceptions if Format isn't right
        /// </summary>
        public static int Compare(string pVersion1, string pVersion2)
        {
            Version version1 = StringToVersion(pVersion1), version2 = StringToVersion(pVersion2);
            // Version.CompareTo answers -1 for the newer instance, so it is asked from version2's side.
            return version2.CompareTo(version1);
        }

        /// <summary>
        /// Generates Version Dataobject out of String, throws exception if something is wrong
        /// </summary>
        private static Version StringToVersion(string pVersion)
        {
            // Null is rejected before splitting; other bad input fails inside the loop.
            if (pVersion == null) throw new ArgumentNullException("pVersion");
            //cuts by '.'
            string[] versionStrings = pVersion.Split('.');
            int pos = 0;
            Version version = new Version();
            foreach (string s in versionStrings)
            {
                // Each part must parse as a long, so "1..2" or "1.a" throws FormatException; a
                // fourth part throws ArgumentOutOfRangeException, and "1.2" leaves BugfixingLevel
                // as constructed.
                if (pos == 0) version.MajorVersion = long.Parse(s);
                else if (pos == 1) version.MinorVersion = long.Parse(s);
                else if (pos == 2) version.BugfixingLevel = long.Parse(s);
                else throw new ArgumentOutOfRangeException();
                pos++;
            }
            return version;
        }

        /// <summary>
        /// Checks if param is smaller as actual DALNETECVersion
        /// </summary>
        public static bool SmallerThan(string pS, string pDALNETECVersion)
        {
            // -1 first is smaller
            return Compare(pS, pDALNETECVersion) == -1;
        }
    }
}
