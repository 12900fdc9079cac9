/*
 * Keeps a list of payment amount view models alongside the PaymentAmounts record they came from.
 * SetValues appends one item per entry, and ToDataTransferObject rebuilds the record from the
 * current items. AddOrAggregate merges an amount into the first item of the same payment type.
 * AddRange and Add always append, and CancelAll appends reversed copies of every item and also
 * returns them in a new list.
 */
using System.Linq;
using TSE_GUICommon.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using TSE_GUICommon.General.List;

namespace TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Invoice.Payment
{
  public partial class PaymentListVM : ListVM<PaymentAmountVM>, IConvertableViewModel<PaymentAmounts>
  {


    #region Commands

    private RelayCommand mAddNewCommand;

    #endregion // Commands

    public PaymentListVM(PaymentAmounts pModel)
    {
      SetValues(pModel);
    }

    /// <summary>
    /// For XAML
    /// </summary>
    public PaymentListVM()
    {
      // Starts from a new empty PaymentAmounts, so Model is set even without data.
      SetValues(null);
    }

    #region Implementation IConvertableViewModel<PaymentAmounts>

    public PaymentAmounts Model { get; set; }

    public void SetValues(PaymentAmounts pModel)
    {
      if (pModel == null)
      {
        pModel = new PaymentAmounts();
      }
      Model = pModel;

      // Appends without clearing: a list of two items plus a record of three gives five items.
      foreach (var model in Model)
      {
        Add(new PaymentAmountVM(model));
      }
    }

    /// <summary>
    /// Rebuilds Model from the items on each call, so calling this twice, or after SetValues filled
    /// Model, yields the same amounts without repeating them.
    /// </summary>
    public PaymentAmounts ToDataTransferObject()
    {
      if (Model == null)
        Model = new PaymentAmounts();
      Model.Clear();

      if (this.Items != null)
      {
        foreach (PaymentAmountVM itm in this.Items)
        {
          Model.Add(itm.ToDataTransferObject());
        }
      }

      return Model;
    }

    #endregion
   

    #region Commands

    public RelayCommand AddNewCommand
    {
      get
      {
        if (mAddNewCommand == null)
        {
          mAddNewCommand = new RelayCommand(AddNewCommandExecute, (pObj) => AddNewCommandCanExecute(pObj));
        }
        return mAddNewCommand;
      }
    }

    private void AddNewCommandExecute(object pObj)
    {
      // Each execution appends a fresh item of 10 with type Bar; nothing is merged.
      AddNew(10m, DSFinVKPaymentType.Bar);
    }

    private bool AddNewCommandCanExecute(object pObj)
    {
      return true;
    }

    #endregion Commands

    public void AddOrAggregate(PaymentAmount pModel)
    {
      PaymentAmountVM pav = null;
      // A null model skips the lookup and goes to AddNew as is.
      if (pModel != null)
      {
        pav = GetByPaymentType(pModel.PaymentType);
      }
      if (pav == null)
      {
        AddNew(pModel);
      }
      else
      {
        // With a Bar item of 10, adding Bar 5 passes 5 to that item's AddValue instead of creating
        // a second Bar item.
        pav.AddValue(pModel.Amount);
      }
    }

    public void AddOrAggregate(PaymentListVM pOther)
    {
      if (pOther != null && pOther.Items != null)
      {
        foreach (PaymentAmountVM pav in pOther.Items)
        {
          // Each item of the other list is converted and merged by type, so several items of one
          // type there fold into a single item here.
          AddOrAggregate(pav.ToDataTransferObject());
        }
      }
    }

    private void AddNew(PaymentAmount pModel)
    {
      Add(new PaymentAmountVM(pModel));
    }

    public void Add(decimal pAmount, DSFinVKPaymentType pType)
    {
      PaymentAmount pam = new PaymentAmount { Amount = pAmount, PaymentType = pType};
      AddNew(pam);
    }

    public void AddRange(PaymentListVM pOther)
    {
      if (pOther != null && pOther.Items != null)
      {
        foreach (PaymentAmountVM pav in pOther.Items)
        {
          // Appends without merging, so two Bar entries stay two items.
          AddNew(pav.ToDataTransferObject());
        }
      }
    }

    public PaymentListVM CancelAll()
    {
      PaymentListVM plVM = new PaymentListVM();
      if (Items != null)
      {
        // Iterates a snapshot because the loop adds to Items, which would otherwise change the
        // collection being enumerated.
        foreach (PaymentAmountVM pav in Items.ToList())
        {
          PaymentAmountVM actVM = new PaymentAmountVM(pav);
          actVM.ReverseValues();
          plVM.Add(actVM);
          // The same reversed instance goes into both lists. With one Bar item of 10, this list
          // ends with that item and its copy, and the returned list holds only the copy.
          Items.Add(actVM);
        }
      }
      return plVM;
    }

    private void AddNew(decimal pAmount, DSFinVKPaymentType pType)
    {
      AddNew(new PaymentAmount { Amount = pAmount, PaymentType = pType});
    }

    #region Convenience


    public PaymentAmountVM GetByPaymentType(DSFinVKPaymentType pType)
    {
      if (Items != null)
      {
        foreach (var itm in Items)
        {
          if (itm != null)
          {
            if (itm.PaymentType==pType)
            {
              return itm;
            }
          }
        }
      }
      return null;
    }

    #endregion Convenience

  }
}
