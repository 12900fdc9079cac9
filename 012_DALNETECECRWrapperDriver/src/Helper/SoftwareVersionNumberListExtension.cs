using Helper_Versioning.DataTypes;

namespace DALNETEC_ECRWrapper.Driver.Helper
{
    /// <summary>
    /// AddFirmwareVersion("02.16") as ECR120 calls it; 006's SoftwareVersionNumberList has only the
    /// form with three numbers.
    /// </summary>
    public static class SoftwareVersionNumberListExtension
    {
        public static void AddFirmwareVersion(this SoftwareVersionNumberList pList, string pVersionAsString)
        {
            pList.Add(new SoftwareVersionNumber(pVersionAsString));
        }
    }
}
