/*
 * Transaction step kinds. None is member zero and so the default value.
 */
namespace CytaNex.Commands.BaseCommands.Transaction
{
    public enum TransactionType
    {
        None,
        TransactionStart,
        TransactionUpdate,
        TransactionFinish
    }
}
