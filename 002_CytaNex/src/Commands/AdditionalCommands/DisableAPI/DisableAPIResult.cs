/*
 * Adds an APIActive flag to the base result fields. The copy constructor copies it after the base
 * copy, and a null source throws.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.AdditionalCommands.DisableAPI
{
    public class DisableAPIResult : AResult
    {
        public DisableAPIResult(DisableAPIResult pOther) : base(pOther)
        {
            APIActive = pOther.APIActive;
        }

        public DisableAPIResult()
        {
        }

        public bool APIActive { get; set; }
    }
}
