/*
 * Maturity levels in ascending order; filters compare them with >=, so the order matters.
 */
namespace Helper_Versioning.DataTypes.SoftwareRelease
{
    public enum ReleaseStadium
    {
        Unknown,
        Alpha,
        Beta,
        Stable
    }
}
