/*
 * Names the keyboard keys: thirty keys numbered 0 to 29, then twenty-six driver names with their
 * own values 30 to 55, then aliases reusing existing values.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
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
        ClerkChange,

        // The names the drivers use.
        Bsub, Chk_TendRed, Long, Medium, Per, Small, Tall, Tiny, Wide, _1, _11, _3, _At, _Ccash, _Esub, _M1, _M2, _M3,
        _NegPara, _PosPara, no_sale, off, pay_in, pay_out, split, total,
        /// <summary>
        /// Number0 to Number9 map by digit, so Number0 equals NumberKeyZero (15), not NumberKeyOne
        /// (6).
        /// </summary>
        Number0 = NumberKeyZero, Number1 = NumberKeyOne, Number2 = NumberKeyTwo, Number3 = NumberKeyThree, Number4 = NumberKeyFour,
        Number5 = NumberKeyFive, Number6 = NumberKeySix, Number7 = NumberKeySeven, Number8 = NumberKeyEight, Number9 = NumberKeyNine,
        /// <summary>
        /// Enum.Parse is case-sensitive by default, yet subtotal and Subtotal both parse to the
        /// same value 20.
        /// </summary>
        DoubleZero = NumberKeyDoubleZero, Point = NumberKeyPoint, subtotal = Subtotal, Clerk_ = ClerkChange
    }
}
