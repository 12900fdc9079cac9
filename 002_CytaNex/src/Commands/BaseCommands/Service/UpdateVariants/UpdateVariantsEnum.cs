/*
 * Signed, Unsigend or both. Signed is member zero and so the default.
 */
namespace CytaNex.Commands.BaseCommands.Service.UpdateVariants
{
    public enum UpdateVariantsEnum
    {
        Signed, Unsigend, SignedAndUnsigned
    }
}
