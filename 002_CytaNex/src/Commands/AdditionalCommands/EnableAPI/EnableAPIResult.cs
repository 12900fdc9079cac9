/*
 * Adds an APIActive flag to the base result fields. The copy constructor copies it after the base
 * copy, and a null source throws.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.AdditionalCommands.EnableAPI
{
    public class EnableAPIResult : AResult
    {
        public EnableAPIResult(EnableAPIResult enableApiResult)
            : base(enableApiResult)
        {
            APIActive = enableApiResult.APIActive;
        }
        public EnableAPIResult()
        {

        }
        public bool APIActive { get; set; }
    }
}
