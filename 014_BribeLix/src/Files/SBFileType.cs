namespace BribeLix.Files
{
    /// <summary>
    /// The kinds of files on a TSE drive: the info file, the storage (tar) files and the
    /// communication file.
    /// </summary>
    public enum SBFileType
    {
        TSEInfo,
        TSEStorage,
        TSECommunication
    }

    /// <summary>
    /// Direction of one logged file operation.
    /// </summary>
    public enum FileAction
    {
        Read,
        Write
    }
}
