/*
 * Lets service mode set the host clock. The time parameter is created on first access and preset
 * to the local time at that moment. The reset command is allowed only while the host is Idle; it
 * converts the parameter to a transfer object and writes its NewTime to the host clock.
 */
using CytaNex.Commands.BaseCommands.SetTime;
using MD_TSE_GUI.VM.Host.HostStatus;
using System;
using TSE_GUICommon.Commands.BaseCommands.UpdateTime.Req;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Service.ResetTime
{
    public class ResetTimeFunctionVM : ABaseVM
    {
        public ResetTimeFunctionVM(HostVM pOwner)
        {
            Owner = pOwner;
        }

        public HostVM Owner
        {
            get;
            set;
        }

        private SetTimeParameterVM mSetTimeParameter;
        private RelayCommand mResetTimeCommand;

        public SetTimeParameterVM SetTimeParameter
        {
            get
            {
                if (mSetTimeParameter == null)
                {
                    mSetTimeParameter = new SetTimeParameterVM();
                    mSetTimeParameter.SetByDate(DateTime.Now);
                }

                return mSetTimeParameter;
            }

            set
            {
                mSetTimeParameter = value;
                ThrowPropertyChangedEvent("SetTimeParameter");
            }
        }
        public RelayCommand ResetTimeCommand
        {
            get
            {
                if (mResetTimeCommand == null)
                {
                    mResetTimeCommand = new RelayCommand(ResetTimeCommandExecute, ResetTimeCommandCanExecute);
                }

                return mResetTimeCommand;
            }
        }

        private void ResetTimeCommandExecute(Object obj)
        {
            SetTime();
        }

        /// <summary>
        /// Re-evaluated from HostState on every check. The command is therefore unavailable in
        /// every state other than Idle, for example in FactoryDefault before initialization.
        /// </summary>
        private bool ResetTimeCommandCanExecute(Object obj)
        {
            return Owner.HostState.AsEnum == HostMainStatus.Idle;
        }

        /// <summary>
        /// Only the host clock is changed here.
        /// </summary>
        private void SetTime()
        {
            UpdateTimeParameter parameter = SetTimeParameter.ToDataTransferObject();
            Owner.HostState.HostClock.Set(parameter.NewTime);
        }
    }
}
