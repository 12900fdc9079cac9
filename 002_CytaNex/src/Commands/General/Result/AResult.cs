/*
 * Base of every command result: the TSE serial plus any exception from execution, from which the
 * outcome is derived.
 */
using System;
using CytaNex.Helper.ByteList;

namespace CytaNex.Commands.General.Result {
    public abstract class AResult {
        
        /// <summary>
        /// Shares the Exception and SerialTSE objects with the source rather than cloning them. A
        /// null source leaves both null.
        /// </summary>
        protected AResult(AResult pOther) {
            if (pOther == null) {
                return;
            }
            Exception = pOther.Exception;
            SerialTSE = pOther.SerialTSE;
        }

        protected AResult() {
        }

        public ByteList SerialTSE { get; set; }

        /// <summary>
        /// Derived, not stored: a set Exception means EXECUTION_FAILED and none means EXECUTION_OK,
        /// so clearing Exception turns a failed result into a successful one.
        /// </summary>
        public ReturnValues ReturnValue {
            get {
                if (Exception != null) {
                    return ReturnValues.EXECUTION_FAILED;
                }
                return ReturnValues.EXECUTION_OK;
            }
        }

        public Exception Exception { get; set; }

        public override string ToString() {
            return $"SerialTSE: {SerialTSE}\n{(Exception != null 
                ? $"Exception: {Exception.Message}\n" 
                : "No Exception\n")}";
        }
    }
}
