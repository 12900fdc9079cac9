/*
 * Result carrying the current number of registered clients. A copy made from null keeps the count
 * at 0.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.BaseCommands.Service.NumberClients
{
    public class CurrentNumberClientsResult : AResult
    {
        public CurrentNumberClientsResult(CurrentNumberClientsResult pOther) : base(pOther)
        {
            if(pOther != null)
            {
                CurrentNumberClients = pOther.CurrentNumberClients;
            }            
        }

        public CurrentNumberClientsResult() : base()
        {

        }

        public long CurrentNumberClients
        {
            get;
            set;
        }
    }
}
