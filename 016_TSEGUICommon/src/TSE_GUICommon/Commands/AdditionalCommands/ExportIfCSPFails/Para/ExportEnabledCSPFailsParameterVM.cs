/*
 * Two-way adapter for the flag that enables export when CSP fails: SetValues reads
 * EnableExportIfCSPFails into ExportEnabled for binding, and ToDataTransferObject writes the
 * edited value back into the same Model instance and returns it.
 */
using CytaNex.Commands.AdditionalCommands.ExportCSPFails.Res;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.ExportIfCSPFails.Para
{
    public class ExportEnabledCSPFailsParameterVM : ACommandParameterVM, IConvertableViewModel<ExportEnabledCSPFailsParameter>
    {
        public ExportEnabledCSPFailsParameterVM(ExportEnabledCSPFailsParameter pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        private bool mExportEnabled;
        public bool ExportEnabled
        {
            get
            {
                return mExportEnabled;
            }
            set
            {
                mExportEnabled = value;
                // Raised on every assignment, even when the value is unchanged, so bound views
                // refresh each time.
                ThrowPropertyChangedEvent(nameof(ExportEnabled));
            }
        }

        public override void Clear()
        {
        }

        public ExportEnabledCSPFailsParameter Model { get; set; }
        
        public void SetValues(ExportEnabledCSPFailsParameter pModel)
        {
            if (pModel == null)
            {
                pModel = new ExportEnabledCSPFailsParameter();
            }
            Model = pModel;
            ExportEnabled = Model.EnableExportIfCSPFails;

        }
        
        public ExportEnabledCSPFailsParameter ToDataTransferObject()
        {
            // Model is null here only if it was set so from outside; a new default parameter then
            // receives the flag.
            if (Model == null)
            {
                Model = new ExportEnabledCSPFailsParameter();
            }
            Model.EnableExportIfCSPFails = ExportEnabled;
            return Model;
        }
    }
}
