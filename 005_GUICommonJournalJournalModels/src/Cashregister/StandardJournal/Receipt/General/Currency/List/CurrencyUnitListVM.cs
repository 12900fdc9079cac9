/*
 * Wraps a CurrencyUnitList as a list of CurrencyUnitVM items, filled in ascending SingleUnitValue
 * order and captioned with the model's currency name when one is set. Coins and Notes are filtered
 * views of Items, built on their first read. Their getters never rebuild them after that, so a
 * unit added to Items later is missing from a view that was already built. ToDataTransferObject
 * empties the model and refills it from Items, so the model ends up matching the view models'
 * order and their current Name and UnitType.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Unit;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Unit.CurrencyUnitList;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency.List.Unit;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency.List
{
    /// <summary>
    ///     A <see cref="IConvertableViewModel{T}"/> <see cref="ListVM{T}"/>
    ///     which represents a List of <see cref="CurrencyUnitVM"/>
    /// </summary>
    public class CurrencyUnitListVM : ListVM<CurrencyUnitVM>, IConvertableViewModel<CurrencyUnitList>
    {
        public CurrencyVM Owner { get; set; }
     
        /// <summary>
        ///     Creates an new Instance with the given Model.
        /// </summary>
        /// <param name="pModel">The Model to use</param>
        /// <param name="pOwner"></param>
        public CurrencyUnitListVM(CurrencyUnitList pModel,CurrencyVM pOwner)
        {
            Owner = pOwner;
            SetValues(pModel);
        }

        #region Properties

        ObservableCollection<CurrencyUnitVM> mCoins;

        /// <summary>
        ///     A Property which represents the coins associated with this currency
        /// </summary>
        public ObservableCollection<CurrencyUnitVM> Coins
        {
            get
            {
                // The filtered collection is built only once, from whatever Items holds at that
                // moment. For example, after SetValues with a 1.00 coin and a 5.00 note, Coins
                // holds only the coin.
                if(mCoins == null)
                {
                    mCoins = new ObservableCollection<CurrencyUnitVM>();

                    // Needed for the design mode
                    if (Items != null)
                    {
                        foreach (var item in Items)
                        {
                            if (item.UnitType == CashUnitType.Coin)
                            {
                                mCoins.Add(item);
                            }
                        }
                    }

                }

                return mCoins;
            }
            set
            {
                mCoins = value;
                ThrowPropertyChangedEvent("Coins");
            }
        }

        ObservableCollection<CurrencyUnitVM> mNotes;
        /// <summary>
        ///     A Property which represents the notes associated with this currency
        /// </summary>
        public ObservableCollection<CurrencyUnitVM> Notes
        {
            get
            {
                if (mNotes == null)
                {
                    mNotes = new ObservableCollection<CurrencyUnitVM>();

                    // Needed for the design mode
                    if (Items != null)
                    {
                        foreach (var item in Items)
                        {
                            if (item.UnitType == CashUnitType.Note)
                            {
                                mNotes.Add(item);
                            }
                        }
                    }
                }

                return mNotes;
            }
            set
            {
                mNotes = value;
                ThrowPropertyChangedEvent("Note");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Sorts and Adds all given <see cref="CurrencyUnitList"/>.
        /// </summary>
        /// <param name="pModel">The Model which represents all <see cref="CurrencyUnit"/></param>
        public void SetValues(CurrencyUnitList pModel)
        {
            if(pModel == null)
            {
                pModel = new CurrencyUnitList();
            }

            // When the input is null, the fresh empty list is stored, so ToDataTransferObject
            // later works on that list rather than on null.
            Model = pModel;

            // The units are sorted before they are added, so Items, and the Coins and Notes built
            // from it, are in ascending value order. For example, units worth 2.00, 0.50 and 1.00
            // are added as 0.50, 1.00 and 2.00. OrderBy is stable, so equal values keep the
            // model's order.
            foreach (var model in pModel.OrderBy(p => p.SingleUnitValue).ToList())
            {
                Add(new CurrencyUnitVM(model));
            }

            // Without a currency, ListCaption keeps its previous value.
            if (Model.Currency != null)
            {
                ListCaption = Model.Currency.Name;
            }
        }

        #endregion

        #region Convertable

        public CurrencyUnitList Model { get; set; }

        /// <inheritdoc />
        public CurrencyUnitList ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new CurrencyUnitList();
            }

            // Model is the same list instance that was passed to SetValues, so this clears and
            // refills the caller's list in place, in the sorted order of Items.
            Model.Clear();

            foreach (var item in Items)
            {
                Model.Add(item.ToDataTransferObject());
            }

            return Model;
        }

        #endregion
    }
}
