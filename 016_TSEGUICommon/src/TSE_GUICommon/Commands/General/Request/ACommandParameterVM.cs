using System.Linq;
using CytaNex.Commands.General.Para;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.General.Request
{
    /// <summary>
    /// This is the base for every parameter view model. It holds the device parameter it was built
    /// from, and ParameterFactory.ToModel returns that same object, so subclasses are expected to
    /// write their edits into Model.
    /// </summary>
    public abstract class ACommandParameterVM : ABaseVM,IConvertableViewModel<AParameter>
    {
       /// <summary>
       /// Clears the values of the parameters.
       /// </summary>
        public abstract void Clear();

        /// <summary>
        /// Stores the data transfer object of the command parameter.
        /// </summary>
        public AParameter Model { get; set; }

        protected ACommandParameterVM(AParameter pModel)
        {
            SetValues(pModel);

        }
       /// <summary>
       /// Derives the properties from the command parameter.
       /// </summary>
       /// <param name="pModel">The command parameter to derive the view model from.</param>
        public void SetValues(AParameter pModel)
        {
            Model = pModel;
        }

       /// <summary>
       /// Gets the commands parameter data object.
       /// </summary>
       /// <returns>The command parameter.</returns>
        public AParameter ToDataTransferObject()
        {
            return Model;
        }

        /// <summary>
        /// Shows the wrapped parameter's own text when there is one; without a model it falls back
        /// to the type name.
        /// </summary>
        public override string ToString()
        {
            if(Model != null)
            {
                return Model.ToString();
            }

            return base.ToString();
        }

    }
}
