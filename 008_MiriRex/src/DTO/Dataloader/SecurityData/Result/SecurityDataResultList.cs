/*
 * A list of security data results whose text puts each result's text on its own line.
 */
using System.Collections.Generic;
using MiriRex.DTO.Dataloader.SecurityData.Result.General;

namespace MiriRex.DTO.Dataloader.SecurityData.Result
{
    public class SecurityDataResultList : List<ASecurityDataResult>
    {

        public override string ToString()
        {
            string wString = "";
            foreach (var wResult in this)
            {
                wString += wResult + "\n";
            }
            return wString;
        }
    }
}
