/*
 * Wraps a ProcessDataMiscReceipt record whose payload is shown through a ByteListVM. The byte view
 * model is created from Model.Data on first read and written back into the record by
 * ToDataTransferObject.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.MiscData;
using TSE_GUICommon.General;
using TSE_GUICommon.General.ByteList;

namespace TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.MiscReceipt {
    public class MiscReceiptProcessDataVM : AProcessDataVM
        , IConvertableViewModel<ProcessDataMiscReceipt> {
        private ByteListVM mData;

        public MiscReceiptProcessDataVM(ProcessDataMiscReceipt pModel) : base(pModel) {
            this.SetValues(pModel);
        }

        public ByteListVM Data {
            get {
                if (mData == null && Model != null) {
                    mData = new ByteListVM(Model.Data);
                }
                return this.mData;
            }
            set {
                this.mData = value;
                ThrowPropertyChangedEvent("Data");
            }
        }

        /// <summary>
        /// Because the Data getter rebuilds from Model.Data whenever the field is null, the next
        /// read after this returns the record's stored bytes again.
        /// </summary>
        public override void Clear() {
            this.Data = null;
        }

        public ProcessDataMiscReceipt Model { get; set; }

        public void SetValues(ProcessDataMiscReceipt pModel) {
            if (pModel == null) {
                pModel = new ProcessDataMiscReceipt();
            }
            Model = pModel;
        }

        public ProcessDataMiscReceipt ToDataTransferObject() {
            if (Model == null) {
                Model = new ProcessDataMiscReceipt();
            }
            if (Data != null) {
                Model.Data = Data.ToDataTransferObject();
            }
            return Model;
        }

        /// <summary>
        /// Misc receipt data is not combined; merging leaves this object unchanged.
        /// </summary>
        public override void Merge(AProcessDataVM pOther) {
        }
    }
}
