/*
 * Shows a RunSelfTestResult by copying its Passed flag into SelfTestPassed, which raises a change
 * event when set.
 */
using CytaNex.Commands.AdditionalCommands.SelfTest;
using TSE_GUICommon.Commands.General.Response;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.RunSelfTest
{
    public class RunSelfTestResultVM : AResultVM
    {
        //ctor
        public RunSelfTestResultVM(RunSelfTestResult pModel) : base(pModel) { 
            // Reads the model once, after the base constructor, so pModel must not be null; later
            // changes to the model are not tracked.
            SelfTestPassed = pModel.Passed;
        }

        //Felder
        private bool mSelfTestPassed;

        //Properties
        public bool SelfTestPassed
        { 
            get { return mSelfTestPassed; }
            set 
            { 
                mSelfTestPassed = value;
                ThrowPropertyChangedEvent("SelfTestPassed");
            }
        }

    }
}
