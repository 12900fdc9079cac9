/*
 * Holds a TLV tag model for binding. SetValues stores the given instance, and ToDataTransferObject
 * returns that same reference without a null check.
 */
using CytaNex.LogMessages.TLV.Rich;
using TSE_GUICommon.General;

namespace TSE_GUICommon.LogMessages.TLVList.Tag
{
    public class TlvTagVM : ABaseVM, IConvertableViewModel<TLVTag>
    {
        public TLVTag Model { get; set; }

        public TlvTagVM(TLVTag pModel)
        {
            SetValues(pModel);
        }

        public void SetValues(TLVTag pModel)
        {
            Model = pModel;
        }
        public TLVTag ToDataTransferObject()
        {
            return Model;
        }
    }
}
