/*
 * The kind of change a ReleaseNote records: a new feature or a fix.
 */
namespace Helper_Versioning.DataTypes.SoftwareRelease
{
    public enum ChangeType
    {
        Feature,
        Fix
    }
}
