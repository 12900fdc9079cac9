/*
 * Static conversions between bytes, hex strings, BCD encodings, numbers parsed from text and
 * timestamps, used when reading and writing TLV log data. Hex output is built from
 * ByteToHexadecimal, so every byte shows as two uppercase digits with no separator.
 * HexStringToByteList does the reverse and also backs IntToSignedBCD. RawDataToString chooses a
 * decoding by TLVDataType, and its two BCD branches read two implied decimal places, while the BCD
 * encoders here write whole integers. The methods keep no state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.Helper
{
#pragma warning disable SA1600

    public static class ConvertHelper
    {
        public static List<byte> Stream2ByteList(Stream input)
        {
            // The stream is read from its current position in 16 KB chunks until Read returns 0,
            // and the input stream is left open for the caller.
            var buffer = new byte[16384];
            using (var ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                // The collected bytes are copied twice, first into an array and then into a list,
                // and an empty stream gives an empty list.
                return ms.ToArray().ToList();
            }
        }

        public static string BytesToHexadecimal(ByteList.ByteList byteList)
        {
            var ret = "";
            // A null list gives an empty string rather than throwing.
            if (byteList != null)
            {
                foreach (var b in byteList)
                {
                    ret += ByteToHexadecimal(b);
                }
            }

            return ret;
        }
        
        public static string ByteListToTIMBase64(List<byte> pData)
        {
            // Standard Base64 with '/' and '+' swapped for '_' and '-', and the '=' padding is
            // kept, so the bytes 0xFB 0xFF give "-_8=" instead of "+/8=".
            return Convert.ToBase64String(pData.ToArray()).Replace("/", "_").Replace("+", "-");
        }

        public static string DateTime2UTCAsn1(DateTime pTime)
        {
            // The value is converted to UTC first, where a value of unspecified kind is treated as
            // local time. It is then written as a two-digit year, month, day, hour, minute and
            // second followed by a literal Z, so twelve digits in all.
            return pTime.ToUniversalTime().ToString("yyMMddHHmmssZ");
        }

        public static long StringToDecimal(string pValue)
        {
            // A minus anywhere in the text makes the result negative, not only a leading one.
            var neg = pValue.Contains("-");

            // Only the first run of digits is kept, so fractions are dropped: "-12.50" keeps "12"
            // and gives -12. Text with no digit leaves an empty string, and long.Parse then
            // throws.
            pValue = Regex.Match(pValue, @"\d+").Value;

            var intValue = long.Parse(pValue);
            if (neg)
            {
                intValue *= -1;
            }

            return intValue;
        }

        public static decimal StringToDecimal2(string pValue)
        {
            // As in StringToDecimal, a minus anywhere negates the result, and every character
            // other than digits, dots and commas is dropped, so "EUR -3,5" keeps "3,5" and ends as
            // -3.5.
            var neg = pValue.Contains("-");
            var tmpString = "";
            foreach (var c in pValue)
            {
                // If nothing is kept, tmpString stays empty and decimal.Parse below throws a
                // FormatException.
                if (char.IsDigit(c) || c == '.' || c == ',')
                {
                    tmpString += c;
                }
            }


            // Commas become dots and parsing uses the invariant culture, so "1.5" and "1,5" both
            // give 1.5 on any machine.
            var decValue = decimal.Parse(tmpString.Replace(',', '.'), CultureInfo.InvariantCulture);

            if (neg)
            {
                decValue *= -1;
            }


            return decValue;
        }

        public static ByteList.ByteList IntToUnsigendBCD(int pInput)
        {
            // The sign is dropped, so only the magnitude is encoded.
            if (pInput < 0)
            {
                pInput *= -1;
            }

            // Half the decimal digit count, cut down to an integer: 42 gives 1, 12345 gives 2 (2.5
            // truncated by the cast) and 1 gives 0. The built array is returned unchanged only
            // when it has exactly this many bytes.
            var bcdByteCount = (int)Math.Round(pInput.ToString(CultureInfo.InvariantCulture).Length / 2d, 3);

            // convert int to unpadded BCD first, i.e. 10000 -> 1 0000
            var gtHigh = pInput / 10000;
            // The four lowest decimal digits are peeled off one at a time, and anything from 10000
            // up stays in gtHigh to be encoded by the recursive call and prepended.
            pInput -= gtHigh * 10000;
            var gt = pInput / 1000;
            pInput -= gt * 1000;
            var hu = pInput / 100;
            pInput -= hu * 100;
            var zh = pInput / 10;
            var eh = pInput - zh * 10;

            // now pad with another 4 bit zero leading the byte representation - couldn't find a fancy way...
            var arrayToMerge = (gtHigh > 0 ? IntToUnsigendBCD(gtHigh).ToArray() : new byte[0]).Concat(new[]
            {
                (byte)((gt << 4) | hu),
                (byte)((zh << 4) | eh)
            }).ToArray();


            // Example: 1234 expects 2 bytes and 0x12 0x34 is returned as is. For 42 the array 0x00
            // 0x42 has one byte too many, so the else branch strips it to 0x42. 12345 ends as 0x01
            // 0x23 0x45.
            if (arrayToMerge.Count() == bcdByteCount)
            {
                return new ByteList.ByteList(arrayToMerge);
            }
            else
            {
                // remove leading zeros from result...
                var withoutLeadingZeros = arrayToMerge.SkipWhile(pB => pB == 0).ToList();
                // Zero produces only zero bytes, which are all stripped, so a single 0x00 is put
                // back.
                if (withoutLeadingZeros.Count == 0)
                {
                    withoutLeadingZeros.Add(0);
                }

                return new ByteList.ByteList(withoutLeadingZeros);
            }
        }

        /// <summary>
        /// Packs the digits plus the "C" or "D" sign nibble, padded to even length, two nibbles a
        /// byte: -42 gives the bytes 0x04 0x2D.
        /// </summary>
        public static ByteList.ByteList IntToSignedBCD(int pInput, bool pUnsigned = false)
        {
            var shifted = pInput;
            // This is the text of the full signed value; the minus stays until the sign nibble is
            // appended and is removed afterwards.
            var numStr = shifted.ToString(CultureInfo.InvariantCulture);
            if (!pUnsigned)
            {
                if (shifted < 0)
                {
                    numStr += "D"; //; negative numbers need to append 0xD,  0xD i.e. 0x42D...
                }
                else
                {
                    numStr += "C"; //; positive numbers need to append 0xC, i.e. 0x42C...
                }
            }

            // else: unsigned; no need to append anything...

            numStr = numStr.Replace("-", "");

            // An odd length gets a leading "0" so every byte holds two nibbles: 123 becomes
            // "123C", which is even and gives 0x12 0x3C. With pUnsigned a negative value loses its
            // minus and is written as its magnitude.
            if(numStr.Length%2!=0)
            { // pad with zero
                numStr = numStr.Insert(0, "0");
            }

            // The C and D sign nibbles are ordinary hex digits to this parser.
            return HexStringToByteList(numStr);
        }




        public static ByteList.ByteList StringToByteArrayNative(string pString)
        {
            var ret = new ByteList.ByteList();
            // Null or empty gives an empty list; otherwise ASCII encoding turns every non-ASCII
            // character into '?'.
            if (!string.IsNullOrEmpty(pString))
            {
                return new ByteList.ByteList(Encoding.ASCII.GetBytes(pString).ToList());
            }

            return ret;
        }

        public static string ByteToHexadecimal(byte pByte)
        {
            // BitConverter renders one byte as two uppercase hex digits, for example 10 gives
            // "0A", since dashes appear only between several bytes.
            return BitConverter.ToString(new byte[] { pByte });
        }

        public static string RawDataToString(ByteList.ByteList pArray, TLVDataType pDataType)
        {
            // Null or empty input gives an empty string for every data type.
            if (pArray == null || pArray.Count < 1)
            {
                return "";
            }

            switch (pDataType)
            {
                case TLVDataType.Binary:
                    var hex = "";
                    {
                        foreach (var b in pArray)
                        {
                            hex += ByteToHexadecimal(b);
                        }
                    }
                    // The bytes are read as one big-endian hex number, so 0x01 0x00 gives "0100"
                    // and then "256". Eight bytes with the top bit set come out negative. More
                    // than eight bytes overflow Int64, and then the hex text itself is returned.
                    try
                    {
                        var val = Int64.Parse(hex, NumberStyles.HexNumber);
                        return val.ToString(CultureInfo.InvariantCulture);
                    }
                    catch (Exception e)
                    {
                        return hex;
                    }
                case TLVDataType.UnsignedBcd:
                    {
                        double aUnsignedBCD = 0;

                        // Each byte adds two decimal digits, high nibble first, and the total is
                        // divided by 100: 0x12 0x34 gives 1234 and then "12.34". Nibbles above 9
                        // are not rejected and simply add their value.
                        foreach (var bcd in pArray)
                        {
                            var tens = bcd >> 4;
                            var ones = bcd & 0x0F;

                            aUnsignedBCD = aUnsignedBCD * 100 + tens * 10 + ones;
                        }

                        aUnsignedBCD /= 100;

                        return aUnsignedBCD.ToString(CultureInfo.InvariantCulture);
                    }
                case TLVDataType.SignedBcd:
                    {
                        // This way of calculating the BCD-decimal value is not the nicest.
                        // Do not change unless you have unit-tests which
                        // convert between decimal values, TSE's decimal representation and SignedBcd back and forth.

                        string decodedString = ByteListToHexadecimalString(pArray.ToList());

                        // The last hex digit is the sign nibble: D makes the value negative and
                        // any other digit keeps it positive. The bytes 0x04 0x2D give "042D", then
                        // "-042", then -42 / 100, returned as "-0.42".
                        char decValString = decodedString[decodedString.Length - 1];
                        decodedString = decodedString.Remove(decodedString.Length - 1, 1);
                        if (decValString == 'D')
                        {
                            decodedString = "-" + decodedString;
                        }

                        decimal retVal = decimal.Parse(decodedString);
                        retVal /= 100;

                        return retVal.ToString(CultureInfo.InvariantCulture);
                    }
                // Container, ASCII, None and any other type all decode the raw bytes as ASCII
                // text.
                case TLVDataType.TLVContainer:
                    return Encoding.ASCII.GetString(pArray.ToArray());
                case TLVDataType.Ascii:
                    return Encoding.ASCII.GetString(pArray.ToArray());
                case TLVDataType.None:
                    return Encoding.ASCII.GetString(pArray.ToArray());
                default:
                    return Encoding.ASCII.GetString(pArray.ToArray());
            }
        }

        /// <summary>
        /// Gives the same output as BytesToHexadecimal but for a plain list: two digits per byte
        /// with no separators.
        /// </summary>
        public static string ByteListToHexadecimalString(List<byte> pContent)
        {
            var ret = "";
            foreach (var aByte in pContent)
            {
                ret += ByteToHexadecimal(aByte);
            }

            return ret;
        }

        public static bool[] ByteToBitArray(byte pByte)
        {
            var boolArray = new bool[8];
            // The most significant bit comes first, so 0x80 gives true followed by seven false
            // entries.
            for (var i = 0; i < 8; i++)
            {
                boolArray[i] = (pByte & 0x80) != 0;
                pByte <<= 1;
            }

            return boolArray;
        }

        public static ulong DateTimeToUnixTimestamp(DateTime pParaNewTime)
        {
            // The input's Kind is not converted, so a local time counts local seconds from the
            // epoch, and the cast truncates fractional seconds.
            return (ulong)(pParaNewTime.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
        }

        public static DateTime UnixTimestampToDateTime(ulong pTimeStamp)
        {
            // The result has DateTimeKind.Unspecified even though it counts from the UTC epoch.
            var dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);

            dtDateTime = dtDateTime.AddSeconds(pTimeStamp);
            return dtDateTime;
        }

        public static ByteList.ByteList HexStringToByteList(string pAsString)
        {
            // Null or empty gives null, whereas malformed text below gives an empty list.
            if (string.IsNullOrEmpty(pAsString))
            {
                return null;
            }

            // Spaces may separate pairs, so "0A 1B" is read as 0x0A 0x1B.
            pAsString = pAsString.Replace(" ", "");
            try
            {
                // Each even index starts a two-character pair that is parsed as base 16. An odd
                // length makes Substring throw and a non-hex character makes Convert.ToByte throw,
                // and both land in the catch.
                return new ByteList.ByteList(Enumerable.Range(0, pAsString.Length)
                    .Where(x => x % 2 == 0)
                    .Select(x => Convert.ToByte(pAsString.Substring(x, 2), 16))
                    .ToArray());
            }
            catch (Exception e)
            {
                return new ByteList.ByteList();
            }
        }
    }
#pragma warning restore SA1600
}
