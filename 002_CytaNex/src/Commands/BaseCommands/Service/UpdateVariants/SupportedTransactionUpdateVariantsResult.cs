using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.BaseCommands.Service.UpdateVariants
{
    /// <summary>
    /// Holds the update variants reported by the TSE. There is no copy constructor.
    /// </summary>
    public class SupportedTransactionUpdateVariantsResult : AResult
    {
        public UpdateVariantsEnum Variants
        {
            get;
            set;
        }

        public SupportedTransactionUpdateVariantsResult() : base()
        {

        }     
    }
}
