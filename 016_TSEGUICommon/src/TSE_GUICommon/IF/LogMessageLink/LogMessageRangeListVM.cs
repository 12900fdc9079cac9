/*
 * Wraps a LogMessageRangeList model as LogMessageRangeVM items, one per range in enumeration
 * order. A null model produces no items but is still stored. ToDataTransferObject returns the
 * stored model as it is.
 */
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;

namespace TSE_GUICommon.IF.LogMessageLink
{
    public class LogMessageRangeListVM : ListVM<LogMessageRangeVM>, IConvertableViewModel<CytaNex.IF.LogMessageLink.LogMessageRangeList>
    {

        #region Public-Members

        #endregion


        #region Constructor

        public LogMessageRangeListVM(CytaNex.IF.LogMessageLink.LogMessageRangeList pModel)
        {
            SetValues(pModel);
        }

        #endregion

        #region Public-Properties

        public CytaNex.IF.LogMessageLink.LogMessageRangeList Model { get; set; }



        #endregion


        #region Public-Functions

        public void SetValues(CytaNex.IF.LogMessageLink.LogMessageRangeList pModel)
        {
            // Model is assigned before the null check, so passing null also clears the stored
            // model.
            Model = pModel;

            if (pModel != null)
            {
                foreach (CytaNex.IF.LogMessageLink.LogMessageRange m in pModel)
                {
                    Add(new LogMessageRangeVM(m));
                }
            }
        }


        public CytaNex.IF.LogMessageLink.LogMessageRangeList ToDataTransferObject()
        {
            return Model;
        }

        #endregion

    }
}
