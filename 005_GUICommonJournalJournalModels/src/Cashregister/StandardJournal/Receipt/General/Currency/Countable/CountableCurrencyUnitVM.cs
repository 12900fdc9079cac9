using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency.List.Unit;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency.Countable
{
    /// <summary>
    ///     A <see cref="CurrencyUnitVM"/> and <see cref="IConvertableViewModel{T}"/>
    ///     which represents a <see cref="CountableCurrencyUnit"/>
    /// </summary>
    public class CountableCurrencyUnitVM : CurrencyUnitVM, IConvertableViewModel<CountableCurrencyUnit>
    {
        #region Events

        /// <summary>
        ///     A Delegate which represents the <see cref="CountChanged"/> event
        /// </summary>
        /// <param name="sender">The Object which sends the event</param>
        /// <param name="args">The args of the event</param>
        public delegate void CountChangedEvent(object sender, CountChangedEventArgs args);

        /// <summary>
        ///     Gets thrown when <see cref="Count"/> changed
        /// </summary>
        public event CountChangedEvent CountChanged;
        /// <summary>
        ///     A Method which throws the event <see cref="CountChanged"/>
        /// </summary>
        /// <param name="args">The Args of the Event</param>
        protected virtual void OnCountChanged(CountChangedEventArgs args) => CountChanged?.Invoke(this, args);

        /// <summary>
        ///     Throws the <see cref="CountChanged"/> Event
        ///     managed by <see cref="OnCountChanged(CountChangedEventArgs)"/>
        /// </summary>
        private void ThrowCountChangedEvent()
        {
            OnCountChanged(new CountChangedEventArgs(Count,TotalValue));
        }

        /// <summary>
        ///     A internal class which represents the Args of <see cref="CountChanged"/> Event
        /// </summary>
        public class CountChangedEventArgs {
            /// <summary>
            /// The count is passed in as an int and stored as a decimal.
            /// </summary>
            public CountChangedEventArgs(decimal pNewCount,decimal pNewValue)
            {
                NewCount = pNewCount;
                NewValue = pNewValue;
            }

            /// <summary>
            ///     A Property which represents the new count
            /// </summary>
            public decimal NewCount {get;set;}
            /// <summary>
            ///     A Property which represents the new value
            /// </summary>
            public decimal NewValue { get; set; }

        }

        #endregion

        /// <summary>
        ///     A Property which represents the Multiplier of this
        /// </summary>
        int Multiplier { get; set; }

        public CountableCurrencyUnitListVM Owner { get; set; }

        /// <summary>
        ///     Creates an new Instance of this.
        /// </summary>
        /// <param name="pModel">The Model to use</param>
        /// <param name="pOwner"></param>
        public CountableCurrencyUnitVM(CountableCurrencyUnit pModel,CountableCurrencyUnitListVM pOwner) :base(pModel)
        {
            Owner = pOwner;
            // The multiplier starts at 1 so that a single count step adds one unit.
            Multiplier = 1;
            SetValues(pModel);
        }

        #region Properties

        int mCount;

        /// <summary>
        ///     A Property which represents the count of this unit
        /// </summary>
        public int Count
        {
            get
            {
                return mCount;
            }
            set
            {
                mCount = value;
                // TotalValue is recalculated on every change. For example, Count 4 with
                // SingleUnitValue 0.20 gives 0.80.
                TotalValue = value * SingleUnitValue;
                // CountChanged is raised before the property change for Count. Its handler in the
                // owning list recalculates the currency total straight away.
                ThrowCountChangedEvent();

                ThrowPropertyChangedEvent("Count");
            }
        }

        decimal mTotal_value;

        /// <summary>
        ///     A Property which represents the total value of this unit
        /// </summary>
        public decimal TotalValue
        {
            get
            {
                return mTotal_value;
            }
            set
            {
                mTotal_value = value;
                ThrowPropertyChangedEvent("TotalValue");
            }
        }

        #endregion

        #region Convertable

        /// <summary>
        ///     A Property which represents the Model of this
        /// </summary>
        public new CountableCurrencyUnit Model { get; set; }

        /// <summary>
        ///     A Method which sets the given Model to this Instance
        /// </summary>
        /// <param name="pModel">The Model to use</param>
        public void SetValues(CountableCurrencyUnit pModel)
        {
            Model = pModel;
            
            // Setting Count here also sets TotalValue and raises CountChanged, but no handler is
            // subscribed yet during construction.
            Count = Model.Count;
        }

        /// <inheritdoc />
        public new CountableCurrencyUnit ToDataTransferObject()
        {
            // Only Count is written back to the model.
            Model.Count = Count;

            return Model;
        }
        #endregion

        #region Commands

        RelayCommand mCount_command;

        /// <summary>
        ///     A Command which counts up this afterwards the <see cref="Multiplier"/>
        /// </summary>
        public RelayCommand CountCommand
        {
            get
            {
                if(mCount_command == null)
                {
                    mCount_command = new RelayCommand(CountCommandExecute, CountCommandCanExecute);
                }

                return mCount_command;
            }
        }
        void CountCommandExecute(object obj)
        {
            // Count goes up by the current multiplier, for example 1 + 5 = 6, and then the
            // multiplier falls back to 1. Each multiplier therefore applies to only one count.
            Count += Multiplier;
            Multiplier = 1;

            // The event goes up three Owner levels to the CountableCurrencyListVM. Every one of
            // those owners must be set, or this call throws.
            Owner.Owner.Owner.OnAnythingCounted(null);
        }
        static bool CountCommandCanExecute(object obj)
        {
            return true;
        }

        RelayCommand mReset_counter_command;
        /// <summary>
        ///     A Command which resets the counter of this.
        /// </summary>
        public RelayCommand ResetCounterCommand
        {
            get
            {
                if(mReset_counter_command == null)
                {
                    mReset_counter_command = new RelayCommand(ResetCounterCommandExecute, ResetCounterCommandCanExecute);
                }

                return mReset_counter_command;
            }
        }
        void ResetCounterCommandExecute(object obj)
        {
            Count = 0;
        }
        bool ResetCounterCommandCanExecute(object obj)
        {
            // The reset command is disabled when the count is already 0.
            return Count != 0;
        }
        #endregion

        #region Methods

        /// <summary>
        ///     Sets given Multiplier
        /// </summary>
        /// <param name="pMultiplier">The multiplier to use</param>
        public void SetMultiplier(int pMultiplier)
        {
            Multiplier = pMultiplier;
        }

        /// <summary>
        ///     Resets the counter of this
        /// </summary>
        public void Reset()
        {
            Count = 0;
        }
        #endregion
    }
}
