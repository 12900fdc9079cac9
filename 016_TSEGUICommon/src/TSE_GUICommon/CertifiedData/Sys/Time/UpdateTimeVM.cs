/*
 * Shows the clock values from before and after a time update as text. SetValues formats each value
 * once from the record, and ToDataTransferObject returns the record unchanged.
 */
using CytaNex.LogMessages.ApplicationData.System;
using TSE_GUICommon.General;

namespace TSE_GUICommon.CertifiedData.Sys.Time
{
  public class UpdateTimeVM : CertifiedDataSystemVM, IConvertableViewModel<UpdateTimeData>
  {
    public UpdateTimeVM(UpdateTimeData pModel) : base(pModel)
    {
      SetValues(pModel);
    }

    public string TimeBefore { get; set; }
    public string TimeAfter { get; set; }

    #region Implementation of IConvertableViewModel<UpdateTimeData>

    public UpdateTimeData Model { get; set; }

    public void SetValues(UpdateTimeData pModel)
    {
      Model = pModel;
      // Short date, a space, then short time, both in the current culture; a null record throws
      // here.
      TimeAfter = pModel.TimeAfterUpdate.ToShortDateString() + " " + pModel.TimeAfterUpdate.ToShortTimeString();
      TimeBefore = pModel.TimeBeforeUpdate.ToShortDateString() + " " + pModel.TimeBeforeUpdate.ToShortTimeString();
    }

    public UpdateTimeData ToDataTransferObject()
    {
      return Model;
    }

    #endregion
  }
}
