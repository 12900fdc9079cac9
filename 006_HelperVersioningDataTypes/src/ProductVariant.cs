/*
 * Product editions; NotSet, the default, marks a missing or unparsable configured variant.
 */
namespace Helper_Versioning.DataTypes
{
    public enum ProductVariant
    {
        NotSet,
        Standard,
        Professional,
        Premium
    }
}
