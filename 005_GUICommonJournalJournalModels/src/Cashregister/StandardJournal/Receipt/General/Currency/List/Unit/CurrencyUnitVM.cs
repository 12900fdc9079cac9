using System;
using System.Windows;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Unit;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency.List.Unit
{
    /// <summary>
    ///     A <see cref="ABaseVM"/> and <see cref="IConvertableViewModel{T}"/>
    ///     which represents a <see cref="CurrencyUnit"/>
    /// </summary>
    public class CurrencyUnitVM : ABaseVM, IConvertableViewModel<CurrencyUnit>
    {
        /// <summary>
        ///     Creates an new Instance with the given Model.
        /// </summary>
        /// <param name="pModel">The Model to use</param>
        public CurrencyUnitVM(CurrencyUnit pModel)
        {
            // SetValues has to run first because SetVisibilityByUnitType reads Model.UnitType.
            SetValues(pModel);
            SetVisibilityByUnitType();
        }

        /// <summary>
        ///     Sets the visibility of this by the given <see cref="CashUnitType"/>
        /// </summary>
        private void SetVisibilityByUnitType()
        {
            // Both visibilities start as Collapsed, so exactly one of them ends up Visible.
            CoinVisibility = Visibility.Collapsed;
            NoteVisibility = Visibility.Collapsed;

            switch (Model.UnitType)
            {
                case CashUnitType.Coin:
                    CoinVisibility = Visibility.Visible;
                    break;

                case CashUnitType.Note:
                    NoteVisibility = Visibility.Visible;
                    break;
                default:
                    // Any UnitType other than Coin or Note throws here, which makes the
                    // constructor fail for that unit.
                    throw new ArgumentOutOfRangeException();
            }
        }

        #region Properties

        string mIcon;
        /// <summary>
        ///     A Property which represents the Icon asociated with this unit
        /// </summary>
        public string Icon
        {
            get
            {
                return mIcon;
            }
            set
            {
                mIcon = value;
                ThrowPropertyChangedEvent("Icon");
            }
        }

        string mName;
        /// <summary>
        ///     A Property which represents the Currency of this unit
        /// </summary>
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
                ThrowPropertyChangedEvent("Name");
            }
        }

        CashUnitType mUnit_type;

        /// <summary>
        ///     A Property which represents the <see cref="CashUnitType"/> of this
        /// </summary>
        public CashUnitType UnitType
        {
            get
            {
                return mUnit_type;
            }
            set
            {
                mUnit_type = value;
                ThrowPropertyChangedEvent("UnitType");
            }
        }


        #endregion

        #region Convertable

        /// <summary>
        ///     A Property which represents the Model of this
        /// </summary>
        public CurrencyUnit Model { get; set; }

        #endregion

        #region Visibility

        Visibility mCoin_visibility;
        /// <summary>
        ///     A Property which represents the visibility of this
        ///     when the <see cref="UnitType"/> is <see cref="CoinVisibility"/>.
        /// </summary>
        public Visibility CoinVisibility
        {
            get {
                return mCoin_visibility;
            }
            set {
                mCoin_visibility = value;
                ThrowPropertyChangedEvent("CoinVisibility");
            }
        }

        Visibility mNote_visibility;

        /// <summary>
        ///     A Property which represents the visibility of this
        ///     when the <see cref="UnitType"/> is <see cref="NoteVisibility"/>.
        /// </summary>
        public Visibility NoteVisibility
        {
            get {
                return mNote_visibility;
            }
            set {
                mNote_visibility = value;
                ThrowPropertyChangedEvent("NoteVisibility");
            }
        }

        #endregion

        /// <summary>
        ///     A Property which represents the value of a single <see cref="CurrencyUnit"/>
        /// </summary>
        public decimal SingleUnitValue { get; set; }

        #region Methods

        /// <summary>
        ///     Sets the Values of this by the given Model
        /// </summary>
        /// <param name="pModel">The Model to use</param>
        public void SetValues(CurrencyUnit pModel)
        {
            if(pModel == null)
            {
                // A null model is replaced by a new CurrencyUnit, so Model is never null after
                // this point.
                pModel = new CurrencyUnit();
            }

            Model = pModel;

            Name = Model.Name;
            UnitType = Model.UnitType;
            // SingleUnitValue is copied into this view model. Count uses this copy, not the model,
            // when it calculates TotalValue.
            SingleUnitValue = Model.SingleUnitValue;
        }

        #endregion

        #region Convertable

        /// <inheritdoc />
        public CurrencyUnit ToDataTransferObject()
        {
            if(Model == null)
            {
                Model = new CurrencyUnit();
            }

            // Only Name and UnitType are written back to the model. SingleUnitValue and Icon are
            // not.
            Model.Name = Name;
            Model.UnitType = UnitType;

            return Model;
        }

        #endregion

    }
}
