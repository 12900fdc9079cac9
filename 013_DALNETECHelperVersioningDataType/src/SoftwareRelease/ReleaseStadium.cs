/*
 * Release maturity levels; their order matters because stadium filters compare with >=.
 */
namespace DALNETEC_Helper_Versioning.DataTypes.SoftwareRelease
{
    public enum ReleaseStadium
    {
        Unknown,
        Alpha,
        Beta,
        Stable
    }
}
