/*
 * Declares the simple cash-register use of the TSE: paired start and finish calls for short, long
 * and custom processes, plus connecting and reading the serial and TSE info.
 */
using CytaNex.Commands.AdditionalCommands.GetTSEInfo;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.Helper.ByteList;
using CytaNex.IF.LogMessageLink;
using CytaNex.TSE.CashregisterTSE;

namespace CytaNex.IF
{
    public interface ISimpleCashregisterTSEUseage
    {
        LogMessageLink.LogMessageLink StartShortRunningProcess(ShortRunningProcess pProcess);
        /// <summary>
        /// Unlike the other finish calls, finishing a short process returns
        /// DirectlyVerifyableSecurityData rather than a LogMessageLink.
        /// </summary>
        DirectlyVerifyableSecurityData FinishShortRunningProcess(ShortRunningProcess pProcess);

        LogMessageLink.LogMessageLink StartLongRunningProcess(LongRunningProcess pLongRunningProcess);
        LogMessageLink.LogMessageLink FinishLongRunningProcess(LongRunningProcess pLongRunningProcess);

        LogMessageLink.LogMessageLink StartProcessCustom(CustomProcess pProcess);
        LogMessageLink.LogMessageLink FinishCustomProcess(CustomProcess pProcess);

        ConnectCommandResult Connect(ConnectCommandParameter pConnectParameter);

        ByteList GetTSESerial();

        TSEInfoResult GetTSEInfo();
    }
}
