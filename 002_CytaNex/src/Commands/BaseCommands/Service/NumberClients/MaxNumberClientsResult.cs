/*
 * Result carrying the maximum number of supported clients. A copy made from null leaves the count
 * at 0.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.BaseCommands.Service.NumberClients
{
    public class MaxNumberClientsResult : AResult
    {
        public MaxNumberClientsResult(MaxNumberClientsResult pModel) : base(pModel)
        {
            if(pModel == null)
            {
                return;
            }
            MaxNumberClients = pModel.MaxNumberClients;
        }

        public MaxNumberClientsResult() : base()
        {
        }

        public long MaxNumberClients
        {
            get;
            set;
        }
    }
}
