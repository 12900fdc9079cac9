/*
 * Result of initialization. It carries no data of its own and prints as "Empty".
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.BaseCommands.Initiliaze
{
    public class InitializeResult : AResult
    {
        public InitializeResult(InitializeResult initializeResult) : base(initializeResult)
        {
        }

        public InitializeResult() : base()
        {
        }

        public override string ToString()
        {
            return "Empty";
        }
    }
}
