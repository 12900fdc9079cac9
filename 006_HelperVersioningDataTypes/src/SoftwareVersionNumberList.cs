/*
 * A list of version numbers with helpers that compare by value rather than by reference.
 */
using System.Collections.Generic;

namespace Helper_Versioning.DataTypes
{
    public class SoftwareVersionNumberList : List<SoftwareVersionNumber>
    {
        public void AddFirmwareVersion(int pP0, int pP1, int pP2)
        {
            SoftwareVersionNumber softwareVersionNumber = new SoftwareVersionNumber(pP0, pP1, pP2);
            Add(softwareVersionNumber);
        }

        /// <summary>
        /// same as contains but without ==/equals bug.
        /// </summary>
        /// <param name="pSoftwareVersionNumber"></param>
        /// <returns></returns>
        public bool ContainsFirmware(SoftwareVersionNumber pSoftwareVersionNumber)
        {
            // Null entries are skipped. A null argument throws as soon as a non-null entry is
            // reached, because Equals forwards to CompareTo.
            foreach(SoftwareVersionNumber softwareVersionNumber in this)
            {
                if(softwareVersionNumber != null && softwareVersionNumber.Equals(pSoftwareVersionNumber))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An empty list yields null. The first entry seeds the result, and only a strictly greater
        /// later entry replaces it, so the earliest of equal versions wins: 1.2.0, 1.10.0, 1.10.0
        /// returns the first 1.10.0.
        /// </summary>
        public SoftwareVersionNumber GetNewest()
        {
            SoftwareVersionNumber result = null;
            foreach(SoftwareVersionNumber softwareVersionNumber in this)
            {
                if(result == null)
                {
                    result = softwareVersionNumber;
                }
                if(softwareVersionNumber.GreaterThan(result))
                {
                    result = softwareVersionNumber;
                }
            }
            return result;
        }

        /// <summary>
        /// Parses the text, and any unreadable part becomes 0.
        /// </summary>
        public void AddFirmwareVersion(string pVersionAsString)
        {
            Add(new SoftwareVersionNumber(pVersionAsString));
        }
    }
}
