/*
 * A brand choice for a security module, with Unbknown as the zero default value.
 */
namespace MiriRex.DTO.Dataloader.SecurityData.Result
{
    public enum TSEBrand
    {
        Unbknown,
        Swissbit

    }
}
