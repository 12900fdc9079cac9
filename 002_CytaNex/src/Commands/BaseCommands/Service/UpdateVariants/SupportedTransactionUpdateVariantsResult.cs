/*
 * Result type with a single UpdateVariantsEnum value, which the copy constructor takes from its
 * source.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.BaseCommands.Service.UpdateVariants
{
    /// <summary>
    /// Holds the update variants reported by the TSE.
    /// </summary>
    public class SupportedTransactionUpdateVariantsResult : AResult
    {
        public SupportedTransactionUpdateVariantsResult(SupportedTransactionUpdateVariantsResult pOther) : base(pOther)
        {
            // The source must not be null, because Variants is read without a check.
            Variants = pOther.Variants;
        }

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
