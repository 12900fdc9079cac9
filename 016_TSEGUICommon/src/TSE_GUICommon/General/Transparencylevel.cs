/*
 * Three transparency levels; NoTransparance is the zero value, so it is the default.
 */
using MD_TSE_GUI.VM.Host.HostStatus;
using TSE_GUICommon.ReceiptData;

namespace TSE_GUICommon.General
{
    public enum Transparencylevel
    {
        NoTransparance,
        MediumTransparance,
        HeightTransparance,
    }
}
