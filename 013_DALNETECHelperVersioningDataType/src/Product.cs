/*
 * Products a SoftwareInformation can name; DALNETEC is the default value.
 */
namespace DALNETEC_Helper_Versioning.DataTypes
{
    public enum Product
    {
        DALNETEC,
        MDPOS,
        MDTaxableData
    }
}
