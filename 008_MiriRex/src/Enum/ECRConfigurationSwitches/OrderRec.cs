namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    /// <summary>
    /// Whether an order record is by item or by group.
    /// </summary>
    public enum OrderRec
    {
        Item,
        Group,

        // The names the drivers use.
        No = Item, Yes = Group
    }
}
}
