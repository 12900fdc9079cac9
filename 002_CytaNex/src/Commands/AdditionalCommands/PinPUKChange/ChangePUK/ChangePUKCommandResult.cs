/*
 * Reports NumberRetries as an int after a PUK change. The copy constructor copies it after the
 * base copy and throws on a null source.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePUK
{
    public class ChangePUKCommandResult : AResult
    {
        public ChangePUKCommandResult(ChangePUKCommandResult changePUKCommandResult)
            : base(changePUKCommandResult)
        {
            NumberRetries = changePUKCommandResult.NumberRetries;
        }
        public ChangePUKCommandResult()
        {

        }
        public int NumberRetries { get; set; }
    }
}
