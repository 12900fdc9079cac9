using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    /// <summary>
    /// Values run from Navigation at 0 to All at 15, so inserting a member before All shifts All's
    /// value.
    /// </summary>
    public enum FunctionClassificationType
    {
        Navigation,
        PaymentType,
        Information,
        Change,
        Discount,
        Cancel,
        KeyboardLevelShift,
        PriceLevelShift,
        Lists,
        PayInOut,
        Tip,
         Currency,
        DirectBooking,
        Other,
        TableFunction,
        All
    }
}
