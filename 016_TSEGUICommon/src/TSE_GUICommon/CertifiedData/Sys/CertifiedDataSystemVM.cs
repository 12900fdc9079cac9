/*
 * Keeps the system-level log record shared by the system view models. The constructor passes it to
 * the base view model and stores it in Model, and ToDataTransferObject returns that same reference
 * unchanged.
 */
using TSE_GUICommon;
using CytaNex.LogMessages.ApplicationData.System;

namespace TSE_GUICommon.CertifiedData.Sys
{
  public abstract class CertifiedDataSystemVM : ACertifiedDataVM, General.IConvertableViewModel<ACertifiedDataSystem>
  {
    public CertifiedDataSystemVM(ACertifiedDataSystem pModel) : base (pModel)
    {
      SetValues(pModel);
    }

    #region Implementation of IConvertableViewModel<ACertifiedDataSystem>

    public ACertifiedDataSystem Model { get; set; }

    public void SetValues(ACertifiedDataSystem pModel)
    {
      Model = pModel;
    }

    public ACertifiedDataSystem ToDataTransferObject()
    {
      return Model;
    }

    #endregion
   
  }
}
