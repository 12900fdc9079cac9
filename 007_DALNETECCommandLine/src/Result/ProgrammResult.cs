/*
 * Outcome of a run: a success flag and, on failure, the exception that ended it.
 */
using System;

namespace DALNETEC_CommandLine.Result
{
    public class ProgrammResult
    {
        public Exception Exception { get; set; }

        public bool Success { get; set; }

        /// <summary>
        /// Only the exception message is included, not its type or stack trace.
        /// </summary>
        public override string ToString()
        {
            string ret = "";
            ret += "Success: " + this.Success.ToString() + "\n";
            if (this.Exception != null)
                ret += "Exception: " + this.Exception.Message;

            return ret;
        }
    }
}
