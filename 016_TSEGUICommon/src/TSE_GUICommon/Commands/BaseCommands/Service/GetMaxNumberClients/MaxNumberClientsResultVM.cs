/*
 * Presents a MaxNumberClientsResult by copying its MaxNumberClients value into a reporting long
 * property in the constructor.
 */
using CytaNex.Commands.BaseCommands.Service.NumberClients;
using TSE_GUICommon.Commands.General.Response;

namespace TSE_GUICommon.Commands.BaseCommands.Service.GetMaxNumberClients
{
    public class MaxNumberClientsResultVM : AResultVM
    {
        private long mMaxNumberClients;
        public long MaxNumberClients
        {
            get => mMaxNumberClients;
            set {
                mMaxNumberClients = value;
                ThrowPropertyChangedEvent(nameof(MaxNumberClients));
            }
        }

        public MaxNumberClientsResultVM(MaxNumberClientsResult pModel) : base(pModel)
        {
            // The value is copied once; setting the property later reports the change but does not
            // write it back to the model.
            MaxNumberClients = pModel.MaxNumberClients;
        }
    }
}
