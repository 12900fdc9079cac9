namespace DALNETEC_Core.Service.SoftwareUpdate
{
    using DALNETEC_Helper_Versioning.DataTypes;

    public class SoftwareUpdateCheckResult
    {
        public SoftwareVersionNumber Current { get; set; }
        public SoftwareVersionNumber Latest { get; set; }
        public bool UpdateAvailable { get; set; }
    }
}
