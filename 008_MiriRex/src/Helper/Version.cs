/*
 * Holds a three-part version and orders it against another version.
 */
using System;

namespace MiriRex.Helper
{
    internal class Version : IComparable<Version>
    {
        public Int64 MajorVersion { get; set; }
        public Int64 MinorVersion { get; set; }
        public Int64 BugfixingLevel { get; set; }


        /// <summary>
        /// Compares major, then minor, then bugfix level. It returns -1 when this version is higher
        /// than pOther and 1 when it is lower, the same sign order as
        /// SoftwareVersionNumberDTO.CompareTo.
        /// </summary>
        public Int32 CompareTo(Version pOther) {
            if(pOther.MajorVersion < MajorVersion)  return -1;
            if(pOther.MajorVersion > MajorVersion)  return  1;
            
            if(pOther.MinorVersion < MinorVersion)  return  -1;
            if(pOther.MinorVersion > MinorVersion)  return  1;
            
            if(pOther.BugfixingLevel < BugfixingLevel)  return  -1;
            if(pOther.BugfixingLevel > BugfixingLevel)  return  1;
            

            return 0;
        }
    }
}
