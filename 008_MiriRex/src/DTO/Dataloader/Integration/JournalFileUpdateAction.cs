/*
 * Eight possible outcomes of handling a journal file, ranging from a new file to one already
 * integrated.
 */
namespace MiriRex.DTO.Dataloader.Integration
{
    public enum JournalFileUpdateAction
    {
        NewFile,
        FileUpdate,
        NoAction,
        OverWritten,
        PartialOverwritten,
        Created,
        NewVersion,
        AlreadyIntegrated
    }
}
