/*
 * Holds the counted state of one countable currency: an expected value, a general amount entered
 * without breakdown, and a list of coin and note counters whose sum is added to that amount.
 * RefreshTotalCountedValue recomputes the counted total and its difference to the expected value,
 * then raises the owner's AnythingCounted event. Setting GeneralValueInput triggers this, so
 * loading a model through SetValues does too. ToDataTransferObject writes the general amount, each
 * unit's count and the total back into the held model. SetVisiblitiesForReceiptView hides
 * zero-count units for receipt display.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.Currency.List;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.Currency.Countable
{
    public class CountableCurrencyVM : CurrencyVM, IConvertableViewModel<CountableCurrency>
    {
        /// <summary>
        /// The base constructor fills Name, Symbol and the visibilities first. Owner is assigned
        /// before SetValues because SetValues sets GeneralValueInput, and that setter reaches Owner
        /// through RefreshTotalCountedValue.
        /// </summary>
        public CountableCurrencyVM(CountableCurrency pModel, CountableCurrencyListVM pOwner) : base(pModel)
        {
            Owner = pOwner;
            SetValues(pModel);
        }

        #region Properties

        private System.Windows.Visibility mExpected_values_visibility;
        public System.Windows.Visibility ExpectedValuesVisibility
        {
            get { return mExpected_values_visibility; }
            set { mExpected_values_visibility = value; ThrowPropertyChangedEvent("ExpectedValuesVisibility"); }
        }

        private System.Windows.Visibility mDifference_visibility;
        public System.Windows.Visibility DifferenceVisibility
        {
            get { return mDifference_visibility; }
            set { mDifference_visibility = value; ThrowPropertyChangedEvent("DifferenceVisibility"); }
        }

        private decimal mExpected_value;
        public decimal ExpectedValue
        {
            get { return mExpected_value; }
            set { mExpected_value = value; ThrowPropertyChangedEvent("ExpectedValue"); }
        }

        private decimal mDifference;
        public decimal Difference
        {
            get { return mDifference; }
            // The three comparisons exclude each other, so exactly one of three texts is chosen:
            // one for zero, one for a positive value (counted above expected) and one for a
            // negative value.
            set
            {
                mDifference = value;
                if (value == 0)
                {
                    DifferenceText = "Keine Differenz";
                }
                if (value > 0)
                {
                    DifferenceText = "Überbestand!";
                }
                if (value < 0)
                {
                    DifferenceText = "Unterbestand!";
                }
                ThrowPropertyChangedEvent("Difference");
            }
        }

        private string mDifference_text;
        public string DifferenceText
        {
            get
            {
                return mDifference_text;
            }
            set
            {
                mDifference_text = value; ThrowPropertyChangedEvent("DifferenceAsString");
            }
        }

        private CountableCurrencyUnitListVM mUnits;
        /// <summary>
        /// Built on first read from Model.CountedCurrencyUnits, so Model must already be set. Hides
        /// the base Units with the countable list type.
        /// </summary>
        public new CountableCurrencyUnitListVM Units
        {
            get
            {
                if (mUnits == null)
                {
                    mUnits = new CountableCurrencyUnitListVM(Model.CountedCurrencyUnits, this);
                }
                return mUnits;
            }
            set { mUnits = value; ThrowPropertyChangedEvent("Units"); }
        }

        private decimal mGeneral_value_input;
        /// <summary>
        /// Each assignment recomputes the counted total and the difference, and notifies the owner.
        /// </summary>
        public decimal GeneralValueInput
        {
            get { return mGeneral_value_input; }
            set { mGeneral_value_input = value; RefreshTotalCountedValue(); ThrowPropertyChangedEvent("GeneralValueInput"); }
        }


        private decimal mTotal_counted_value;
        public decimal TotalCountedValue
        {
            get { return mTotal_counted_value; }
            set { mTotal_counted_value = value; ThrowPropertyChangedEvent("TotalCountedValue"); }
        }

        public CountableCurrencyListVM Owner { get; set; }

        public new CountableCurrency Model { get; set; }

        private string mCurrency_name;
        public string CurrencyName
        {
            get
            {
                return mCurrency_name;
            }
            set
            {
                mCurrency_name = value; ThrowPropertyChangedEvent("CurrencyName");
            }
        }





        #endregion

        #region Methods

        /// <summary>
        /// Model is assigned first because the later GeneralValueInput assignment reads Units,
        /// which is built lazily from Model. TotalCountedValue and Difference are first taken from
        /// the stored values, then recomputed from the general amount plus the unit counts when
        /// GeneralValueInput is set.
        /// </summary>
        public void SetValues(CountableCurrency pModel)
        {
            if (pModel == null)
            {
                pModel = new CountableCurrency();
            }

            Model = pModel;




            ExpectedValue = pModel.ExpectedValue;
            TotalCountedValue = pModel.CountedValue;
            Difference = TotalCountedValue - ExpectedValue;
            // CurrencyName is the text form of the currency code.
            CurrencyName = Model.CurrencyCode.ToString();
            GeneralValueInput = Model.GeneralCountedValue;
        }

        /// <summary>
        /// Reuses the held model. Its unit list is created if absent, emptied, and refilled with
        /// one entry per unit view model, each carrying its current Count.
        /// </summary>
        public new CountableCurrency ToDataTransferObject()
        {
            if (Model.CountedCurrencyUnits == null)
            {
                Model.CountedCurrencyUnits = new CountableCurrencyUnitList();
            }

            Model.CountedCurrencyUnits.Clear();

            Model.GeneralCountedValue = GeneralValueInput;

            if (Units != null)
            {
                if (Units.Items != null)
                {
                    foreach (CountableCurrencyUnitVM countableCurrencyUnitVM in Units.Items)
                    {
                        Model.CountedCurrencyUnits.Add(countableCurrencyUnitVM.ToDataTransferObject());
                    }
                }
            }

            // Stores the total last computed by RefreshTotalCountedValue, not a freshly summed
            // value.
            Model.CountedValue = TotalCountedValue;

            return Model;
        }



        /// <summary>
        /// Example: GeneralValueInput 10 and units summing to 85 give TotalCountedValue 95, and
        /// with ExpectedValue 100, Difference is -5. The Units getter creates the list when it is
        /// missing, so the unit sum is always added.
        /// </summary>
        public void RefreshTotalCountedValue()
        {
            TotalCountedValue = GeneralValueInput;
            if (Units != null)
            {
                TotalCountedValue = TotalCountedValue + Units.GetCountedSum();
            }
            Difference = TotalCountedValue - ExpectedValue;

            // Owner is dereferenced without a check, so it must be set before any recalculation.
            Owner.OnAnythingCounted(new CountableCurrencyListVM.AnythingCountedEventArgs());


        }

        /// <summary>
        /// The list starts hidden. Each unit with a zero count is hidden, and any unit with a
        /// nonzero count makes the list visible again, so a currency with nothing counted shows no
        /// units.
        /// </summary>
        public void SetVisiblitiesForReceiptView()
        {
            if (Units != null)
            {
                Units.SetInvisible();


                if (Units.Items != null)
                {
                    foreach (var countableCurrencyUnitVM in Units.Items)
                    {
                        if (countableCurrencyUnitVM.Count == 0)
                        {
                            countableCurrencyUnitVM.SetInvisible();
                        }
                        else
                        {
                            Units.SetVisible(true);
                        }
                    }
                }

            }
        }


        #endregion


    }
}
