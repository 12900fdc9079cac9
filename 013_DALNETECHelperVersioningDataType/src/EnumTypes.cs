/*
 * Enumerations for a release's product variant, where a version came from, and how large an update
 * is.
 */
namespace DALNETEC_Helper_Versioning.DataTypes
{
    public enum ProductVariant
    {
        NotSet,
        Standard,
        Professional,
        Premium
    }

    public enum VersionSource
    {
        Unknown,
        Internet,
        Intranet,
        ExternalMedium
    }

    public enum UpdateType
    {
        Major,
        Minor,
        Bugfix
    }
}
