/*
 * Presents a CurrentNumberClientsResult by copying its CurrentNumberClients count into a reporting
 * long property when constructed.
 */
using CytaNex.Commands.BaseCommands.Service.NumberClients;
using TSE_GUICommon.Commands.General.Response;

namespace TSE_GUICommon.Commands.BaseCommands.Service.CurrentNumberClients
{
    public class GetCurrentNumberClientsResultVM : AResultVM
    {
        private long mCurrentNumberClients;

        public GetCurrentNumberClientsResultVM(CurrentNumberClientsResult pModel) : base(pModel)
        {
            // The count is copied once, so later changes to the model do not reach this property
            // unless it is set again.
            CurrentNumberClients = pModel.CurrentNumberClients;
        }

        public long CurrentNumberClients
        {
            get => mCurrentNumberClients;
            set
            {
                mCurrentNumberClients = value;
                ThrowPropertyChangedEvent(nameof(CurrentNumberClients));
            }
        }
    }

}
