/*
 * Exposes an InitializeParameter's AsString text as an editable Description. SetValues copies the
 * text in, and ToDataTransferObject writes Description back into the same Model object. The
 * constructor overrides the copied text with a fixed description and sets a caption.
 */
using CytaNex.Commands.BaseCommands.Initiliaze;
using CytaNex.Commands.General.Para;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.Initialize
{
    public class InitializeParameterVM : ACommandParameterVM, IConvertableViewModel<InitializeParameter>
    {
        public InitializeParameterVM(InitializeParameter pModel) : base(pModel)
        {
            SetValues(pModel);
            // This runs after SetValues, so the fixed text replaces the AsString value SetValues
            // just copied. Unless the user edits Description, ToDataTransferObject writes this
            // text into AsString.
            Description = "GALRARIX SoftwareTSE for testing purposes";
            Caption = "InitializeParameter";
        }

        private string mDescription;
        public string Description
        {
            get => mDescription;
            set
            {
                mDescription = value;
                ThrowPropertyChangedEvent(nameof(Description));
            }
        }

        /// <summary>
        /// Only Description is emptied; Model stays, so a later ToDataTransferObject stores an
        /// empty string in AsString.
        /// </summary>
        public override void Clear()
        {
            Description = "";
        }

        public InitializeParameter Model { get; set; }

        public void SetValues(InitializeParameter pModel)
        {
            // A null model is replaced by a new InitializeParameter, so Model is set once
            // SetValues returns.
            if (pModel == null)
            {
                pModel = new InitializeParameter();
            }
            Model = pModel;
            Description = pModel.AsString;
        }

        /// <summary>
        /// Nothing is copied: Description is written into Model, and the same instance is returned.
        /// </summary>
        public InitializeParameter ToDataTransferObject()
        {
            Model.AsString = Description;
            return Model;
        }
    }
}
