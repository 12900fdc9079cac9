using CytaNex.Commands.General.Result;
using System.Collections.Generic;

namespace CytaNex.Commands.AdditionalCommands.ListRegisteredClients
{
    public class ListRegisteredClientsResult : AResult
    {
        /// <summary>
        /// The ID list is copied item by item, so the copy is independent; a null source list stays
        /// null.
        /// </summary>
        public ListRegisteredClientsResult(ListRegisteredClientsResult pOther) : base(pOther)
        {
            if(pOther == null) { return; }
            if(pOther.ClientIDs != null)
            {
                ClientIDs = new List<string>();
                foreach(string clientID in pOther.ClientIDs)
                {
                    ClientIDs.Add(clientID);
                }
            }
        }
        public ListRegisteredClientsResult()
        {

        }

        public List<string> ClientIDs { get; set; }
    }
}
