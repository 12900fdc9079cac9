namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.Currency.Countable
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
    using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Unit;

    using GUI_Common_Journal.Common;
    using GUI_Common_Journal.Common.ListViewModel;

    /// <summary>
    /// Holds the units of one currency in three collections: Items has every unit in model order,
    /// and Coins and Notes are sorted by SingleUnitValue. Units that are neither coin nor note
    /// appear only in Items.
    /// </summary>
    public class CountableCurrencyUnitListVM: ListVM<CountableCurrencyUnitVM>, IConvertableViewModel<CountableCurrencyUnitList>
    {
        #region Constructors

        public CountableCurrencyUnitListVM(CountableCurrencyUnitList pModel, CountableCurrencyVM pOwner)
        {
            // Owner must be set before any unit count changes, because the count handler calls
            // Owner.RefreshTotalCountedValue without a null check.
            this.Owner = pOwner;
            this.SetValues(pModel);
        }

        #endregion

        #region DtoProperties

        /// <summary>
        /// The model.
        /// </summary>
        public CountableCurrencyUnitList Model { get; set; }

        #endregion

        #region ConfigProperties

        /// <summary>
        /// This property is used to update the visibility of a parent element  that contains a collection of elements that can be collapsed if all of them are collapsed
        /// </summary>
        public CountableCurrencyVM Owner { get; set; }

        #endregion

        #region GuiProperties

        private ObservableCollection<CountableCurrencyUnitVM> mNotes;

        private ObservableCollection<CountableCurrencyUnitVM> mCoins;

        #endregion

        #region PropertyAccess

        public ObservableCollection<CountableCurrencyUnitVM> Coins
        {
            get
            {
                // Created on first read, so Coins is never null.
                if (this.mCoins == null)
                {
                    this.mCoins = new ObservableCollection<CountableCurrencyUnitVM>();
                }

                return this.mCoins;
            }

            set
            {
                this.mCoins = value;
                this.ThrowPropertyChangedEvent("Coins");
            }
        }

        public ObservableCollection<CountableCurrencyUnitVM> Notes
        {
            get
            {
                if (this.mNotes == null)
                {
                    this.mNotes = new ObservableCollection<CountableCurrencyUnitVM>();
                }

                return this.mNotes;
            }

            set
            {
                this.mNotes = value;
                this.ThrowPropertyChangedEvent("Notes");
            }
        }

        #endregion

        #region ControlMethods


        /// <summary>
        /// Set the multiplier for all units in this list that are greater then 1
        /// </summary>
        /// <param name="pMultiplier">
        /// </param>
        public void SetMultiplier(int pMultiplier = 1)
        {
            int mult;
            // A multiplier of 0 is treated as 1, and negative values pass through unchanged. For
            // example, SetMultiplier(0) acts like SetMultiplier(1), and -1 stays -1.
            if (pMultiplier == 0)
            {
                mult = 1;
                pMultiplier = mult;
            }
            else
            {
                mult = pMultiplier;
            }

            if (this.Items != null)
            {
                foreach (CountableCurrencyUnitVM countableCurrencyUnitVm in this.Items)
                {
                    countableCurrencyUnitVm.SetMultiplier(mult);
                }
            }
        }

        /// <summary>
        /// this methods sets all items of the list to 0 (counter values only all other settings will be kept)
        /// </summary>
        public void ResetCounter()
        {
            foreach (CountableCurrencyUnitVM item in Items)
            {
                item.Reset();
            }
        }

        /// <summary>
        /// Set the amount of money ant to the total counter of the owner class
        /// </summary>
        private void RefreshTotalCountedValue()
        {
            this.Owner.RefreshTotalCountedValue();
        }

        /// <summary>
        /// This method set all CountableCurrencyUnitVM in the gui invisible that have a count &lt; 1
        /// </summary>
        public void HideEmptyUnits()
        {
            // Units with a count of 0 or below are hidden. The list itself is hidden only when no
            // unit has a positive count, which also holds for an empty list.
            bool hideParent = true;

            foreach (CountableCurrencyUnitVM item in this.Items)
            {
                if (item.Count <= 0)
                {
                    item.SetInvisible();
                }
                else
                {
                    hideParent = false;
                }
            }

            if (hideParent)
            {
                this.SetInvisible();
            }
        }

        /// <summary>
        /// Set the values for this class to reference an existing dto object
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(CountableCurrencyUnitList pModel)
        {
            // pModel must not be null, since the foreach below throws on a null reference.
            Model = pModel;

            foreach (CountableCurrencyUnit countableCurrenyUnit in this.Model)
            {
                CountableCurrencyUnitVM viewModel = new CountableCurrencyUnitVM(countableCurrenyUnit, this);

                if (countableCurrenyUnit.UnitType == CashUnitType.Coin)
                {
                    Coins.Add(viewModel);
                }
                else if (countableCurrenyUnit.UnitType == CashUnitType.Note)
                {
                    Notes.Add(viewModel);
                }

                // Every count change on any unit refreshes the owner's counted total.
                viewModel.CountChanged += this.AnyUnitCountChangedHandler;
                this.Add(viewModel);
            }

            if (this.Notes != null)
            {
                // The collection is re-sorted in place by clearing and re-adding, so bindings to
                // the same Notes instance stay attached. OrderBy is stable: values 5, 50, 5, 20
                // become 5, 5, 20, 50 with equal values keeping their order.
                List<CountableCurrencyUnitVM> notes = Notes.OrderBy(p => p.Model.SingleUnitValue).ToList();

                Notes.Clear();

                foreach (CountableCurrencyUnitVM note in notes)
                {
                    Notes.Add(note);
                }
            }

            if (this.Coins != null)
            {
                List<CountableCurrencyUnitVM> coins = this.Coins.OrderBy(p => p.Model.SingleUnitValue).ToList();

                this.Coins.Clear();

                foreach (CountableCurrencyUnitVM coin in coins)
                {
                    this.Coins.Add(coin);
                }
            }
        }

        /// <summary>
        /// For each item in this list call ToDataTransferObject
        /// </summary>
        /// <returns></returns>
        public CountableCurrencyUnitList ToDataTransferObject()
        {
            // Model is cleared and rebuilt from Items, and the same instance is returned.
            Model.Clear();

            if (this.Items != null)
            {
                foreach (CountableCurrencyUnitVM viewModel in this.Items)
                {
                    Model.Add(viewModel.ToDataTransferObject());
                }
            }

            return Model;
        }

        /// <summary>
        /// This handler is called if anything changes on a counter but is not thrown to a single unit level
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void AnyUnitCountChangedHandler(object sender, CountableCurrencyUnitVM.CountChangedEventArgs args)
        {
            RefreshTotalCountedValue();
        }

        /// <summary>
        /// this method is used to get the totl sum 
        /// </summary>
        /// <returns>
        /// the totl sum  of countes units
        /// </returns>
        public decimal GetCountedSum()
        {
            // Sums TotalValue over all Items, including hidden units and units that are neither
            // coin nor note. For example, 1.50, 2.00 and 0 give 3.50.
            decimal sum = new decimal(0);

            foreach (CountableCurrencyUnitVM countableCurrencyUnitVm in this.Items)
            {
                sum += countableCurrencyUnitVm.TotalValue;
            }

            return sum;
        }

        #endregion
    }
}
