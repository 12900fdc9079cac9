/*
 * The outcome of integrating an item: added, updated or aborted.
 */
namespace MiriRex.DTO.Dataloader.Integration
{
    public enum IntegrationAction
    {
        Added,
        Updated,
        Aborted,
    }
}
