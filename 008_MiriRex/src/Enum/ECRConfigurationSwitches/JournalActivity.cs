namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Journal mode; Dynamic is the default value.
    /// </summary>
    public enum JournalActivity
    {
        Dynamic,
        Standard
    }
}
