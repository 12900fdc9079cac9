using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    /// <summary>
    /// Values follow declaration order from ArrowLeft at 0 to ClerkChange at 29. Add new keys only
    /// at the end so existing numbers keep their meaning.
    /// </summary>
    public enum KeyboardKeyType
    {
        ArrowLeft,
        ArrowUp,
        ArrowRight,
        ArrowDown,
        ReceiptForward,
        ReceiptOnOff,
        NumberKeyOne,
        NumberKeyTwo,
        NumberKeyThree,
        NumberKeyFour,
        NumberKeyFive,
        NumberKeySix,
        NumberKeySeven,
        NumberKeyEight,
        NumberKeyNine,
        NumberKeyZero,
        NumberKeyPoint,
        NumberKeyDoubleZero,
        Variable,
        KeyNotExist,
        Subtotal,
        Clear,
        Enter,
        Escape,
        Next,
        Delete,
        PluLevel1,
        PluLevel2,
        PluLevel3,
        ClerkChange
    }
}
