using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency.Countable
{
    /// <summary>
    ///     A <see cref="IConvertableViewModel{T}"/> <see cref="ListVM{T}"/>
    ///     which represents a List of <see cref="CountableCurrencyVM"/>
    /// </summary>
    public class CountableCurrencyListVM : ListVM<CountableCurrencyVM>, IConvertableViewModel<CountableCurrencyList>
    {
        #region Events

        /// <summary>
        ///     A Delegate which represents the <see cref="AnythingCounted"/>.
        /// </summary>
        /// <param name="sender">The Object which sent the event</param>
        /// <param name="args">The Args of this Event</param>
        public delegate void AnythingCountedEvent(object sender, AnythingCountedEventArgs args);
        /// <summary>
        ///     The Event gets thrown when any unit was counted
        /// </summary>
        public event AnythingCountedEvent AnythingCounted;
        /// <summary>
        ///     Throws a <see cref="AnythingCounted"/> event
        /// </summary>
        /// <param name="args">The Args of this event</param>
        public virtual void OnAnythingCounted(AnythingCountedEventArgs args) => AnythingCounted?.Invoke(this, args);

        /// <summary>
        ///     A internal Class which represents the Args of the <see cref="AnythingCounted"/> event
        /// </summary>
        public class AnythingCountedEventArgs
        {
        }

        #endregion

        /// <summary>
        /// Creates an new Instance with the given Model.
        /// </summary>
        /// <param name="pModel">The Model to use</param>
        public CountableCurrencyListVM(CountableCurrencyList pModel)
        {
            // Each child CountableCurrencyVM is built with this list as its Owner. Children raise
            // AnythingCounted through that Owner.
            SetValues(pModel);
        }

        #region Convertable

        public CountableCurrencyList Model { get; set; }

        /// <summary>
        ///     Sets the given Model and adds a <see cref="CountableCurrencyVM"/> for each of its items
        /// </summary>
        /// <param name="pModel">The Model to use</param>
        public void SetValues(CountableCurrencyList pModel)
        {
            if (pModel == null)
            {
                // A null model is replaced by an empty list, so Model is never null after this
                // point.
                pModel = new CountableCurrencyList();
            }

            Model = pModel;

            foreach (var countableCurrency in Model)
            {
                var temp = new CountableCurrencyVM(countableCurrency,this);
                Add(temp);
            }
        }

        /// <inheritdoc />
        public CountableCurrencyList ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new CountableCurrencyList();
            }

            // The existing Model instance is cleared and then refilled, rather than replaced with
            // a new one.
            Model.Clear();

            // Needed for the design mode
            if(Items != null)
            {
                foreach (var countableCurrency in Items)
                {
                    Model.Add(countableCurrency.ToDataTransferObject());
                }
            }

            return Model;
        }

        /// <summary>
        ///     A Method which sets the given multiplier.
        /// </summary>
        /// <param name="pInput">The given multiplier</param>
        public void SetMultiplier(int pInput)
        {
            if(Items != null)
            {
                foreach (var item in Items)
                {
                    // The multiplier is passed on unchanged. A value of 0 is turned into 1 by
                    // CountableCurrencyUnitListVM.SetMultiplier.
                    item.Units.SetMultiplier(pInput);
                }
            }
        }
        #endregion

    }
}
