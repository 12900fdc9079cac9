/*
 * The PUK change uses only the old and new values from the shared base, so this type adds no
 * fields.
 */
namespace CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePUK
{
    public class ChangePUKCommandParameter : APINorPUKChangeParameter
    {
        public ChangePUKCommandParameter(ChangePUKCommandParameter pOther)
            : base(pOther) { }
        public ChangePUKCommandParameter()
        {

        }
    }
}
