/*
 * Wraps a LogoutData record for display. SetValues replaces a null record with a new empty
 * LogoutData, so this class's Model is not null right after construction, and ToDataTransferObject
 * returns it unchanged.
 */
using CytaNex.LogMessages.ApplicationData.System;
using TSE_GUICommon.General;

namespace TSE_GUICommon.CertifiedData.Sys.Logout
{
  public class LogoutDataVM : CertifiedDataSystemVM, IConvertableViewModel<LogoutData>
  {
    public LogoutDataVM(LogoutData pModel) : base(pModel)
    {
      SetValues(pModel);
    }

    #region IConvertableModel Members

    public LogoutData Model { get; set; }


    public void SetValues(LogoutData pModel)
    {
      if (pModel == null)
      {
        pModel = new LogoutData();
      }
      Model = pModel;
    }

    public LogoutData ToDataTransferObject()
    {
      return Model;
    }

    #endregion
  }
}
