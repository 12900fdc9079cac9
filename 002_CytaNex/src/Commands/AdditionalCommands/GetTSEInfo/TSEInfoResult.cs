using System.Collections.Generic;
using CytaNex.Commands.General.Result;
using CytaNex.State;
using CytaNex.LogMessages.Meta;
using CytaNex.Helper.ByteList;

namespace CytaNex.Commands.AdditionalCommands.GetTSEInfo
{
    public class TSEInfoResult : AResult
    {
        /// <summary>
        /// Only TSEState is copied; CustomInfos, PublicKey and SignatureAlgorithm stay unset. A
        /// null argument throws.
        /// </summary>
        public TSEInfoResult(TSEInfoResult tseInfoResult)
        {
            this.TSEState = new TSEState(tseInfoResult.TSEState);
        }
        public TSEInfoResult()
        {

        }
        public Dictionary<string, string> CustomInfos { get; set; }
        public TSEState TSEState { get; set; }
        public ByteList PublicKey { get; set; }
        public SignatureAlgorithm SignatureAlgorithm { get; set; }
    }
}
