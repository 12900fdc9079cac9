/*
 * Wraps a LogMessageLinkList model as a list of LogMessageLinkVM items, one per model element in
 * enumeration order. The model is kept so that ToDataTransferObject can return it unchanged.
 * Ranges is built lazily from Model.GetSignatureCounterRangeByTSE the first time it is read.
 * GetLogMessageWithHighestSigCounter scans the wrapped items for the largest LogMessageCounter.
 */
using CytaNex.IF.LogMessageLink;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;

namespace TSE_GUICommon.IF.LogMessageLink
{
    public class LogMessageLinkListVM : ListVM<LogMessageLinkVM>, IConvertableViewModel<LogMessageLinkList>
    {
        #region Members

        LogMessageRangeListVM mRanges;

        #endregion


        #region Constructor

        public LogMessageLinkListVM(LogMessageLinkList pModel)
        {
            SetValues(pModel);
        }

        #endregion

        #region Public-Properties

        public LogMessageRangeListVM Ranges
        {
            get
            {
                // The range list is built only once. Later reads return the cached list even if
                // Model has been replaced since. Without a model, the getter returns whatever was
                // last set, or null.
                if (mRanges == null && Model != null)
                {
                    LogMessageRangeList l = Model.GetSignatureCounterRangeByTSE();
                    mRanges = new LogMessageRangeListVM(l);
                }
                return mRanges;
            }
            set
            {
                mRanges = value;
                ThrowPropertyChangedEvent("Ranges");
            }
        }

        public LogMessageLinkList Model { get; set; }



        #endregion


        #region Public-Functions

        public void SetValues(LogMessageLinkList pModel)
        {
            // Nothing is removed here; each model element is wrapped and passed to Add.
            Model = pModel;

            // In VM verpacken
            if (Model != null)
            {
                foreach (CytaNex.IF.LogMessageLink.LogMessageLink m in Model)
                {
                    Add(new LogMessageLinkVM(m));
                }
            }
        }


        public LogMessageLinkList ToDataTransferObject()
        {
            return Model;
        }

        // LogMessage mit höchstem Zähler wird bestimmt
        public LogMessageLinkVM GetLogMessageWithHighestSigCounter()
        {
            LogMessageLinkVM max = null;
            if (Items != null)
            {
                foreach (LogMessageLinkVM item in Items)
                {
                    // The first item seeds max, and only a strictly larger counter replaces it, so
                    // ties keep the earlier item. For example, counters 3, 7, 7 return the first
                    // item with 7, and an empty list returns null.
                    if (max == null)
                    {
                        max = item;
                    }
                    // zu ersetzender ist grösser
                    else if (max.LogMessageCounter < item.LogMessageCounter)
                    {
                        max = item;
                    }
                }
            }

            return max;
        }
        #endregion

    }
}
