/*
 * Shows the raw content of a plain process-data record as a byte list. SetValues replaces a null
 * record with a new PlainProcessData and keeps it as Model. Content is built from
 * Model.PlainContent on first read and then cached, and assigning Content replaces it and raises a
 * change notification. ToDataTransferObject returns Model unchanged.
 */
using CytaNex.LogMessages.ApplicationData.Transaction;
using TSE_GUICommon.CertifiedData;
using TSE_GUICommon.General;
using TSE_GUICommon.General.ByteList;

namespace TSE_GUICommon.CertifiedData.Transaction.ProcessData.Plain
{
  public class PlainProcessDataVM : AProcessDataVM, IConvertableViewModel<PlainProcessData>
  {
    public PlainProcessDataVM(PlainProcessData pModel) : base(pModel)
    {
      SetValues(pModel);
    }

    #region Fields

    private RelayCommand mCopyPlainContentCommand;

    #endregion // Fields


    #region Properties

    private ByteListVM mContent;
    public ByteListVM Content
    {
      get
      {
        if (mContent == null)
        {
          // Built only once, so if SetValues later swaps Model, the cached list still shows the
          // earlier record's bytes.
          mContent = new ByteListVM(Model.PlainContent);
        }
        return mContent;
      }
      set
      {
        mContent = value;
        ThrowPropertyChangedEvent("Content");
      }
    }

    public RelayCommand CopyPlainContentCommand
    {
      get
      {
        // Created on first access, so every read returns the same command instance.
        if (mCopyPlainContentCommand == null)
        {
          mCopyPlainContentCommand = new RelayCommand(CopyPlainContentCommandExecute, (pObj) => CopyPlainContentCommandCanExecute(pObj));
        }
        return mCopyPlainContentCommand;
      }
    }

    private void CopyPlainContentCommandExecute(object pObj)
    {
    }

    private bool CopyPlainContentCommandCanExecute(object pObj)
    {
      return false;
    }

    #endregion Properties

    public override void Merge(AProcessDataVM pOther)
    {
    }

    public override void Clear()
    {
    }

    #region IConvertableModel<PlainProcessData>

    public PlainProcessData Model { get; set; }

    public void SetValues(PlainProcessData pModel)
    {
      if (pModel == null)
      {
        pModel = new PlainProcessData();
      }
      Model = pModel;
    }

    public PlainProcessData ToDataTransferObject()
    {
      return Model;
    }

    #endregion IConvertableModel<PlainProcessData>
  }
}
