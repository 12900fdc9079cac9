/*
 * Wraps a single AProcess for display and exposes its TSE serial as a ByteListVM that is created
 * on first read.
 */
using TSE_GUICommon.General;
using CytaNex.TSE.CashregisterTSE;
using TSE_GUICommon.General.ByteList;

namespace MD_TSE_GUI.VM.Host.TSECommunication.TransactionBuffer
{
    public class TSEProcessVM : ABaseVM, TSE_GUICommon.General.IConvertableViewModel<AProcess>
    {
        private ByteListVM mSerialTSE;

        public TSEProcessVM(AProcess pModel)
        {
            SetValues(pModel);
        }

        public ByteListVM SerialTSE
        {
            get
            {
                // The serial view model is built once from Model and cached. Changing Model later
                // through SetValues does not rebuild it, and it stays null while Model is null.
                if (mSerialTSE == null)
                {
                    if (Model != null)
                    {
                        mSerialTSE = new ByteListVM(Model.SerialTSE);
                    }
                }
                return mSerialTSE;
            }
            set
            {
                mSerialTSE = value;
                ThrowPropertyChangedEvent("SerialTSE");
            }
        }

        public AProcess Model { get; set; }
        
        public void SetValues(AProcess pModel)
        {
            this.Model = pModel;
        }

        public AProcess ToDataTransferObject()
        {
            return Model;
        }
    }
}
