using System;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.Clock
{
    /// <summary>
    /// The register's own clock over PelveNo.Clock: it runs on, one second a tick, from the time
    /// last set. Until Set is called it shows DateTime.MinValue.
    /// </summary>
    public class ClockVM : ABaseVM, IConvertableViewModel<PelveNo.Clock>
    {
        public ClockVM()
        {
            SetValues(new PelveNo.Clock());
        }

        public PelveNo.Clock Model { get; set; }

        public DateTime DateTime => Model.Current;

        public void Set(DateTime pDateTime)
        {
            Model.SetCurrentTime(pDateTime);
            ThrowPropertyChangedEvent(nameof(DateTime));
        }

        public void SetValues(PelveNo.Clock pModel)
        {
            Model = pModel;
            if (pModel != null) pModel.Ticked += (s, e) => ThrowPropertyChangedEvent(nameof(DateTime));
            ThrowPropertyChangedEvent(nameof(DateTime));
        }

        public PelveNo.Clock ToDataTransferObject()
        {
            return Model;
        }
    }
}
