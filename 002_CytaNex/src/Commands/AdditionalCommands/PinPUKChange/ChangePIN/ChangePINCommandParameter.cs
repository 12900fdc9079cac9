/*
 * Adds to the shared old and new values the UserID whose PIN is changed.
 */
namespace CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePIN
{
    public class ChangePINCommandParameter : APINorPUKChangeParameter
    {
        public ChangePINCommandParameter(ChangePINCommandParameter pOther)
            : base(pOther)
        {
            if(pOther == null) { return;}

            // UserID is copied after the base constructor has copied OldValue and NewValue.
            this.UserID = pOther.UserID;
        }
        public ChangePINCommandParameter()
        {

        }

        public string UserID { get; set; }
    }
}
