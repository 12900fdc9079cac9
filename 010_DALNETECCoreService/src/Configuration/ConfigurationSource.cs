/*
 * Names two configuration sources; an unset value defaults to DALNETEC3, the first member.
 */
namespace DALNETEC_Core.Service.Configuration
{
    public enum ConfigurationSource
    {
        DALNETEC3,
        DALNETEC2,
    }
}
