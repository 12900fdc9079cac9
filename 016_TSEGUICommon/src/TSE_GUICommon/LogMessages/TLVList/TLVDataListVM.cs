/*
 * Presents a TLV list as a bindable list of entry view models. SetValues wraps each entry of the
 * model in a TLVDataVM and appends it. When no items result, SetInvisible is called. The sequence
 * constructor first wraps the entries in a new TlvDataList. PlainTLV serializes the model with
 * ToPlainBytes on first read and caches the bytes.
 */
using CytaNex.LogMessages.TLV.Rich;
using System.Collections.Generic;
using TSE_GUICommon.General;
using TSE_GUICommon.General.ByteList;
using TSE_GUICommon.General.List;

namespace TSE_GUICommon.LogMessages.TLVList
{
    public class TLVDataListVM : ListVM<TLVDataVM>, IConvertableViewModel<TlvDataList>
    {
        private ByteListVM mPlainTLV;

        public TLVDataListVM(TlvDataList pModel)
        {
            SetValues(pModel);
        }

        public TLVDataListVM(IEnumerable<TlvData> subTlv)
        {
            var newModel = new TlvDataList(subTlv);
            SetValues(newModel);
        }

        public ByteListVM PlainTLV
        {
            get
            {
                if (mPlainTLV == null)
                {
                    // Requires a non-null Model; the serialized bytes are not refreshed if Model
                    // changes later.
                    mPlainTLV = new ByteListVM(Model.ToPlainBytes());
                }

                return mPlainTLV;
            }
            set
            {
                mPlainTLV = value;
                ThrowPropertyChangedEvent("PlainTLV");
            }
        }

        public TlvDataList Model { get; set; }

        public void SetValues(TlvDataList pModel)
        {
            Model = pModel;
            // A null model adds nothing, so the list ends up empty and is hidden below.
            if (Model != null)
            {
                foreach (TlvData tlvData in Model)
                {
                    // Appends without clearing, so calling SetValues again adds to the existing
                    // items.
                    Add(new TLVDataVM(tlvData));
                }
            }

            if (Items.Count == 0)
            {
                SetInvisible();
            }
        }
        public TlvDataList ToDataTransferObject()
        {
            return Model;
        }
    }
}
