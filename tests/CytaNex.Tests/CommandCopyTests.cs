using System;
using System.Collections.Generic;
using CytaNex.Commands.AdditionalCommands.GetTSEInfo;
using CytaNex.Commands.BaseCommands.Transaction.Finish;
using CytaNex.Helper.ByteList;
using CytaNex.State;
using SignatureAlgorithm = CytaNex.LogMessages.Meta.SignatureAlgorithm;
using Xunit;

namespace CytaNex.Tests
{
    public class CommandCopyTests
    {
        [Fact]
        public void CopiedResults_KeepTheirDataAndException()
        {
            var error = new InvalidOperationException();
            var serial = new ByteList(new byte[] { 1, 2 });
            var info = new TSEInfoResult { TSEState = new TSEState(), CustomInfos = new Dictionary<string, string> { { "a", "b" } }, PublicKey = serial, SignatureAlgorithm = SignatureAlgorithm.ecdsa_plain_SHA384, Exception = error, SerialTSE = serial };

            var copy = new TSEInfoResult(info);

            Assert.Equal("b", copy.CustomInfos["a"]);
            Assert.Same(serial, copy.PublicKey);
            Assert.Equal(SignatureAlgorithm.ecdsa_plain_SHA384, copy.SignatureAlgorithm);
            Assert.Same(error, copy.Exception);
            Assert.Same(serial, copy.SerialTSE);
            Assert.Same(error, new FinishTransactionResult(new FinishTransactionResult { Exception = error }).Exception);
        }
    }
}
