/*
 * Names attachment kinds; None is not first, so a default-initialized value is SoftwareLog.
 */
namespace DALNETEC_Core.Service
{
    public enum AtachmentType
    {
        SoftwareLog,

        ECRData,

        SystemInformation,

        None,

        SoftwareInformation,
    }
}
