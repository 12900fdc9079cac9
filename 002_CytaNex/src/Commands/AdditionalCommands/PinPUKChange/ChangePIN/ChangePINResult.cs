/*
 * Reports RemainingRetries as an int after a PIN change. The copy constructor copies it after the
 * base copy, and a null source throws.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePIN
{
    public class ChangePINResult : AResult
    {
        public ChangePINResult(ChangePINResult changePINResult)
            : base(changePINResult)
        {
            RemainingRetries = changePINResult.RemainingRetries;
        }
        public ChangePINResult()
        {

        }
        public int RemainingRetries { get; set; }
    }
}
