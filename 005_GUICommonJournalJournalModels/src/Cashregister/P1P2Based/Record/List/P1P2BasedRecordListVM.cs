/*
 * Pages a P1P2BasedRecordList for display, building a P1P2BasedRecordVM for each record of the
 * current page when the base class asks for it. SetValues swaps in the list, using an empty one
 * for null, and starts paging with 100. SelectRecordByIndex opens the page holding a record and
 * selects its view model.
 */
using System;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.Element.Record;
using log4net;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;

namespace GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.Record.List
{
    public class P1P2BasedRecordListVM : PagedListVM<P1P2BasedRecordVM>, 
        IConvertableViewModel<P1P2BasedRecordList>
    {
        public P1P2BasedRecordListVM(P1P2BasedRecordList pModel)
        {
            SetValues(pModel);
        }

        protected override int GetTotalItemCount()
        {
            // A missing model counts as an empty list.
            return Model != null ? Model.Count : 0;
        }

        protected override void InitViewModel(int pStartIndex, int pEndIndex)
        {
            // Each page load starts from an empty collection and creates new record view models,
            // so earlier ones are not reused.
            Clear();

            try
            {
                var fModel = Model;
                // Both bounds are inclusive. Any exception in the loop is swallowed, leaving the
                // items added before it.
                for (var fI = pStartIndex; fI <= pEndIndex; fI++)
                {
                    if (fModel == null)
                        continue;
                    var fItemModel = fModel[fI];
                    var fDataVM = new P1P2BasedRecordVM(fItemModel);
                    Add(fDataVM);
                }
            }
            catch (Exception)
            {
            }
        }

        public P1P2BasedRecordList Model { get; set; }

        public void SetValues(P1P2BasedRecordList pModel)
        {
            if (pModel == null)
                pModel = new P1P2BasedRecordList(default(P1P2BasedModel));
            Model = pModel;

            InitPaging(100);
        }

        public P1P2BasedRecordList ToDataTransferObject()
        {
            if (Model == null)
                Model = new P1P2BasedRecordList(default(P1P2BasedModel));
            return Model;
        }

        public void SelectRecordByIndex(int pIndex)
        {
            if (Model == null)
                return;

            // The record found for pIndex is located again with IndexOf, so the page that contains
            // it can be loaded.
            var fModel = Model.GetRecordByIndex(pIndex);
            var fI = Model.IndexOf(fModel);
            SetPageByIndex(fI);
            if (Items == null)
                return;

            foreach (var fVM in Items)
            {
                if (fVM == null || fVM.Model == null)
                    continue;

                // Page items are new view models wrapping the list's records, so the match is made
                // by reference to the record rather than to a view model.
                if (ReferenceEquals(fVM.Model, fModel))
                {
                    SelectItem(fVM, false);
                    break;
                }
            }
        }
    }
}
