/*
 * Wraps a list of cashpoint closing models in a selectable list of CashpointClosingVM items, and
 * can select a closing and one of its transactions from a reference. The constructor hands the
 * list to SetValues. SetValues stores it as Model, builds one child view model per entry in list
 * order, then calls SelectFirstItem. ToDataTransferObject returns the stored list.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current;
using Common_Journal.JournalModels.General.OriginInfo;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using System.Collections.Generic;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing
{
    public class CashpointClosingListVM : ListVM<CashpointClosingVM>,
        IConvertableViewModel<List<Common_Journal.JournalModels.Combined.Taxonomie.Current.CashPointClosing>>
    {
        public CashpointClosingListVM(List<Common_Journal.JournalModels.Combined.Taxonomie.Current.CashPointClosing> pModel)
        {
            this.SetValues(pModel);
        }

        public List<Common_Journal.JournalModels.Combined.Taxonomie.Current.CashPointClosing> Model { get; set; }

        public void SetValues(List<Common_Journal.JournalModels.Combined.Taxonomie.Current.CashPointClosing> pModel)
        {
            // A null argument becomes an empty list, so Model is never null afterwards and no
            // items are added.
            if (pModel == null) { pModel = new List<Common_Journal.JournalModels.Combined.Taxonomie.Current.CashPointClosing>(); }
            this.Model = pModel;

            if (this.Model != null)
            {
                foreach (var cashpointClosing in this.Model)
                {
                    var cpClosingVM = new CashpointClosingVM(cashpointClosing);
                    this.Add(cpClosingVM);
                }
            }

            this.SelectFirstItem();
        }

        public List<Common_Journal.JournalModels.Combined.Taxonomie.Current.CashPointClosing> ToDataTransferObject()
        {
            return this.Model;
        }

        /// <summary>
        /// Selects the first closing whose number equals CashpointClosingNumber, then the
        /// transaction in it whose head number equals TransactionNumber, and returns once both
        /// match. Reading Transactions builds that child list on first use. If a closing matches
        /// but none of its transactions do, the search goes on through later closings, and the
        /// selection stays on the last matching closing.
        /// </summary>
        public void SelectByCashPointClosingReference(CashpointClosingReference pReference)
        {
            if (pReference == null) { return; }
            if (this.Items != null)
            {
                foreach (var cashpointClosingVM in this.Items)
                {
                    if (cashpointClosingVM == null || cashpointClosingVM.Model == null) { continue; }

                    if (cashpointClosingVM.Model.number == pReference.CashpointClosingNumber)
                    {
                        this.SelectedItem = cashpointClosingVM;

                        //Transaction
                        foreach (var transaction in this.SelectedItem.Transactions.Items)
                        {
                            if(transaction.Head.Model.number == pReference.TransactionNumber)
                            {
                                this.SelectedItem.Transactions.SelectedItem = transaction;
                                return;
                            }
                        }
                    }
                }
            }
        }
    }
}
