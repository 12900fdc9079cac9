/*
 * Holds the result of an initialize command as a view model with a fixed caption. It keeps the
 * InitializeResult itself as Model and returns that same object from ToDataTransferObject.
 */
using CytaNex.Commands.BaseCommands.Initiliaze;
using CytaNex.Commands.General.Result;
using TSE_GUICommon.Commands.General.Response;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.Initialize
{
    public class InitializationResultVM : AResultVM, IConvertableViewModel<InitializeResult>
    {
        public InitializationResultVM(AResult pModel) : base(pModel)
        {
            Caption = "InitializationResult";
            // The argument is cast so that the InitializeResult overload of SetValues runs.
            SetValues(pModel as InitializeResult);
        }

        public InitializeResult Model { get; set; }

        public void SetValues(InitializeResult pModel)
        {
            // The as-cast in the constructor yields null when the result is not an
            // InitializeResult, so a fresh InitializeResult takes its place. Model is therefore
            // set after construction, even for a null or foreign result.
            if (pModel == null)
            {
                pModel = new InitializeResult();
            }

            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, so changes made through it also show up in Model.
        /// </summary>
        public InitializeResult ToDataTransferObject()
        {
            return Model;
        }
    }
}
