/*
 * Carries the ClientID for the open-transactions query.
 */
using CytaNex.Commands.General.Para;


namespace CytaNex.Commands.AdditionalCommands.GetOpenTransactions
{
    public class GetOpenTransactionsParameter : AParameter
    {
        /// <summary>
        /// Copies ClientID from the source. A null source throws.
        /// </summary>
        public GetOpenTransactionsParameter(GetOpenTransactionsParameter cast)
        {
            ClientID = cast.ClientID; 
        }
        public GetOpenTransactionsParameter()
        {

        }
        public string ClientID { get; set; }
    }
}
