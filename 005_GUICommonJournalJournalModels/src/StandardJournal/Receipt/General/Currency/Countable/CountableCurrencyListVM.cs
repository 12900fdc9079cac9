namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.Currency.Countable
{
    using System;

    using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;

    using GUI_Common_Journal.Common;
    using GUI_Common_Journal.Common.ListViewModel;

    public class CountableCurrencyListVM: ListVM<CountableCurrencyVM>, IConvertableViewModel<CountableCurrencyList>
    {
        #region Events

        /// <summary>
        /// Raised only through OnAnythingCounted. The event arguments carry no data.
        /// </summary>
        public event AnythingCountedEvent AnythingCounted;

        #endregion

        #region Delegates

        public delegate void AnythingCountedEvent(object sender, AnythingCountedEventArgs args);

        #endregion

        #region EventArgs

        public class AnythingCountedEventArgs
        {
        }

        #endregion

        #region EventHandling

        /// <summary>
        /// Throw a thurns the anything counted event
        /// </summary>
        /// <param name="args"></param>
        public virtual void OnAnythingCounted(AnythingCountedEventArgs args)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot lead to invoking null.
            AnythingCountedEvent handler = this.AnythingCounted;
            if (handler != null) handler(this, args);
        }

        #endregion

        #region Constructors

        public CountableCurrencyListVM(CountableCurrencyList pModel)
        {
            this.SetValues(pModel);
        }

        #endregion

        #region DtoProperties

        /// <summary>
        /// The model.
        /// </summary>
        public CountableCurrencyList Model { get; set; }

        #endregion


        #region ControlMethods

        /// <summary>
        /// Set the values for this class to reference an existing dto object
        /// and rebuild the "list of lists" structure nested concept.
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(CountableCurrencyList pModel)
        {
            // A null model becomes an empty list, so Model is never null afterwards.
            if (pModel == null)
            {
                pModel = new CountableCurrencyList();
            }

            this.Model = pModel;

            foreach (CountableCurrency countableCurrency in Model)
            {
                CountableCurrencyVM viewModel = new CountableCurrencyVM(countableCurrency, this);
                // Appended to any existing items. Each currency view model gets this list as its
                // owner.
                this.Add(viewModel);
            }
        }

        /// <summary>
        /// For each item in this list call ToDataTransferObject
        /// </summary>
        public CountableCurrencyList ToDataTransferObject()
        {
            if (this.Model == null)
            {
                this.Model = new CountableCurrencyList();
            }

            // Model is emptied and refilled from Items, so model entries without a view model are
            // dropped, and order follows Items.
            this.Model.Clear(); 

            if (this.Items != null)
            {
                foreach (CountableCurrencyVM viewModel in this.Items)
                {
                    Model.Add(viewModel.ToDataTransferObject());
                }
            }

            return this.Model;
        }


        /// <summary>
        /// Set the multiplier for all items in this list. 
        /// </summary>
        /// <param name="pInput">The mulitplier (positiv, negativ valid)
        /// </param>
        public void SetMultiplier(int pInput)
        {
            if (this.Items != null)
            {
                foreach(CountableCurrencyVM countableCurrencyVm in this.Items)
                {
                    // The value is passed on unchanged; the unit list maps 0 to 1 and keeps
                    // negative values.
                    countableCurrencyVm.Units.SetMultiplier(pInput);
                }
            }
        }

        #endregion
    }
}
