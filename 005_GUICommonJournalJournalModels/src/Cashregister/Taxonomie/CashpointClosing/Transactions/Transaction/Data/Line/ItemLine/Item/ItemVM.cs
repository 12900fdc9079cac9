/*
 * Wraps a transaction line Item for binding. Its base amounts, extra amounts and discounts, each
 * per VAT id, are exposed as three separate AmountsPerVatIDVM instances. Each wrapper is created
 * from its model list on first read and then cached. The item model itself is never copied, so
 * ToDataTransferObject returns the same object SetValues stored.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.General.AmountsPerVatID;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.ItemLine.Item
{
public class ItemVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.Item>
{
    private AmountsPerVatIDVM mAmountsPerVatId;
    private AmountsPerVatIDVM mExtraAmountPerVatID;
    private AmountsPerVatIDVM mDiscountPerVatID;

    #region model

    public ItemVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.Item pModel)
    {
        SetValues(pModel);
    }

    public AmountsPerVatIDVM AmountsPerVatId
    {
        get
        {
            // Reads base_amounts_per_vat_id, although the property name leaves out the word base.
            if (mAmountsPerVatId == null)
                mAmountsPerVatId = new AmountsPerVatIDVM(Model.base_amounts_per_vat_id);
            return mAmountsPerVatId;
        }
        set
        {
            mAmountsPerVatId = value;
            ThrowPropertyChangedEvent(nameof(AmountsPerVatId));
        }
    }

    public AmountsPerVatIDVM ExtraAmountPerVatID
    {
        get
        {
            // Built from extra_amounts_per_vat_id, independently of the other two wrappers.
            if (mExtraAmountPerVatID == null)
                mExtraAmountPerVatID = new AmountsPerVatIDVM(Model.extra_amounts_per_vat_id);
            return mExtraAmountPerVatID;
        }
        set
        {
            mExtraAmountPerVatID = value;
            ThrowPropertyChangedEvent(nameof(ExtraAmountPerVatID));
        }
    }

    public AmountsPerVatIDVM DiscountPerVatID
    {
        get
        {
            // Built from discounts_per_vat_id on first read.
            if (mDiscountPerVatID == null)
                mDiscountPerVatID = new AmountsPerVatIDVM(Model.discounts_per_vat_id);
            return mDiscountPerVatID;
        }
        set
        {
            mDiscountPerVatID = value;
            ThrowPropertyChangedEvent(nameof(DiscountPerVatID));
        }
    }

    #endregion model

    public Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.Item Model { get; set; }

    public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.Item pModel)
    {
        // Null input becomes a new empty Item, so the getters above can dereference Model.
        // Wrappers that were already built are not reset.
        if (pModel == null)
            pModel = new Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.Item();
        Model = pModel;
    }

    public Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.Item ToDataTransferObject()
    {
        return Model;
    }
}
}
