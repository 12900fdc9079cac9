/*
 * Verifies that the TSE user accounts "1" and "2" can be logged in to, and tries to restore access
 * when they cannot. Check runs a self-test with an empty client ID and ignores its result. It then
 * logs in to account 1 and then account 2, stopping at the first failure. TrySolveProblems needs
 * ConnectionStandardParameter.StandardParameterManagementSoftware to be set and a non-null
 * self-test result. It then checks each account the same way, tries to unblock any account that
 * fails, and collects German status text that becomes the positive result. When
 * RepairParameter.AccessTSE is false, both return true without touching the device, so the chain
 * continues.
 */
using System;
using Common_Journal.Helper.TSERepair.Helper;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.RepairChain.General;
using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
using CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser;
using CytaNex.Commands.ComposedCommands.Connect;

namespace Common_Journal.Helper.TSERepair.RepairChain.TSEAccount
{
    public class TSEAccountTool : ARepairChainElement
    {
        public TSEAccountTool(RepairTool pOwner)
            : base(pOwner, "TSE account", RepairElementDevState.Stable)
        {
        }

        protected override bool Check(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();
            // Skipping counts as success here, so a run with TSE access disabled is not stopped at
            // this stage.
            if (!pPara.AccessTSE)
            {
                ReportPositiveResult("TSE Account Test skipped, because the TSE should not be accessed. Please enable switch, if you want to access");
                return true;
            }
            Log("Running selfTest.", LogEntryType.Info);
            // The self-test result is discarded; only the account logins below decide the outcome.
            TSEHelper.RunSelfTest(pPara.DriveLetter, "");

            Log("Checking useraccounts", LogEntryType.Info);
            var id = "1";
            if (!CheckUser(id, pPara))
            {
                ReportNegativeResult("Kein Zugang zu account " + id);
                return false;
            }
            id = "2";
            if (!CheckUser(id, pPara))
            {
                ReportNegativeResult("Kein Zugang zu account " + id);
                return false;
            }
            ReportPositiveResult("Alle Useraccounts sind mit Standardwerten zugreifbar");
            return true;
        }

        private bool CheckUser(string pUserID, RepairParameter pPara)
        {
            Log("Checking user " + pUserID, LogEntryType.Info);
            var userIdReport = "account " + pUserID + " ";
            // Any authentication result other than Ok counts as inaccessible, not just a blocked
            // account.
            if (TSEHelper.CheckUserAccount(pUserID, pPara) != AuthenticationResultEnum.Ok)
            {
                Log(userIdReport + "not accessable", LogEntryType.Error);
                return false;
            }
            Log(userIdReport + "accessable", LogEntryType.Positive);
            return true;
        }

        protected override bool TrySolveProblems(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();
            if (!pPara.AccessTSE)
            {
                ReportPendingResult("TSE Account Test skipped, because the TSE should not be accessed. Please enable switch, if you want to access");
                return true;
            }
            Log("Trying to authenticate", LogEntryType.Info);
            // Without these standard parameters the repair is abandoned before any self-test or
            // login.
            if (ConnectionStandardParameter.StandardParameterManagementSoftware == null)
            {
                Log("No credentials found", LogEntryType.Info);
                return false;
            }
            Log("Running selfTest", LogEntryType.Info);
            var sefTestResult = TSEHelper.RunSelfTest(pPara.DriveLetter, pPara.MaybeClientID);
            if (sefTestResult == null)
            {
                Log("No SelfTestResult", LogEntryType.Error);
                return false;
            }
            // A failed self-test only logs a warning; account repair still proceeds.
            if (!sefTestResult.Passed)
            {
                Log("SelfTest not passed: " + sefTestResult.Exception.Message, LogEntryType.Warning);
            }
            var msg = "";
            // Example: if account 1 fails and is then unblocked and account 2 logs in, msg holds
            // the problem line and the unblocked line for account 1, and that text becomes the
            // positive result.
            var id = "1";
            if (!CheckUser(id, pPara))
            {
                msg += "Es gibt ein Problem mit Account " + id+"\n";
                if (!UnblockUserIfNeccessary(id, pPara))
                {
                    var info = "Das Problem mit Account " + id + " konnte nicht behoben werden.";
                    ReportNegativeResult(info);
                    return false;
                }
                msg += "Account " + id + " wurde entsperrt.\n";
            }
            else
            {
                msg += "Account " + id + " kann genutzt werden";
            }
            id = "2";
            if (!CheckUser(id, pPara))
            {
                msg +=  "Es gibt ein Problem mit Account " + id + "\n";
                if (!UnblockUserIfNeccessary(id, pPara))
                {
                    var info = "Das Problem mit Account " + id + " konnte nicht behoben werden.";
                    ReportNegativeResult(info);
                    return false;
                }
                msg += " Account " + id + " wurde entsperrt.\n";
            }
            ReportPositiveResult(msg);
            return true;
        }

        /// <summary>
        /// Logs in again before unblocking, so an account that has become accessible since
        /// CheckUser is left alone and reported as accessible.
        /// </summary>
        private bool UnblockUserIfNeccessary(string pUserID, RepairParameter pPara)
        {
            Log("Checking account " + pUserID, LogEntryType.Info);
            if (TSEHelper.CheckUserAccount(pUserID, pPara) != AuthenticationResultEnum.Ok)
            {
                Log("user " + pUserID + "could not be logged in", LogEntryType.Error);
                UnblockUserResult result = TSEHelper.UnblockUser(pUserID, pPara);
                // Only a result carrying an exception counts as failure; a null result is treated
                // as a successful unblock.
                if (result != null && result.Exception != null)
                {
                    Log("user " + pUserID + " coud not be unblocked: " + result, LogEntryType.Error);
                    return false;
                }
                Log("user " + pUserID + "was unblocked", LogEntryType.Positive);
                return true;
            }
            Log("account " + pUserID + " is accessable", LogEntryType.Positive);
            return true;
        }
    }
}
