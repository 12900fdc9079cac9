using MiriRex.DTO.Cashregister.Journal;
using MiriRex.DTO.Cashregister.Journal.JournalEntries;
using MiriRex.DTO.Cashregister.Journal.JournalEntries.FinalStates;
using MiriRex.DTO.Cashregister.Journal.JournalEntries.InitialStates;
using MiriRex.DTO.Cashregister.Journal.JournalEntries.MoneyTransactions;
using DALNETEC_Core.Service.ServiceContract;
using System;
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.General.Interpreter.JournalInterpreter.Validation.JournalValidation;
using Common_Journal.JournalModels.General.Interpreter.JournalInterpreter.Validation.JournalValidation.Implements;
using Common_Journal.JournalModels.General.Interpreter.JournalInterpreter;
using Common_Journal.JournalModels.General.Interpreter.JournalInterpreter.Validation;
using Common_Journal.JournalModels.General.Interpreter.JournalInterpreter.Validation.RegisterFileValidation;
using Common_Journal.TransactionValidation;
using MiriRex.DTO.Helper;


namespace DALNETEC_Core.Service
{
    /// <summary>
    /// Journalvalidation service for the local case
    /// </summary>
    public class JournalValidationService : AService, IJournalValidationService
    {
        public JournalValidationService() : base("JournalValidationService") { }

        /// <summary>
        /// True only if every integer from pSmalles to pGreatest is present, e.g. {3,4,5} for 3..5
        /// is true and {3,5} is false. When pSmalles is greater than pGreatest the loop never runs
        /// and the result is true. Contains on a list makes this quadratic.
        /// </summary>
        private bool CheckProgression(ICollection<int> pNumbers, int pSmalles, int pGreatest)
        {

            for (int i = pSmalles; i <= pGreatest; i++)
            {
                if (!pNumbers.Contains(i)) { return false; }
            }
            return true;
        }

        /// <summary>
        /// Throws on null or empty input. The first element seeds the scan, so all-negative lists
        /// work.
        /// </summary>
        private int GetGreatestNumber(IList<int> pNumbers)
        {
            if (pNumbers == null || pNumbers.Count < 1)
            {
                throw new System.ArgumentException("Vector is emtpy");
            }
            int greatest = pNumbers[0];
            foreach (int current in pNumbers)
            {
                if (current > greatest)
                {
                    greatest = current;
                }
            }
            return greatest;
        }

        /// <summary>
        /// Same rules as GetGreatestNumber: throws on null or empty, seeds with the first element.
        /// </summary>
        private int GetSmallesNumber(IList<int> pNumbers)
        {
            if (pNumbers == null || pNumbers.Count < 1)
            {
                throw new System.ArgumentException("Vector is emtpy");
            }
            int smallest = pNumbers[0];
            foreach (int current in pNumbers)
            {
                if (current < smallest)
                {
                    smallest = current;
                }
            }
            return smallest;
        }
    }
}
