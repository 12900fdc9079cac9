/*
 * A list of integration results whose text joins each result's text, each followed by a "---"
 * separator line.
 */
using System.Collections.Generic;

namespace MiriRex.DTO.Dataloader.Integration
{
    public class IntegrationResultList:List<IntegrationResult>
    {
        public override string ToString()
        {
            string wString = "";
            foreach (var wResult in this)
            {
                wString += wResult + "\n---\n";
            }
            return wString;
        }
    }
}
