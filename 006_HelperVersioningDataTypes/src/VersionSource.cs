/*
 * Where a version was obtained from; Unknown is the default.
 */
namespace Helper_Versioning.DataTypes
{
    public enum VersionSource
    {
        Unknown,
        Internet,
        Intranet,
        ExternalMedium
    }
}
