/*
 * Wraps one coin or note of a currency for display. It copies the name, unit type and single-unit
 * value from the model, and makes exactly one of two visibility flags visible, depending on
 * whether the unit is a coin or a note. CountableCurrencyUnitVM builds on it and multiplies
 * SingleUnitValue by its count.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Unit;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.Currency.Countable;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.Currency.List.Unit
{
    public class CurrencyUnitVM : ABaseVM, IConvertableViewModel<CurrencyUnit>
    {
        /// <summary>
        /// SetValues must run first, because the visibility switch reads Model.UnitType.
        /// </summary>
        public CurrencyUnitVM(CurrencyUnit pModel)
        {
            SetValues(pModel);

            SetVisibilityByUnitType();

        }

        /// <summary>
        /// Both flags start collapsed and only the matching one is made visible. A unit type other
        /// than Coin or Note throws, which aborts construction.
        /// </summary>
        private void SetVisibilityByUnitType()
        {
            CoinVisibility = System.Windows.Visibility.Collapsed;
            NoteVisibilty = System.Windows.Visibility.Collapsed;

            switch (Model.UnitType)
            {
                case CashUnitType.Coin:
                    CoinVisibility = System.Windows.Visibility.Visible;
                    break;
                case CashUnitType.Note:
                    NoteVisibilty = System.Windows.Visibility.Visible;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #region Properties

        private string mIcon;
        public string Icon
        {
            get { return mIcon; }
            set { mIcon = value; ThrowPropertyChangedEvent("Icon"); }
        }

        private string mName;
        public string Name
        {
            get { return mName; }
            set
            {
                mName = value;
                ThrowPropertyChangedEvent("Name");
            }
        }

        private CashUnitType mUnit_type;
        public CashUnitType UnitType
        {
            get { return mUnit_type; }
            set { mUnit_type = value; ThrowPropertyChangedEvent("UnitType"); }
        }

        public CurrencyUnit Model { get; set; }

        private System.Windows.Visibility mCoin_visibility;
        public System.Windows.Visibility CoinVisibility
        {
            get { return mCoin_visibility; }
            set { mCoin_visibility = value; ThrowPropertyChangedEvent("CoinVisibility"); }
        }

        private System.Windows.Visibility mNote_visibilty;
        public System.Windows.Visibility NoteVisibilty
        {
            get { return mNote_visibilty; }
            set { mNote_visibilty = value; ThrowPropertyChangedEvent("NoteVisibilty"); }
        }

        #endregion

        #region Methods
        /// <summary>
        /// A null model is replaced by a new CurrencyUnit, so Model is not null afterwards.
        /// </summary>
        public void SetValues(CurrencyUnit pModel)
        {
            if (pModel == null)
            {
                pModel = new CurrencyUnit();
            }
            Model = pModel;
            Name = Model.Name;
            UnitType = Model.UnitType;
            SingleUnitValue = Model.SingleUnitValue;
        }

        /// <summary>
        /// Writes Name and UnitType into the held instance and returns it. SingleUnitValue is not
        /// written back.
        /// </summary>
        public CurrencyUnit ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new CurrencyUnit();
            }
            Model.Name = Name;
            Model.UnitType = UnitType;

            return Model;
        }
        #endregion

        /// <summary>
        /// Raises no property change, so bound views are not updated if it is assigned after
        /// loading.
        /// </summary>
        public decimal SingleUnitValue { get; set; }
    }
}
