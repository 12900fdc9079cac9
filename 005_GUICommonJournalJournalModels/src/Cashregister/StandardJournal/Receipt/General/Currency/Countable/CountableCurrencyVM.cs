using System.Windows;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency.Countable
{
    /// <summary>
    ///     A <see cref="CurrencyVM"/> and <see cref="IConvertableViewModel{T}"/>
    ///     which represents a <see cref="CountableCurrency"/>
    /// </summary>
    public class CountableCurrencyVM : CurrencyVM, IConvertableViewModel<CountableCurrency>
    {

        public CountableCurrencyListVM Owner { get; set; }
        /// <summary>
        ///     Creates an new Instance with the given Model.
        /// </summary>
        /// <param name="pModel">The Model to use</param>
        /// <param name="pOwner"></param>
        public CountableCurrencyVM(CountableCurrency pModel,CountableCurrencyListVM pOwner) : base(pModel)
        {
            // Owner must be set before SetValues, because setting GeneralValueInput inside it
            // calls RefreshTotalCountedValue, which uses Owner.
            Owner = pOwner;
            SetValues(pModel);
        }

        #region Properties

        string mCurrency_name;
        /// <summary>
        ///     A Property which represents the Currency of this
        /// </summary>
        public string CurrencyName
        {
            get
            {
                return mCurrency_name;
            }
            set
            {
                mCurrency_name = value;
                ThrowPropertyChangedEvent("CurrencyName");
            }
        }

        Visibility mExpected_values_visibility;
        /// <summary>
        ///     A Property which represents the Visibility of the difference and the ExpectedValues
        ///     values 
        /// </summary>
        public Visibility ExpectedValuesVisibility
        {
            get
            {
                return mExpected_values_visibility;
            }
            set
            {
                mExpected_values_visibility = value;
                ThrowPropertyChangedEvent("ExpectedValuesVisibility");
            }
        }

        Visibility mDifference_visibility;
        /// <summary>
        ///     A Property which represents the Visibility of the difference values
        /// </summary>
        public Visibility DifferenceVisibility
        {
            get
            {
                return mDifference_visibility;
            }
            set
            {
                mDifference_visibility = value;
                ThrowPropertyChangedEvent("DifferenceVisibility");
            }
        }

        decimal mGeneral_value_input;
        /// <summary>
        ///     A Property which represents the general value
        /// </summary>
        public decimal GeneralValueInput
        {
            get
            {
                return mGeneral_value_input;
            }
            set
            {
                mGeneral_value_input = value;
                // Changing the general amount recalculates TotalCountedValue and raises
                // AnythingCounted on Owner.
                RefreshTotalCountedValue();
                ThrowPropertyChangedEvent("GeneralValueInput");
            }
        }


        CountableCurrencyUnitListVM mUnits;
        /// <summary>
        ///     A Property which represents the denominations of this
        /// </summary>
        public CountableCurrencyUnitListVM Units
        {
            get
            {
                if (mUnits == null)
                {
                    // The unit list is created lazily from the model on first read, and this
                    // instance becomes its owner.
                    mUnits = new CountableCurrencyUnitListVM(Model.CountedCurrencyUnits,this);
                }

                return mUnits;
            }
            set
            {
                mUnits = value;
                ThrowPropertyChangedEvent("Units");
            }
        }

        decimal mTotal_counted_value;
        /// <summary>
        ///     A Property which represents the total counted value
        /// </summary>
        public decimal TotalCountedValue
        {
            get
            {
                return mTotal_counted_value;
            }
            set
            {
                mTotal_counted_value = value;
                ThrowPropertyChangedEvent("TotalCountedValue");
            }
        }

        decimal mExpected_value;
        /// <summary>
        ///     A Property which represents the expected value
        /// </summary>
        public decimal ExpectedValue
        {
            get
            {
                return mExpected_value;
            }
            set
            {
                mExpected_value = value;
                ThrowPropertyChangedEvent("ExpectedValue");
            }
        }

        string mDifference_text;
        /// <summary>
        ///     A Property which represents the Text describing the difference
        /// </summary>
        public string DifferenceText
        {
            get
            {
                return mDifference_text;
            }
            set
            {
                mDifference_text = value;
                // The change notification uses the name "DifferenceAsString", not
                // "DifferenceText", so a binding on DifferenceText does not react to it.
                ThrowPropertyChangedEvent("DifferenceAsString");
            }
        }

        decimal mDifference;
        /// <summary>
        ///     A Property which represents the Difference between the <see cref="TotalCountedValue"/>
        ///     and the <see cref="ExpectedValue"/> of this
        /// </summary>
        public decimal Difference
        {
            get
            {
                return mDifference;
            }
            set
            {
                mDifference = value;

                // The sign picks the label. Counted 105 against expected 100 gives 5, a surplus.
                // Counted 95 gives -5, a shortage. Exactly 0 means no difference.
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


        #endregion

        #region Convertable

        /// <summary>
        ///     A Property which represents the Model of this
        /// </summary>
        public new CountableCurrency Model { get; set; }

        /// <summary>
        ///     A Method which sets the given Model to this Instance
        /// </summary>
        /// <param name="pModel">The Model to use</param>
        public void SetValues(CountableCurrency pModel)
        {
            if(pModel == null)
            {
                pModel = new CountableCurrency();
            }

            Model = pModel;

            ExpectedValue = pModel.ExpectedValue;
            // Difference is worked out here from the stored values. Later counting recalculates
            // it in RefreshTotalCountedValue.
            TotalCountedValue = pModel.CountedValue;
            Difference = TotalCountedValue - ExpectedValue;

            CurrencyName = Model.CurrencyCode.ToString();

            // This assignment calls RefreshTotalCountedValue. That overwrites TotalCountedValue
            // with the general amount plus the sum of the units, and creates Units if it does not
            // exist yet.
            GeneralValueInput = Model.GeneralCountedValue;
        }

        /// <inheritdoc />
        public new CountableCurrency ToDataTransferObject()
        {
            // The unit list in the model is cleared and refilled, and it is created first if it is
            // missing.
            if(Model.CountedCurrencyUnits == null)
            {
                Model.CountedCurrencyUnits = new CountableCurrencyUnitList();
            }

            Model.CountedCurrencyUnits.Clear();

            Model.GeneralCountedValue = GeneralValueInput;

            // Needed for the design mode
            if(Units != null && Units.Items != null)
                {
                    foreach (var unitVM in Units.Items)
                    {
                        Model.CountedCurrencyUnits.Add(unitVM.ToDataTransferObject());
                    }

                }

            // CountedValue is written from TotalCountedValue as it was last recalculated.
            Model.CountedValue = TotalCountedValue;

            return Model;

        }

        #endregion

        #region Methods

        /// <summary>
        ///     Refreshes the TotalCountedValue by adding 
        ///     the GeneralCountedValue to the result of
        ///     <see cref="CountableCurrencyUnitListVM.GetCountedSum"/> if
        ///     <see cref="Units"/> is not null.
        ///     Afterwards it Throws a <see cref="CountableCurrencyListVM.AnythingCounted"/> event.
        /// </summary>
        public void RefreshTotalCountedValue()
        {
            // The total is the general amount plus the sum of the units. For example, a general
            // amount of 10 plus units worth 21.50 gives 31.50.
            TotalCountedValue = GeneralValueInput;

            if (Units != null)
            {
                TotalCountedValue += Units.GetCountedSum();
            }

            Difference = TotalCountedValue - ExpectedValue;

            // Owner must not be null here, or this call throws.
            Owner.OnAnythingCounted(new CountableCurrencyListVM.AnythingCountedEventArgs());
        }

        public void SetVisiblitiesForReceiptView()
        {
            if (Units != null)
            {
                // The whole list starts out hidden and is shown again only if at least one unit
                // has a count other than 0.
                Units.SetInvisible();

                if (Units.Items != null)
                {
                    foreach (var countableCurrencyUnitVM in Units.Items)
                    {
                        // Only units with a count of exactly 0 are hidden here. HideEmptyUnits
                        // also hides units with a negative count.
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
