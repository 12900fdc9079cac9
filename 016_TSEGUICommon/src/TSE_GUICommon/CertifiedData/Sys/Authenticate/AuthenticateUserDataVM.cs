/*
 * Wraps an AuthenticateUserData record for display and hands it back unchanged. The base
 * constructor first stores it as the system-level Model, then SetValues stores the same object in
 * this class's own Model, which hides the base one.
 */
using CytaNex.LogMessages.ApplicationData.System;
using TSE_GUICommon.CertifiedData;
using TSE_GUICommon.CertifiedData.Sys;
using TSE_GUICommon.General;

namespace TSE_GUICommon.CertifiedData.Sys.Authenticate
{
  public class AuthenticateUserDataVM : CertifiedDataSystemVM, IConvertableViewModel<AuthenticateUserData>
  {

    public AuthenticateUserDataVM(AuthenticateUserData pModel) : base(pModel)
    {
      SetValues(pModel);
    }

    #region IConvertable Members

    public AuthenticateUserData Model { get; set; }

    public void SetValues(AuthenticateUserData pModel)
    {
      Model = pModel;
    }

    public AuthenticateUserData ToDataTransferObject()
    {
      return Model;
    }
    #endregion IConvertable Members
  }
}
