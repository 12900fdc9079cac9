/*
 * A list of version numbers with helpers that add entries from ints or from a free-form string and
 * test membership by value.
 */
using System.Collections.Generic;

namespace DALNETEC_Helper_Versioning.DataTypes
{
    public class SoftwareVersionNumberList : List<SoftwareVersionNumber>
    {
        public void AddFirmwareVersion(int pI, int pI1, int pI2)
        {
            Add(new SoftwareVersionNumber(pI, pI1, pI2));
        }

        public bool ContainsFirmware(SoftwareVersionNumber pSoftwareVersionNumber)
        {
            foreach (var softwareVersionNumber in this)
            {
                // Compares by value through CompareTo and skips null entries; a null argument
                // throws as soon as one non-null entry exists.
                if (softwareVersionNumber != null && softwareVersionNumber.Equals(pSoftwareVersionNumber))
                    return true;
            }

            return false;
        }

        public void AddFirmwareVersion(string pVersionAsString)
        {
            Add(new SoftwareVersionNumber(pVersionAsString));
        }
    }
}
