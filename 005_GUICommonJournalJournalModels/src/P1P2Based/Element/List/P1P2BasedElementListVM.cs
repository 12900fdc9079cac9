/*
 * Provides a paged list of element view models over a P1P2BasedFileList. The paged base class is
 * constructed with 10000 and the file count, and for each index range it requests, it calls
 * InitViewModel to create one element view model per file. The constructor stores the model before
 * Init runs, because InitViewModel reads Model, and then selects the first item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.P1P2Based.Element;

namespace GUI_Common_Journal.JournalModels.P1P2Based.Element.List
{
    public class P1P2BasedElementListVM : PagedListVM<P1P2BasedModelElementVM>, IConvertableViewModel<P1P2BasedFileList>
    {
        #region constructors

        /// <summary>
        /// pModel.Count is read in the base call before SetValues runs, so a null list throws here.
        /// </summary>
        public P1P2BasedElementListVM(P1P2BasedFileList pModel)
            : base(10000, pModel.Count)
        {
            SetValues(pModel);
            Init();

            SelectFirstItem();
        }
        #endregion

        #region IConvertable

        public P1P2BasedFileList Model { get; set; }

        public void SetValues(P1P2BasedFileList pModel)
        {
            Model = pModel;
        }

        public P1P2BasedFileList ToDataTransferObject()
        {
            return Model;
        }

        #endregion
        #region base Overrides

        /// <summary>
        /// use this method to add singe element item viewmodels to the item list
        /// </summary>
        /// <param name="pStartIndex"></param>
        /// <param name="pEndIndex"></param>
        protected override void InitViewModel(int pStartIndex, int pEndIndex)
        {
            if (Model != null)
            {
                for (int i = pStartIndex; i <= pEndIndex; i++)
                {
                    if (i > pEndIndex)
                    {
                        return;
                    }

                    P1P2BasedFile model = Model[i];
                    P1P2BasedModelElementVM element = new P1P2BasedModelElementVM(model, this);
                    Add(element);
                }
            }
        }

        #endregion
    }
}
