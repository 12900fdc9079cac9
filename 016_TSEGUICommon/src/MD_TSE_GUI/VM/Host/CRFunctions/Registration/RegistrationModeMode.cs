/*
 * Lists three registration modes; Normal, the zero value, is the default.
 */
namespace MD_TSE_GUI.VM.Host.CRFunctions.Registration
{
    public enum RegistrationModeMode
    {
        Normal,
        Void,
        Training
    }
}
