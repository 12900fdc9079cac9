namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Two-state switch; Active is the default value.
    /// </summary>
    public enum ActiveInactive
    {
        Active,
        Inactive
    }
}
