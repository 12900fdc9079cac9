/*
 * Shows the outcome of an unblock-user record as a notifying UnblockUserResult property. SetValues
 * replaces a null record with a new UnblockUserData, keeps it as Model and copies its result enum
 * into the property. ToDataTransferObject returns Model as stored.
 */
using CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser;
using CytaNex.LogMessages.ApplicationData.System;
using TSE_GUICommon.CertifiedData;
using TSE_GUICommon.CertifiedData.Sys;
using TSE_GUICommon.General;

namespace TSE_GUICommon.CertifiedData.Sys.Unblock
{
  public class UnblockUserDataVM : CertifiedDataSystemVM, IConvertableViewModel<UnblockUserData>
  {

    public UnblockUserDataVM(UnblockUserData pModel) : base(pModel)
    {
      SetValues(pModel);
    }

    #region Properties

    private UnblockResultEnum mUnblockUserResult;
    public UnblockResultEnum UnblockUserResult
    {
      get
      {
        return mUnblockUserResult;
      }
      set
      {
        mUnblockUserResult = value;
        ThrowPropertyChangedEvent("UnblockUserResult");
      }
    }

    #endregion Properties


    #region IConvertable

    public UnblockUserData Model { get; set; }

    public void SetValues(UnblockUserData pModel)
    {
      if (pModel == null)
      {
        pModel = new UnblockUserData();
      }
      Model = pModel;
      UnblockUserResult = pModel.UnblockResultEnum;
    }

    public UnblockUserData ToDataTransferObject()
    {
      // UnblockUserResult is not copied back, so the returned record keeps the result it was
      // created with.
      return Model;
    }

    #endregion IConvertable
  }
}
