/*
 * Result of disabling the secure element. It carries no data, so both constructors only defer to
 * AResult.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.BaseCommands.DisableSecureElement
{
    public class DisableSecureElementResult : AResult
    {
        public DisableSecureElementResult(DisableSecureElementResult pOther) : base(pOther)
        {
        }

        public DisableSecureElementResult() : base()
        {
        }
    }
}
