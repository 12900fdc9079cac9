/*
 * Holds a GetCurrentNumberTransactionsCommand as Model for the view. ToDataTransferObject hands
 * back that same object, since there is nothing to copy into it.
 */
using CytaNex.Commands.BaseCommands.Service.NumberTransactions;
using TSE_GUICommon.Commands.General;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.Service.GetCurrentNumberTransactions
{
    public class GetCurrentNumberTransactionsCommandVM : ACommandVM, IConvertableViewModel<GetCurrentNumberTransactionsCommand>
    {
        public GetCurrentNumberTransactionsCommandVM(GetCurrentNumberTransactionsCommand pCommandVM) : base(pCommandVM)
        {
            SetValues(pCommandVM);
        }

        public GetCurrentNumberTransactionsCommand Model { get; set; }

        public void SetValues(GetCurrentNumberTransactionsCommand pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// The command is returned as stored; no parameter or value is refreshed before it goes
        /// back.
        /// </summary>
        public GetCurrentNumberTransactionsCommand ToDataTransferObject()
        {
            return Model;
        }
    }
}
