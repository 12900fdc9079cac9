/*
 * Placeholder for integration settings: it holds no values and prints as an empty string.
 */
using MiriRex.DTO.Dataloader.CashregisterData.Result;
using MiriRex.DTO.Dataloader.General;

namespace DALNETEC_CommandLine.Para.IntegrationParameter
{
    public class IntegrationParameter
    {
        public override string ToString()
        {
            return "";
        }
    }
}
