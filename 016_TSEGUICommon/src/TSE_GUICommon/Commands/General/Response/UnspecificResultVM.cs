using CytaNex.Commands.General.Result;
namespace TSE_GUICommon.Commands.General.Response
{
    /// <summary>
    /// This is a completly unspecific response.
    /// You will not be able to use properties of specific responses on this class
    /// </summary>
    public class UnspecificResultVM : AResultVM
    {
        /// <summary>
        /// Passes the model straight to the base, which sets colour, message and return value.
        /// </summary>
        public UnspecificResultVM(UnspecificResult pModel)
            : base(pModel)
        {

        }
    }
}
