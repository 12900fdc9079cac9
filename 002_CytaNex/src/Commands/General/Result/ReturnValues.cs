/*
 * Execution outcome. EXECUTION_FAILED is member zero and so the default value.
 */
namespace CytaNex.Commands.General.Result
{
    public enum ReturnValues
    {
        EXECUTION_FAILED, EXECUTION_OK
    }
}
