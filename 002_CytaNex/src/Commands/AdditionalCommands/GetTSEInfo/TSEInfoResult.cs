/*
 * Gathers what the TSE reports about itself: its state, free-form key/value infos, a public key
 * and the signature algorithm.
 */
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
        /// CustomInfos is rebuilt; PublicKey is shared with the source. A null argument throws.
        /// </summary>
        public TSEInfoResult(TSEInfoResult tseInfoResult) : base(tseInfoResult)
        {
            // The state is rebuilt through TSEState's own copy constructor rather than shared with
            // the source.
            this.TSEState = new TSEState(tseInfoResult.TSEState);
            if (tseInfoResult.CustomInfos != null)
            {
                // The new dictionary holds the same keys and values but is a separate object, so
                // adding or removing entries on one side leaves the other unchanged. A null source
                // dictionary stays null.
                this.CustomInfos = new Dictionary<string, string>(tseInfoResult.CustomInfos);
            }
            this.PublicKey = tseInfoResult.PublicKey;
            this.SignatureAlgorithm = tseInfoResult.SignatureAlgorithm;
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
