/*
 * Tracks how many pieces of one countable coin or note were counted, and keeps TotalValue equal to
 * Count times the SingleUnitValue inherited from CurrencyUnitVM. A change of Count from the model,
 * the count command or a reset recomputes TotalValue and then raises CountChanged and a property
 * change. The count command adds a one-shot multiplier set through SetMultiplier. It then tells
 * the owner three levels up that something was counted. ToDataTransferObject writes Count back
 * into the same model instance.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.Currency.List.Unit;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.Currency.Countable
{
    public class CountableCurrencyUnitVM : CurrencyUnitVM, IConvertableViewModel<CountableCurrencyUnit>
    {
        /// <summary>
        /// The base constructor runs first and fills SingleUnitValue from the model, so the Count
        /// assignment in SetValues already gets the correct TotalValue. The count command walks
        /// Owner.Owner.Owner, so Owner must be assigned before that command runs.
        /// </summary>
        public CountableCurrencyUnitVM(CountableCurrencyUnit pModel, CountableCurrencyUnitListVM pOwner) : base(pModel)
        {
            Owner = pOwner;
            // Starts at one, so a plain count command adds a single piece.
            Multiplier = 1;
            SetValues(pModel);
        }

        #region Delegates and Events
        public event CountChangedEvent CountChanged;

        protected virtual void OnCountChanged(CountChangedEventArgs args)
        {
            if (CountChanged != null)
            {
                CountChanged(this, args);
            }
        }
        #endregion

        #region Properties

        private int mCount;
        public int Count
        {
            get { return mCount; }
            set
            {
                // TotalValue is updated before the events fire, so CountChanged listeners receive
                // the new total. For example, Count 4 with SingleUnitValue 0.50 gives TotalValue
                // 2.00.
                mCount = value;
                TotalValue = value * SingleUnitValue;
                ThrowCountChangedEvent();
                ThrowPropertyChangedEvent("Count");
            }
        }

        private decimal mTotal_value;
        public decimal TotalValue
        {
            get { return mTotal_value; }
            set { mTotal_value = value; ThrowPropertyChangedEvent("TotalValue"); }
        }
        /// <summary>
        /// One-shot step for the next CountCommand, put back to one after each use.
        /// </summary>
        private int Multiplier { get; set; }

        /// <summary>
        /// Hides the base Model with the countable type. SetValues here assigns only this property,
        /// and the base one keeps what the base constructor stored.
        /// </summary>
        public new CountableCurrencyUnit Model { get; set; }

        #endregion

        #region Handler

        public delegate void CountChangedEvent(object sender, CountChangedEventArgs args);

        /// <summary>
        /// Carries the count as a decimal, together with the total value that results from it.
        /// </summary>
        public class CountChangedEventArgs
        {
            public CountChangedEventArgs(decimal pNewCount, decimal pNewValue)
            {
                NewCount = pNewCount;
                NewValue = pNewValue;
            }

            public decimal NewValue { get; set; }
            public decimal NewCount { get; set; }
        }



        #endregion

        #region Methods
        private void ThrowCountChangedEvent()
        {
            OnCountChanged(new CountChangedEventArgs(Count, TotalValue));
        }

        public void SetValues(CountableCurrencyUnit pModel)
        {
            Model = pModel;
            Count = Model.Count;
        }

        /// <summary>
        /// Copies the current Count into the held model and returns that same instance.
        /// </summary>
        public new CountableCurrencyUnit ToDataTransferObject()
        {
            Model.Count = Count;
            return Model;
        }
        #endregion

        #region Commands

        public RelayCommand CountCommand
        {
            get
            {
                if (mCount_command == null)
                {
                    mCount_command = new RelayCommand(CountCommandExecute, CountCommandCanExecute);
                }

                return mCount_command;
            }
        }

        private RelayCommand mCount_command;
        private void CountCommandExecute(object obj)
        {
            // Example: after SetMultiplier(5) with Count 3, one execution gives Count 8, and the
            // next one adds 1 again.
            Count += Multiplier;
            Multiplier = 1;
            // Runs after the count change and its events. The notification is sent with a null
            // argument.
            Owner.Owner.Owner.OnAnythingCounted(null);
        }

        /// <summary>
        /// Always enabled.
        /// </summary>
        private static bool CountCommandCanExecute(object obj)
        {
            return true;
        }

        public RelayCommand ResetCounterCommand
        {
            get
            {
                if (mReset_counter_command == null)
                {
                    mReset_counter_command= new RelayCommand(ResetCounterCommandExecute, ResetCounterCommandCanExecute);
                }

                return mReset_counter_command;
            }
        }

        private RelayCommand mReset_counter_command;
        private void ResetCounterCommandExecute(object obj)
        {
            Count = 0;
        }

        /// <summary>
        /// Enabled only while Count is not zero.
        /// </summary>
        private bool ResetCounterCommandCanExecute(object obj)
        {
            return !(Count == 0);
        }
        #endregion

        public CountableCurrencyUnitListVM Owner { get; set; }
        /// <summary>
        /// Sets the step for the next count command only, because CountCommandExecute puts it back
        /// to one afterwards.
        /// </summary>
        public void SetMultiplier(int pMultiplier)
        {
            Multiplier = pMultiplier;
        }

        /// <summary>
        /// Like the reset command, sets Count to zero and raises CountChanged. It does not send the
        /// owner notification that counting sends.
        /// </summary>
        public void Reset()
        {
            Count = 0;
        }
    }
}
