/*
 * Result of a time update. It carries no data and prints as "Empty".
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.BaseCommands.SetTime
{
    public class SetTimeResult : AResult
    {
        public SetTimeResult(SetTimeResult setTimeResult) : base(setTimeResult)
        {
        }

        public SetTimeResult() : base()
        {
        }

        public override string ToString()
        {
            return "Empty";
        }
    }
}
