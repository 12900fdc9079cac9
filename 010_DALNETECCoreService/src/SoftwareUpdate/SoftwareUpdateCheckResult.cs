/*
 * Result of an update check: the installed version, the latest published version, and whether an
 * update is reported as available.
 */
namespace DALNETEC_Core.Service.SoftwareUpdate
{
    using Helper_Versioning.DataTypes;

    public class SoftwareUpdateCheckResult
    {
        public SoftwareVersionNumber Current { get; set; }
        public SoftwareVersionNumber Latest { get; set; }
        public bool UpdateAvailable { get; set; }
    }
}
