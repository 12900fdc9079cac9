/*
 * Wraps a protocol-data model for binding. Unlike the lazily built siblings, SetValues computes
 * the derived values eagerly on every call. It first substitutes an empty model for null. It then
 * stores the TLV form as text and wraps the serial number bytes in a ByteListVM, and both property
 * setters raise change notifications. ToDataTransferObject returns the same model instance.
 */
using CytaNex.LogMessages.ProtocolData;
using CytaNex.LogMessages.TLV.Rich;
using TSE_GUICommon.General;
using TSE_GUICommon.General.ByteList;

namespace TSE_GUICommon.LogMessages.ProtocolData
{
    public class ProtocolDataVM : ABaseVM, IConvertableViewModel<CytaNex.LogMessages.ProtocolData.ProtocolData>
    {
        private string mTlvAsString;
        private ByteListVM mSerialNumberTSE;

        public ProtocolDataVM(CytaNex.LogMessages.ProtocolData.ProtocolData pModel)
        {
            SetValues(pModel);
        }

        public ByteListVM SerialNumberTSE
        {
            get { return mSerialNumberTSE; }
            set
            {
                mSerialNumberTSE = value;
                ThrowPropertyChangedEvent("SerialNumberTSE");
            }
        }

        public string TlvAsString
        {
            get
            {
                return mTlvAsString;
            }
            set
            {
                mTlvAsString = value;
                ThrowPropertyChangedEvent("TlvAsString");
            }
        }

        public CytaNex.LogMessages.ProtocolData.ProtocolData Model { get; set; }

        public void SetValues(CytaNex.LogMessages.ProtocolData.ProtocolData pModel)
        {
            if (pModel == null)
            {
                pModel = new CytaNex.LogMessages.ProtocolData.ProtocolData();
            }

            Model = pModel;

            // When ToTLV returns null, TlvAsString keeps whatever value it had before, which is
            // null on first construction.
            TlvDataList tlv = Model.ToTLV();
            if (tlv != null)
            {
                TlvAsString = tlv.ToString();                                
            }
            
            // A new byte-list view model is built on every SetValues call, replacing the previous
            // one and notifying the view.
            SerialNumberTSE = new ByteListVM(Model.SerialNumber);
        }
        public CytaNex.LogMessages.ProtocolData.ProtocolData ToDataTransferObject()
        {
            return Model;
        }
    }
}
