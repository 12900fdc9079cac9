/*
 * Runs the device self-test with an empty client ID and turns its outcome into a stage result. A
 * passed test is positive, and so is a failed one whose exception message mentions a client in any
 * letter case. A null result or any other failure is negative, and there is no repair step.
 */
using System;
using Common_Journal.Helper.TSERepair.Helper;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.RepairChain.General;
using CytaNex.Commands.AdditionalCommands.SelfTest;

namespace Common_Journal.Helper.TSERepair.RepairChain.TSESelfTest
{
    public class TSESelfTestElement : ARepairChainElement
    {
        public TSESelfTestElement(RepairTool pOwner)
            : base(pOwner, "TSE_SelfTest", RepairElementDevState.Stable)
        {
        }

        protected override bool Check(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();
            ReportPendingResult("running TSE selfTest");
            RunSelfTestResult selfTestResult = TSEHelper.RunSelfTest(pPara.DriveLetter, "");
            if (selfTestResult == null)
            {
                ReportNegativeResult("TSE-Selbsttest nicht OK");
                return false;
            }
            if (selfTestResult.Passed)
            {
                ReportPositiveResult("TSE-Selbsttest OK");
                return true;
            }
            // The message is lowered before the search, so CLIENT and Client match too; a failure
            // without an exception or message is negative.
            if (selfTestResult.Exception != null && selfTestResult.Exception.Message != null &&
                selfTestResult.Exception.Message.ToLower().Contains("client"))
            {
                ReportPositiveResult("TSE-Selbsttest OK");
                return true;
            }
            ReportNegativeResult("TSE-Selbsttest nicht OK");
            return false;
        }

        protected override bool TrySolveProblems(RepairParameter pPara)
        {
            ReportNegativeResult("cannot be fixed");
            return false;
        }
    }
}
