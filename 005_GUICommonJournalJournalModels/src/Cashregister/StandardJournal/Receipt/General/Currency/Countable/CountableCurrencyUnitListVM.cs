using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Unit;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency.Countable
{
    /// <summary>
    ///     A <see cref="IConvertableViewModel{T}"/> <see cref="ListVM{T}"/>
    ///     which represents a List of <see cref="CountableCurrencyUnitVM"/>
    /// </summary>
    public class CountableCurrencyUnitListVM : ListVM<CountableCurrencyUnitVM>, IConvertableViewModel<CountableCurrencyUnitList>
    {
        public CountableCurrencyVM Owner { get; set; }

        /// <summary>
        ///     Creates an new Instance with the given Model.
        /// </summary>
        /// <param name="pModel">The Model to use</param>
        /// <param name="pOwner"></param>
        public CountableCurrencyUnitListVM(CountableCurrencyUnitList pModel,CountableCurrencyVM pOwner)
        {
            // Owner must be set before SetValues, because the count events that SetValues wires up
            // call Owner.RefreshTotalCountedValue.
            Owner = pOwner;
            SetValues(pModel);
        }

        #region Properties

        ObservableCollection<CountableCurrencyUnitVM> mNotes;

        /// <summary>
        ///     A Property wich represents the coins of this list
        /// </summary>
        public ObservableCollection<CountableCurrencyUnitVM> Coins
        {
            get
            {
                if (mCoins == null)
                {
                    mCoins = new ObservableCollection<CountableCurrencyUnitVM>();
                }

                return mCoins;
            }
            set
            {
                mCoins = value;
                ThrowPropertyChangedEvent("Coins");
            }
        }

        ObservableCollection<CountableCurrencyUnitVM> mCoins;

        /// <summary>
        ///     A Property wich represents the notes of this list
        /// </summary>
        public ObservableCollection<CountableCurrencyUnitVM> Notes
        {
            get
            {
                if (mNotes == null)
                {
                    mNotes = new ObservableCollection<CountableCurrencyUnitVM>();
                }

                return mNotes;
            }
            set
            {
                mNotes = value;
                ThrowPropertyChangedEvent("Notes");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     A Method which sets the given multiplier to all items in this list
        /// </summary>
        /// <param name="pMultiplier">The multiplier to use</param>
        public void SetMultiplier(int pMultiplier = 1)
        {
            // A multiplier of 0 is treated as 1, so one count step always adds at least one unit.
            // Negative values are passed through unchanged.
            if (pMultiplier == 0) { pMultiplier = 1; }

            if(Items != null)
            {
                foreach (var item in Items)
                {
                    item.SetMultiplier(pMultiplier);
                }
            }
        }

        /// <summary>
        ///     A Method which resets the counters of all units in this list to 0.
        /// </summary>
        public void ResetCounter()
        {
            // Each Reset sets Count to 0, which raises CountChanged and makes the owner
            // recalculate its total once per unit.
            foreach (var current in Items)
            {
                current.Reset();
            }
        }

        /// <summary>
        ///     Triggers the recalculation of the total counted value 
        ///     in the parent <see cref="CountableCurrencyVM"/> <see cref="Owner"/>
        /// </summary>
        private void RefreshTotalCountedValue()
        {
            // This throws a NullReferenceException if Owner is null.
            Owner.RefreshTotalCountedValue();
        }

        /// <summary>
        ///     Sets all items in this list invisible if their <see cref="CountableCurrencyUnitVM.Count"/>
        ///     is 0.
        /// </summary>
        public void HideEmptyUnits()
        {
            var hideThisParent = true;
            foreach (var currencyUnit in Items)
            {
                // Units with a zero or negative count are hidden.
                if (currencyUnit.Count <= 0)
                {
                    currencyUnit.SetInvisible();
                }
                else
                {
                    hideThisParent = false;
                }
            }

            // The list as a whole is hidden only when every unit in it is hidden. An empty list
            // also counts as all hidden.
            if (hideThisParent)
            {
                SetInvisible();
            }
        }

        #endregion

        #region Convertable

        public CountableCurrencyUnitList Model { get; set; }

        /// <summary>
        ///     A Method which sets the given Model to this and all its items
        /// </summary>
        /// <param name="pModel">The Model to use</param>
        public void SetValues(CountableCurrencyUnitList pModel)
        {
            // The model is not checked for null. A null model makes the foreach throw.
            Model = pModel;

            foreach (var countableCurrencyUnit in Model)
            {
                // Each unit's constructor sets Count from the model before CountChanged is
                // subscribed below, so these first values do not trigger a recalculation.
                var unitVM = new CountableCurrencyUnitVM(countableCurrencyUnit,this);

                // A unit is added to Coins or Notes depending on its type, but every unit is added
                // to Items either way.
                if (countableCurrencyUnit.UnitType == CashUnitType.Coin)
                {
                    Coins.Add(unitVM);
                }
                else if (countableCurrencyUnit.UnitType == CashUnitType.Note)
                {
                    Notes.Add(unitVM);
                }

                unitVM.CountChanged += AnyUnitCountChangedHandler;

                Add(unitVM);
            }

            // Sorts the currency units in the notes container by their single unit value (ascending)
            if (Notes != null)
            {
                // Both Notes and Coins are sorted ascending by the model's SingleUnitValue, for
                // example 5, 10, 20. The sorted snapshot is taken first, then the collection is
                // cleared and refilled.
                var sortedNotes = Notes.OrderBy(p => p.Model.SingleUnitValue).ToList();

                Notes.Clear();
                foreach (var currencyUnit in sortedNotes)
                {
                    Notes.Add(currencyUnit);
                }
            }

            // Sorts the currency units in the coins container by their single unit value (ascending)
            if (Coins != null)
            {
                var sortedCoins = Coins.OrderBy(p => p.Model.SingleUnitValue).ToList();

                Coins.Clear();
                foreach (var currencyUnit in sortedCoins)
                {
                    Coins.Add(currencyUnit);
                }
            }

        }
        /// <inheritdoc />
        public CountableCurrencyUnitList ToDataTransferObject()
        {
            // This throws if Model is null.
            Model.Clear();

            // Needed for the design mode
            if(Items != null)
            {
                foreach (var countableCurrencyUnit in Items)
                {
                    Model.Add(countableCurrencyUnit.ToDataTransferObject());
                }
            }

            return Model;
        }

        #endregion

        /// <summary>
        ///     Triggers the recalculation of the total counted value 
        ///     in the parent <see cref="CountableCurrencyVM"/> if a event of 
        ///     any unit is thrown
        /// </summary>
        /// <param name="sender">The Object which send the event</param>
        /// <param name="args">The Args of the event</param>
        private void AnyUnitCountChangedHandler(object sender, CountableCurrencyUnitVM.CountChangedEventArgs args)
        {
            RefreshTotalCountedValue();
        }

        /// <summary>
        ///     Calculates the total counted sum of this list and in returns looks like that:
        ///     totalValue = n*coin + n*note
        /// </summary>
        /// <returns>totalValue</returns>
        public decimal GetCountedSum()
        {
            // The total is the sum of each unit's TotalValue. For example, 3 × 0.50 plus 2 × 10
            // gives 21.50. An empty list gives 0.
            decimal totalValue = 0;

            foreach (var unit in Items)
            {
                totalValue += unit.TotalValue;
            }
                
            return totalValue;
        }
    }
}
