/*
 * Groups the self-test command with its parameter and result. The command carries a
 * RunSelfTestCommandParameter holding a ClientID, and RunSelfTestResult reports the outcome in
 * Passed.
 */
using CytaNex.Commands.General;
using CytaNex.Commands.General.Para;
using CytaNex.Commands.General.Result;

using CytaNex.Helper.ByteList;

namespace CytaNex.Commands.AdditionalCommands.SelfTest
{
    public class RunSelfTestCommand : AAdditionalCommand
    {
		public RunSelfTestCommand()
            :base(CommandNames.RunSelfTest, "Tests the TSE-Components and returns the result")
        {
            Parameter = new RunSelfTestCommandParameter();
        }
        public RunSelfTestCommand(RunSelfTestCommand pOther) : base(pOther)
        {

        }
        /// <summary>
        /// Runs the parameterless constructor first, which names the command and attaches an empty
        /// parameter. It then replaces that parameter with one holding the given ClientID.
        /// </summary>
        public RunSelfTestCommand( string paraClientID)
            : this()
        {
            Parameter = new RunSelfTestCommandParameter(paraClientID); 
        }
    }

    public class RunSelfTestCommandParameter : AParameter
    {
        public RunSelfTestCommandParameter(string paraClientID)
        {
            this.ClientID = paraClientID;
        }
        public RunSelfTestCommandParameter()
        {

        }
        /// <summary>
        /// Passes the source to AParameter's constructor, then copies ClientID. A null source
        /// throws.
        /// </summary>
        public RunSelfTestCommandParameter(RunSelfTestCommandParameter pPara)
            : base(pPara)
        {
            ClientID = pPara.ClientID; 
        }
        public string ClientID { get; set; }
    }

    public class RunSelfTestResult : AResult
    {
        /// <summary>
        /// Copies Passed after the base copy. On a new result Passed defaults to false.
        /// </summary>
        public RunSelfTestResult(RunSelfTestResult runSelfTestResult)
            : base(runSelfTestResult)
        {
            Passed = runSelfTestResult.Passed; 
        }
        public RunSelfTestResult()
        {

        }
        public bool Passed { get; set; }
    }
}
