/*
 * Lists the products a SoftwareInformation can describe; DALNETEC is the default.
 */
namespace Helper_Versioning.DataTypes
{
    public enum Product
    {
        DALNETEC,
        MDPOS,
        MDTaxableData,
    }
}
