/*
 * Holds the fixed, ordered list of chain elements a RepairTool runs, and offers lookups over them.
 * The constructor adds thirteen elements in a set order, starting with the TSE check and ending
 * with clean-up. RepairTool runs them by index and stops at the first one that fails. The query
 * methods read each element's StageResult, from which the report and progress events are built.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Helper.TSERepair.RepairChain.Archiving;
using Common_Journal.Helper.TSERepair.RepairChain.CashregisterInfo;
using Common_Journal.Helper.TSERepair.RepairChain.Cleanup;
using Common_Journal.Helper.TSERepair.RepairChain.Filesystem;
using Common_Journal.Helper.TSERepair.RepairChain.General;
using Common_Journal.Helper.TSERepair.RepairChain.InitializationState;
using Common_Journal.Helper.TSERepair.RepairChain.Journal;
using Common_Journal.Helper.TSERepair.RepairChain.Sam4sLicence;
using Common_Journal.Helper.TSERepair.RepairChain.TSEAccount;
using Common_Journal.Helper.TSERepair.RepairChain.TSESelfTest;

namespace Common_Journal.Helper.TSERepair.RepairChain
{
    public class TSERepairChain : List<ARepairChainElement> {
        
        /// <summary>
        /// Creates a new instance of a sequence, by initializing all tools taking part of the problem solution.
        /// </summary>
        /// <param name="pOwner">The owner tool</param>
        public TSERepairChain(RepairTool pOwner)
        {
            Init(pOwner);
        }

        /// <summary>
        /// Initializes all tools taking part of the problem solution.
        /// </summary>
        /// <param name="pOwner">The owner tool</param>
        private void Init(RepairTool pOwner)
        {
            // Order matters: the TSE check runs first and clean-up last, and the stage number in
            // log headlines and the progress percentage come from each element's position.
            Add(new TSEChecker.TSEChecker(pOwner));
            Add(new SwissbitMaintenanceTool.SwissbitMaintenanceTool(pOwner));
            Add(new FileSystemTools(pOwner));

            Add(new JournalTool(pOwner));

            Add(new CashregisterInfoTool(pOwner));

            Add(new FirmwareCheck.FirmwareCheck(pOwner));

            Add(new LicenceFileTool(pOwner));

            Add(new TSEWriteCheck.TSEWriteCheck(pOwner));

            Add(new TSESelfTestElement(pOwner));

            Add(new InitializationStateTool(pOwner));

            Add(new TSEAccountTool(pOwner));

            Add(new ArchivingTool(pOwner));
            
            Add(new CleanUp(pOwner));
        }

        /// <summary>
        /// Gets all StageResults of all tool elements.
        /// </summary>
        /// <returns>a collection of stage results</returns>
        public RepairChainResultList GetStageResults()
        {
            // A new list is built on every call; StageResult is added without a check, so a null
            // result is kept as a null entry, which callers such as GenerateReport skip.
            var results = new RepairChainResultList();
            foreach (var element in this)
            {
                if (element == null) continue;
                results.Add(element.StageResult);
            }
            return results;
        }

        public string GetTSEInfo()
        {
            string info = "No info";
            // Returns the message of the first TSEChecker that has a result, or No info when none
            // has reported yet.
            foreach (var element in this)
            {
                if (element is TSEChecker.TSEChecker)
                {
                    var checker = element as TSEChecker.TSEChecker;
                    if (checker.StageResult != null)
                    {
                        info = checker.StageResult.Message;
                        break;
                    }
                }
            }
            return info;
        }


        public string GetCashregisterInfos()
        {
            string info = "No info";
            // Same lookup as GetTSEInfo, but for the cash register info element.
            foreach (var element in this)
            {
                if (element is CashregisterInfoTool)
                {
                    var checker = element as CashregisterInfoTool;
                    if (checker.StageResult != null)
                    {
                        info = checker.StageResult.Message;
                        break;
                    }
                }
            }
            return info;
        }

        public ARepairChainElement GetElementByName(string pName)
        {
            foreach (var element in this)
            {
                // Names are compared with ==, which is ordinal and case-sensitive; the first match
                // wins and null means no match.
                if (element.Name == pName)
                {
                    return element;
                }
            }
            return null;
        }

        public ARepairChainElement GetElementByType(Type pType)
        {
            foreach (var element in this)
            {
                // Matches the exact runtime type only; an element of a derived type is not
                // returned for its base type.
                if (element.GetType() == pType)
                {
                    return element;
                }
            }
            return null;
        }
    }
}
