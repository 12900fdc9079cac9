/*
 * Holds an invoice's tax lines, filled from a TaxesList record and written back to it by
 * ToDataTransferObject. AddOrAggregate adds an amount onto the first line with an equal rate or
 * appends a new line, CancelAll produces negated copies for cancellations, and GetTotalSum gives
 * the gross total.
 */
using System.Collections.ObjectModel;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;

namespace TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Invoice.Taxes {
    public class TaxAmountsVM : ListVM<TaxAmountVM>, IConvertableViewModel<TaxesList> {
        private RelayCommand mAddNewCommand;

        public TaxAmountsVM(TaxesList pModel) {
            SetValues(pModel);
        }

        public TaxAmountsVM() {
            SetValues(null);
        }

        public TaxesList Model { get; set; }

        public void SetValues(TaxesList pModel) {
            if (pModel == null) {
                pModel = new TaxesList();
            }
            Model = pModel;
            // Lines are appended to any already present, not replaced.
            foreach (var taxAmount in Model) {
                AddNew(new TaxAmountVM(taxAmount));
            }
        }

        /// <summary>
        /// Refills the stored record in item order, so the list passed to the constructor changes
        /// in place; with no Items collection it is returned unchanged.
        /// </summary>
        public TaxesList ToDataTransferObject() {
            if (Model == null) {
                Model = new TaxesList();
            }
            if (Items != null) {
                Model.Clear();
                foreach (var model in Items) {
                    Model.Add(model.ToDataTransferObject());
                }
            }
            return Model;
        }

        public RelayCommand AddNewCommand {
            get {
                if (mAddNewCommand == null) {
                    mAddNewCommand = new RelayCommand(AddNewCommandExecute, AddNewCommandCanExecute);
                }
                return mAddNewCommand;
            }
        }

        private void AddNewCommandExecute(object obj) {
            // Adds a line with gross amount 10 at rate 19; this private AddNew takes the amount
            // first, while the public Add takes the rate first.
            this.AddNew(10, 19);
        }

        private void AddNew(decimal pAmount, decimal pRate) {
            this.AddNew(new TaxAmount() {
                GrossAmount = pAmount,
                Rate = pRate
            });
        }

        private void AddNew(TaxAmount pAmount) {
            this.AddNew(new TaxAmountVM(pAmount));
        }

        private bool AddNewCommandCanExecute(object obj) {
            return true;
        }

        /// <summary>
        /// Always appends, even when a line with this rate exists, so the list can hold duplicate
        /// rates.
        /// </summary>
        public void Add(decimal pRate, decimal pAmount) {
            var newModel = new TaxAmount() {
                Rate = pRate,
                GrossAmount = pAmount
            };
            AddNew(new TaxAmountVM(newModel));
        }

        public void AddOrAggregate(decimal pRate, decimal pAmount) {
            var foundTaxVM = GetTaxAmountByRate(pRate);
            if (foundTaxVM == null) {
                AddNew(new TaxAmount {
                    Rate = pRate,
                    GrossAmount = pAmount
                });
            } else {
                foundTaxVM.AddValue(pAmount);
            }
        }

        /// <summary>
        /// Only the rate is matched, not class or tax ID; without a match pOther itself is stored,
        /// not a copy.
        /// </summary>
        public void AddOrAggregate(TaxAmountVM pOther) {
            var foundTaxVM = GetTaxAmountByRate(pOther);
            if (foundTaxVM == null) {
                this.AddNew(pOther);
            } else {
                foundTaxVM.AddValue(pOther.Amount);
            }
        }

        public void AddOrAggregate(TaxAmountsVM taxAmounts) {
            if (taxAmounts.Items != null) {
                foreach (TaxAmountVM otherTaxVM in taxAmounts.Items) {
                    this.AddOrAggregate(otherTaxVM);
                }
            }
        }

        /// <summary>
        /// A null record is ignored, and only its rate and gross amount are used.
        /// </summary>
        public void AddOrAggregate(TaxAmount newTaxAmount) {
            if (newTaxAmount != null) {
                this.AddOrAggregate(newTaxAmount.Rate, newTaxAmount.GrossAmount);
            }
        }

        private void AddNew(TaxAmountVM pModel) {
            if (Items == null) {
                Items = new ObservableCollection<TaxAmountVM>();
            }
            Items.Add(pModel);
        }

        public TaxAmountsVM CancelAll() {
            if (Items != null) {
                var result = new TaxAmountsVM();
                foreach (var taxAmount in Items) {
                    var cancelTax = new TaxAmountVM(taxAmount);
                    cancelTax.ReverseValues();
                    result.Add(cancelTax);
                }
                this.AddRange(result);
                return result;
            }
            return null;
        }

        /// <summary>
        /// Requires Items to be non-null on both lists; the other list's line objects are shared,
        /// not copied.
        /// </summary>
        public void AddRange(TaxAmountsVM pAmounts) {
            foreach (var taxAmountVM in pAmounts.Items) {
                this.Items.Add(taxAmountVM);
            }
        }

        public TaxAmountVM GetTaxAmountByRate(TaxAmountVM pTaxAmount) {
            return GetTaxAmountByRate(pTaxAmount.Rate);
        }

        /// <summary>
        /// Requires a non-null Items collection; sums every line's gross amount.
        /// </summary>
        public decimal GetTotalSum() {
            decimal amount = default(decimal);
            foreach (var taxAmount in Items) {
                amount = amount + taxAmount.Amount;
            }
            return amount;
        }

        public TaxAmountVM GetTaxAmountByRate(decimal pRate) {
            if (Items != null) {
                foreach (TaxAmountVM amountVM in Items) {
                    if (amountVM.Rate == pRate) {
                        return amountVM;
                    }
                }
            }
            return null;
        }

        public override string ToString() {
            string returnVal = "TaxAmounts";
            if (Items != null) {
                foreach (TaxAmountVM amountVM in Items) {
                    returnVal += $"\n {amountVM}";
                }
            }
            return returnVal;
        }
    }
}
