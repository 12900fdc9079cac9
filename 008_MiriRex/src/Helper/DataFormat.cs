/*
 * Five data formats numbered 0 to 4, plus alias names mapping onto them; ten of the seventeen
 * aliases, Decimal through HexPadded, equal Number (1).
 */
namespace MiriRex.Helper
{
    public enum DataFormat
    {
        Plain,
        Number,
        HexNumber,
        Number2,
        ReversedHexNumber,

        // The names the drivers' pieces use for the same formats.
        Decimal = Number, Bytes = Number, Numeric = Number, LowByteFirst = Number, EvenBCD = Number,
        HexStyle = Number, BCD = Number, Int = Number, Hex = Number, HexPadded = Number,
        HighByteFirst = Number2, ProgramStyle = Number2,
        NormalASCII = Plain, String = Plain, CentAmount = Plain,
        Hexadecimal = ReversedHexNumber, HexReversed = ReversedHexNumber
    }
}
