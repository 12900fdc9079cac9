/*
 * Thin view model that only holds a LogMessageRange model. SetValues stores the model, null
 * included, and ToDataTransferObject returns that same reference; no other properties are exposed.
 */
using TSE_GUICommon.General;

namespace TSE_GUICommon.IF.LogMessageLink
{
    public class LogMessageRangeVM : ABaseVM, IConvertableViewModel<CytaNex.IF.LogMessageLink.LogMessageRange>
    {
        #region Constructor

        public LogMessageRangeVM(CytaNex.IF.LogMessageLink.LogMessageRange pModel)
        {
            SetValues(pModel);
        }

        #endregion

        #region Public-Properties

        public CytaNex.IF.LogMessageLink.LogMessageRange Model { get; set; }



        #endregion


        #region Public-Functions

        public void SetValues(CytaNex.IF.LogMessageLink.LogMessageRange pModel)
        {
            Model = pModel;
        }


        public CytaNex.IF.LogMessageLink.LogMessageRange ToDataTransferObject()
        {
            return Model;
        }

        #endregion

    }
}
