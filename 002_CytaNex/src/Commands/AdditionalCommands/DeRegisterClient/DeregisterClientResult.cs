/*
 * Result of deregistering a client. It adds no fields, so the copy constructor only passes the
 * source to the base.
 */
using CytaNex.Commands.General.Result;


namespace CytaNex.Commands.AdditionalCommands.DeRegisterClient
{
    public class DeregisterClientResult : AResult
    {
        public DeregisterClientResult(DeregisterClientResult deregisterClientResult)
            :base(deregisterClientResult)
        {

        }
        public DeregisterClientResult()
        {

        }
    }
}
