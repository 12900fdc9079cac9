/*
 * Presents the transaction IDs of an open-transactions result as an observable collection for
 * binding. The constructor stores the model through SetValues, which uses an empty result when it
 * is null. The collection is built lazily from Model.TransactionIDs on first read and then cached.
 * Replacing Model afterwards does not change it until TransactionNumbers is set to null.
 */
using CytaNex.Commands.AdditionalCommands.GetOpenTransactions;
using log4net;
using System.Collections.ObjectModel;
using TSE_GUICommon.Commands.General.Response;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.GetOpenTransactions
{
    public class GetOpenTransactionsResultVM : AResultVM, IConvertableViewModel<GetOpenTransactionsResult>
    {

        private ObservableCollection<long> mTransactionNumbers;

        public ObservableCollection<long> TransactionNumbers
        {
            get
            {
                // Example: with TransactionIDs {5, 9} the first read builds [5, 9] in that order;
                // with null IDs it yields an empty collection. Building here raises no change
                // event.
                if (mTransactionNumbers == null)
                {
                    mTransactionNumbers = new ObservableCollection<long>();
                    if (Model != null && Model.TransactionIDs != null)
                    {
                        foreach (long lTransactionID in Model.TransactionIDs)
                        {
                            mTransactionNumbers.Add(lTransactionID);

                        }
                    }
                }

                return mTransactionNumbers;
            }
            set
            {
                mTransactionNumbers = value;
                ThrowPropertyChangedEvent("TransactionNumbers");
            }
        }


        public GetOpenTransactionsResult Model { get ; set ; }

        public GetOpenTransactionsResultVM(GetOpenTransactionsResult pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        #region IViewModel



        public void SetValues(GetOpenTransactionsResult pModel)
        {
            if(pModel == null)
            {
                pModel = new GetOpenTransactionsResult();
            }
            Model = pModel;
        }

        public GetOpenTransactionsResult ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new GetOpenTransactionsResult();
            }
            return Model;
        }
        #endregion
    }
}
