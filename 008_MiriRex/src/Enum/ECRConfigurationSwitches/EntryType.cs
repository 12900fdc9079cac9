namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Entry method: manual entry (0) or a button (1).
    /// </summary>
    public enum EntryType
    {
        ManualEntry,
        Button,
    }
}
}
