namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Whether an order record is by item or by group.
    /// </summary>
    public enum OrderRec
    {
        Item,
        Group
    }
}
