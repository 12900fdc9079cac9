using CytaNex.LogMessages.TLV.Rich;
using System.Collections.Generic;
using TSE_GUICommon.General;
using TSE_GUICommon.LogMessages.TLVList.Tag;

namespace TSE_GUICommon.LogMessages.TLVList
{
    /// <summary>
    /// One TLV entry; its tag and its nested entries are wrapped only when first read.
    /// </summary>
    public class TLVDataVM : ABaseVM, IConvertableViewModel<TlvData>
    {
        private TlvTagVM mTlvTag;
        private TLVDataListVM mSubTlv;

        public TLVDataVM(TlvData tlvData)
        {
            SetValues(tlvData);
        }


        public TLVDataListVM SubTlv
        {
            get
            {
                if (mSubTlv == null)
                {
                    // SubTlv is typed as a plain list, so the sequence constructor is used and the
                    // nested entries are rewrapped into a new list model; an entry without children
                    // gives an empty list that hides itself.
                    mSubTlv = new TLVDataListVM(Model.SubTlv);
                }
                return mSubTlv;
            }
            set
            {
                mSubTlv = value;
                ThrowPropertyChangedEvent("SubTlv");
            }
        }

        public TlvTagVM TlvTag
        {
            get
            {
                if (mTlvTag == null)
                {
                    // Needs a non-null Model; there is no null check here.
                    mTlvTag = new TlvTagVM(Model.TLVTag);
                }
                return mTlvTag;
            }
            set
            {
                mTlvTag = value;
                ThrowPropertyChangedEvent("TlvTag");
            }
        }

        public TlvData Model { get; set; }

        public void SetValues(TlvData pModel)
        {
            Model = pModel;
        }
        public TlvData ToDataTransferObject()
        {
            return Model;
        }
    }
}
