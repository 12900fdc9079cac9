/*
 * Collects static conversions used around journal data: bit and byte packing, hex text,
 * fixed-width padding and centering, numbers held as integers with implied decimal places, and a
 * byte encoding for strings. In that encoding '~' travels as 0xFF and the characters in
 * MappingTableUmlaute travel as their table codes. StringToByteArray (string to bytes) and
 * ByteToAsciiChar (byte to string) read the same read-only table, so changing an entry changes
 * both directions. Many methods build on StringToSize for padding and on StringToDouble,
 * HexadecimalToDecimal or StringToDecimal for parsing, so those methods' failure rules carry over:
 * some return 0 on bad input, others throw.
 */
using Common_Journal.JournalModels.General.OriginInfo;
using Helper_Versioning.DataTypes.Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using static System.Convert;

namespace Common_Journal.Helper.Converter
{
    public static class ConvertHelper
    {
        #region BYTE/BIT
        /// <summary>
        /// Convert array of bits (1/0) to byte
        /// </summary>
        /// <param name="pBits"></param>
        /// <returns></returns>
        public static byte BitsToByte(bool[] pBits)
        {
            // Missing trailing bits stay false, and pBits[0] becomes the lowest bit, so {true,
            // false, true} gives 5.
            if (pBits.Length > 8)
                throw new ArgumentException("Bits > 8");

            BitArray lBitArray = new BitArray(8, false);
            int lCounter = 0;
            foreach (bool lBit in pBits)
            {
                lBitArray[lCounter] = lBit;
                lCounter++;
            }
            return ConvertToByte(lBitArray);
        }

        /// <summary>
        /// Invert function
        /// </summary>
        /// <param name="pBits"></param>
        /// <returns></returns>
        public static byte ConvertToByte(BitArray pBits)
        {
            if (pBits.Count != 8)
            {
                throw new ArgumentException("bits");
            }
            byte[] lBytes = new byte[1];
            // BitArray.CopyTo into a byte array puts element 0 into the least significant bit of
            // the byte.
            pBits.CopyTo(lBytes, 0);
            return lBytes[0];
        }

        /// <summary>
        /// Convert BitArray to integer
        /// </summary>
        /// <param name="pBitArray">The bit array to convert - maximum 32 bits!</param>
        /// <returns></returns>
        public static int BitArrayToInteger(BitArray pBitArray)
        {
            if (pBitArray == null)
            {
                throw new ArgumentNullException(nameof(pBitArray));
            }

            if (pBitArray.Length > 32)
                throw new ArgumentException("Argument length shall be at most 32 bits.");

            // Element 0 lands in bit 0 of the int and unused high bits stay 0; with 32 bits all
            // set the result is -1, because bit 31 is the sign bit.
            var array = new int[1];
            pBitArray.CopyTo(array, 0);
            return array[0];
        }

        /// <summary>
        /// Convert BitArray to byte array
        /// </summary>
        /// <param name="pBits">The bit to convert.</param>
        /// <returns>The resulting byte array</returns>
        public static byte BitArrayToByte(BitArray pBits)
        {
            // Same rule as ConvertToByte: exactly 8 bits are required and element 0 becomes the
            // lowest bit.
            if (pBits.Count != 8)
            {
                throw new ArgumentException("pBits");
            }

            byte[] lRes = new byte[1];
            pBits.CopyTo(lRes, 0);
            return lRes[0];
        }

        /// <summary>
        /// Convert BYTE to bit array 
        /// </summary>
        /// <param name="pByte">The byte to convert</param>
        /// <returns>The resulting bit array</returns>
        public static bool[] ByteToBitArray(byte pByte)
        {
            // Here index 0 is the most significant bit, the reverse of BitsToByte. The loop tests
            // bit 7 and then doubles the byte, which moves the next bit up and drops the tested
            // bit through byte wraparound, so 0xC6 gives true, true, false, false, false, true,
            // true, false.
            bool[] lBits = new bool[8];
            for (int lIndex = 0; lIndex < 8; lIndex++)
            {
                lBits[lIndex] = (pByte & 128) != 0;
                pByte *= 2;
            }
            return lBits;
        }


        /// <summary>
        /// convert byte to bit_string
        /// c6 => 11000110
        /// </summary>
        /// <param name="pB"></param>
        /// <returns></returns>
        public static string ByteToBitString(byte pB)
        {
            StringBuilder lString = new StringBuilder(8);

            // we walk from right (0th bit) to left (7th bit), so we have to reverse output also    
            int[] bits = new int[8];    //bits collection.    
            for (int bit = 0; bit < bits.Length; bit++)
            {
                bits[bits.Length - 1 - bit] = ((pB & (1 << bit)) == 0) ? 0 : 1;
            }

            foreach (int bit in bits)
            {
                lString.Append(bit);
            }

            // output    
            return lString.ToString();
        }

        #endregion
        #region STRING/ASCII/HEX

        private static readonly Dictionary<string, string> MappingTableSpecialChars = new Dictionary<string, string>
        {
            {"€", "C8"},
        };


        /// <summary>
        /// Maps each character to the two-digit uppercase hex code it has in the byte encoding. The
        /// values must stay uppercase and distinct, because FixUmlaute(byte) compares them with
        /// ByteToHexadecimal output and returns the first key whose value matches.
        /// </summary>
        private static readonly Dictionary<char, string> MappingTableUmlaute = new Dictionary<char, string>
        {
            {'ü', "C8"},
            {'Ü', "C5"},
            {'ä', "89"},
            {'Ä', "83"},
            {'ö', "B5"},
            {'Ö', "B1"},
            {'ß', "8C"},
            {'§', "E4"},
        };


      

        /// <summary>
        /// Convert a byte to its ascii character, respecting bold marker and umlaut mapping
        /// </summary>
        /// <param name="pByte"></param>
        /// <returns></returns>
        public static string ByteToAsciiChar(byte pByte)
        {
            // 0xFF is first turned into 0x7E so that it reads back as '~'. A byte whose hex code
            // is in MappingTableUmlaute then returns that character, any other byte is decoded as
            // ASCII (bytes above 0x7F become '?'), and a 0 byte ends up as an empty string. For
            // example 0xFF gives "~" and 0x41 gives "A".
            Encoding lEncoding = new ASCIIEncoding();
            byte[] lRes = { pByte };
            pByte = FixBold(pByte);
            lRes[0] = pByte;
            return StripNotAllowedCharacter(FixUmlaute(lRes[0]) ?? lEncoding.GetString(lRes));
        }

        /// <summary>
        /// Removes NUL characters, so a 0 byte from ByteToAsciiChar becomes an empty string; a null
        /// input throws inside the try and also gives an empty string.
        /// </summary>
        private static string StripNotAllowedCharacter(string pStrIn)
        {
            try
            {
                //This replaces NULL characters
                pStrIn = pStrIn.Replace("\0", "");

                return pStrIn;
            }
            catch (Exception)
            {
                return string.Empty;
            }


        }


        /// <summary>
        /// Reverse of FixBold(byte[]): the stored marker 0xFF goes back to 0x7E ('~'), and every
        /// other byte passes unchanged.
        /// </summary>
        private static byte FixBold(byte pValue)
        {
            if (pValue == 0xFF)
                return 0x7E;
            return pValue;
        }





        /// <summary>
        /// Reads a string of hex digit pairs into bytes, one per pair starting at index 0, so
        /// "0AFF" gives {0x0A, 0xFF}. The length must be even, because on odd lengths the last
        /// Substring runs past the end and throws; a non-hex pair also throws.
        /// </summary>
        public static byte[] StringToByteArrayNative(String pString)
        {
            return Enumerable.Range(0, pString.Length)
                     .Where(pX => pX % 2 == 0)
                     .Select(pX => Convert.ToByte(pString.Substring(pX, 2), 16))
                     .ToArray();
        }



        /// <summary>
        /// The convert string to array.
        /// </summary>
        /// <param name="pStr">
        /// The str.
        /// </param>
        /// <param name="pEnc">
        /// The enc.
        /// </param>
        /// <returns>
        /// The Array.
        /// </returns>
        public static byte[] StringToByteArray(string pStr, ByteEncoding pEnc = ByteEncoding.Character)
        {
            // Null or empty returns an empty array before any encoding, so FixUmlaute never
            // receives an empty string from this path.
            if (string.IsNullOrEmpty(pStr))
            {
                // 09.10.2014 Gibt Probleme beim völlig leeren String
                return new byte[0];
            }

            switch (pEnc)
            {
                case ByteEncoding.Character:
                    {
                        // ASCIIEncoding yields one byte per char, so byte i matches pStr[i].
                        // FixUmlaute then overwrites the '?' written for each table character with
                        // that character's code, and FixBold turns every 0x7E ('~') into 0xFF
                        // last. For example "a~" gives {0x61, 0xFF}.
                        Encoding lEncoding = new ASCIIEncoding();
                        var lRes = FixUmlaute(lEncoding.GetBytes(pStr), pStr);
                        return FixBold(lRes);
                    }
                    
                case ByteEncoding.Number:
                    {
                        // Each piece of the split of the reversed string is reversed back and read
                        // as hex, which makes the pieces count from the end of pStr.
                        // HexadecimalToDecimal returns 0 on failure, so an invalid piece becomes
                        // 0, and Convert.ToByte throws if a piece's value exceeds 255.
                        var lSplit = StringHelper.SplitString(StringHelper.ReverseString(pStr), 2);
                        var lRes = new byte[lSplit.Length];

                        for (var lIndex = 0; lIndex < lSplit.Length; lIndex++)
                        {
                            var lValue = HexadecimalToDecimal(StringHelper.ReverseString(lSplit[lIndex]));
                            lRes[lIndex] = Convert.ToByte(lValue);
                        }

                        return lRes;
                    }
                default:
                    throw new ArgumentOutOfRangeException(nameof(pEnc));
                    
            }
        }

        /// <summary>
        /// convert string
        /// </summary>
        /// <param name="pString"></param>
        /// <param name="pStringTargetLength"></param>
        /// <param name="pEnc"></param>
        /// <returns></returns>
        public static byte[] StringToByteArray(string pString, int pStringTargetLength, ByteEncoding pEnc = ByteEncoding.Character)
        {
            // Pads with spaces or cuts the text to exactly pStringTargetLength characters before
            // encoding; a target below 1 throws from StringToSize.
            return StringToByteArray(StringToSize(pString, pStringTargetLength), pEnc);
        }

        /// <summary>
        /// Changes the passed array in place: every 0x7E ('~') becomes 0xFF, the value that
        /// ByteToAsciiChar turns back into '~'.
        /// </summary>
        private static byte[] FixBold(byte[] pValue)
        {
            for (var lIndex = 0; lIndex < pValue.Length; lIndex++)
            {
                if (pValue[lIndex] == 0x7E)
                    pValue[lIndex] = 0xFF;
            }

            return pValue;
        }


        /// <summary>
        /// BitConverter.ToString of a single byte gives two uppercase hex digits with no separator,
        /// e.g. 0x0A gives "0A". This matches the format of the MappingTableUmlaute values.
        /// </summary>
        public static string ByteToHexadecimal(byte pByte)
        {
            var lArr = new byte[1] { pByte };
            return BitConverter.ToString(lArr);
        }

        /// <summary>
        /// Fix es zett 'ß' => 'ss'
        /// </summary>
        /// <param name="pStr"></param>
        /// <returns></returns>
        public static string FixEsZett(string pStr)
        {
            pStr = pStr.Replace("ß", "ss");
            return pStr;
        }

        /// <summary>
        /// Linear search of the table by value. It returns null when the byte has no entry, which
        /// makes ByteToAsciiChar fall back to ASCII decoding.
        /// </summary>
        private static string FixUmlaute(byte pByte)
        {
            var lHex = ByteToHexadecimal(pByte);
            foreach (var lUmlaut in MappingTableUmlaute)
            {
                if (lUmlaut.Value == lHex)
                    return lUmlaut.Key.ToString();
            }
            return null;
        }

        private static byte[] FixUmlaute(byte[] pArr, string pStr)
        {
            if (pArr == null)
                throw new ArgumentNullException(nameof(pArr));

            if (string.IsNullOrEmpty(pStr))
                throw new ArgumentNullException(nameof(pStr));

            // Each character found as a table key replaces the byte at the same index with that
            // key's code. This relies on pArr holding one byte per character of pStr, as the ASCII
            // encoding in StringToByteArray produces.
            for (var lIndex = 0; lIndex < pStr.Length; lIndex++)
            {
                foreach (KeyValuePair<char, string> lUmlaut in MappingTableUmlaute)
                {
                    if (pStr[lIndex] == lUmlaut.Key)
                    {
                        var lValue = HexadecimalToDecimal(lUmlaut.Value);
                        pArr[lIndex] = Convert.ToByte(lValue);
                    }
                }
            }

            return pArr;

        }

        #endregion
        #region SIZE / ALIGN
        public static string LeftAlignString(string pString, int pTargetSize)
        {
            pString = pString.TrimEnd();
            pString = pString.TrimStart();
            return pString;
        }

        /// <summary>
        /// Trims both ends, then prepends spaces up to pTargetSize, so "ab" with 5 gives "   ab". A
        /// trimmed string at or above the target length is returned without cutting.
        /// </summary>
        public static string RightAlignString(string pString, int pTargetSize)
        {
            pString = pString.TrimStart();
            pString = pString.TrimEnd();

            var lDiff = pTargetSize - pString.Length;
            if (lDiff > 0)
            {
                pString = StringToSize("", lDiff) + pString;
            }
            return pString;
        }

        private static int GetStartIndexForCentering(string pString, int pTargetSize)
        {
            // Both halves use integer division: for "abc" and 10 the start is 10/2 - 3/2 = 4. The
            // result is 0 or negative when the text is nearly as long as the target or longer, and
            // CenterString then adds no padding.
            var lHalfStr = pString.Length / 2;
            return pTargetSize / 2 - lHalfStr;
        }

        public static bool StringIsCentered(string pString, int pTargetSize)
        {
            // Centering is judged by a round trip. CenterString removes trailing spaces, so a
            // string that ends with spaces never compares equal.
            var res = CenterString(pString, pTargetSize);
            return res == pString;
        }

        /// <summary>
        /// Convert(Center) to exact string size
        /// </summary>
        /// <param name="pString"></param>
        /// <param name="pTargetSize"></param>
        /// <returns></returns>
        public static string CenterString(string pString, int pTargetSize)
        {
            // Null or empty gives pTargetSize spaces, while non-empty text comes back with its
            // trailing spaces trimmed, so the two paths return different lengths.
            if (string.IsNullOrEmpty(pString))
            {
                return  StringToSize("",pTargetSize);
            }

            pString = pString.TrimEnd();
            pString = pString.TrimStart();

            // Example: "abc" with 10 gets 4 leading spaces, is padded to 10 and then trimmed back
            // to "    abc". When the start index is 0 or less, the trimmed text is returned
            // unpadded and uncut.
            var lStartIndex = GetStartIndexForCentering(pString, pTargetSize);
            if (lStartIndex > 0)
            {
                // 1 => fill ' ' before to start at lStartIndex
                pString = StringToSize("", lStartIndex, " ", true) + pString;

                // 2 => fill end of string ' ' to pTargetSize
                pString = StringToSize(pString, pTargetSize);
            }

            pString = pString.TrimEnd();
            return pString;
        }

        /// <summary>
        /// Return a string converted to a size of exact pTargetSize
        /// </summary>
        /// <param name="pString"></param>
        /// <param name="pTargetSize"></param>
        /// <param name="pFillingCharacter">The filling character</param> 
        /// <param name="pFillingBefore">Fill string before or after</param>
        /// <returns></returns>
        public static string StringToSize(string pString, int pTargetSize, string pFillingCharacter = " ", bool pFillingBefore = false)
        {

            if (pTargetSize < 1)
                throw new ArgumentException("Targetsize cannot be 0 or negative");

            if (string.IsNullOrEmpty(pString))
                pString = "";

            // Filling before only prepends pTargetSize minus the length copies of the fill string
            // and never cuts. ("7", 3, "0", true) gives "007", and ("1234", 3, "0", true) stays
            // "1234".
            if (pFillingBefore)
            {
                var lSizeDiff = pTargetSize - pString.Length;
                string lFill = "";
                for (var lIndex = 0; lIndex < lSizeDiff; lIndex++)
                {
                    lFill += pFillingCharacter;
                }

                lFill += pString;

                return lFill;
            }

            string lString = "";

            // Filling after cuts longer text and pads shorter text position by position, so
            // ("abcd", 2) gives "ab" and ("a", 3) gives "a  ". A fill string longer than one
            // character is appended whole for each missing position.
            for (var lIndex = 0; lIndex < pTargetSize; lIndex++)
            {
                if (pString.Length > lIndex)
                {
                    lString += pString[lIndex].ToString();
                }
                else
                {
                    lString += pFillingCharacter;
                }
            }
            return lString;
        }



        #endregion




        public static string DecimalToHexadecimal(long pDecValue, bool pBlocks = true)
        {
            // Formats in lowercase hex and uppercases the result. pBlocks pads only a single
            // digit, so 5 gives "05", 255 gives "FF" and 256 gives "100". Negative values come out
            // as the 16-digit two's complement of the long.
            var lTempString = $"{pDecValue:x}";

            if (pBlocks && lTempString.Length < 2)
            {
                lTempString = "0" + lTempString;
            }

            return lTempString.ToUpper();
        }

        /// <summary>
        /// convert decimal like 5 => 05
        /// </summary>
        /// <param name="pDecValue"></param>
        /// <returns></returns>
        public static string DecimalToHexadecimal(int pDecValue)
        {
            return DecimalToHexadecimal(pDecValue, true);
        }

        public static int HexadecimalToDecimal(string pHexValue)
        {
            // NumberStyles.HexNumber allows surrounding whitespace but not a "0x" prefix. Null,
            // blank, invalid or too-long input all yield 0, through the early return or the catch.
            // Eight digits reach the sign bit, so "FFFFFFFF" gives -1.
            try
            {
                if (string.IsNullOrEmpty(pHexValue.Trim()))
                    return 0;

                return int.Parse(pHexValue, NumberStyles.HexNumber);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// convert bcd to double
        /// </summary>
        /// <param name="pValueAsString"></param>
        /// <param name="pDecimalPlaces"></param>
        /// <returns></returns>
        public static string UnsignedBCDToDouble(string pValueAsString, int pDecimalPlaces)
        {
            // Treats the digits as an integer with pDecimalPlaces implied decimals and returns
            // comma-decimal text. "5" with 2 is padded to "005" and becomes "0,05", and "12345"
            // becomes "123,45". Text that already has a dot or comma only gets the dot turned into
            // a comma, and 0 places returns the input untouched.
            if (pDecimalPlaces == 0)
                return pValueAsString;

            if (pValueAsString.Length < pDecimalPlaces + 1)
            {
                pValueAsString = StringToSize(pValueAsString, pDecimalPlaces + 1, "0", true);
            }

            pValueAsString = pValueAsString.Replace(".", ",");
            if (pValueAsString.Contains(","))
            {
                return pValueAsString;
            }

            pValueAsString = pValueAsString.Insert(pValueAsString.Length - pDecimalPlaces, ",");
            return pValueAsString;
        }


        public static decimal StringToDecimal2(string pValue)
        {
            // Commas become dots and the text is parsed with the invariant culture and
            // NumberStyles.Currency, so "12,50" gives 12.50m. There is no catch, so unparsable or
            // null input throws, unlike StringToDecimal3.
            pValue = pValue.Replace(",", ".");
            return decimal.Parse(pValue, System.Globalization.NumberStyles.Currency, CultureInfo.InvariantCulture);
        }


        public static long StringToDecimal(string pValue)
        {
            // Only the first run of digits is kept; a '-' anywhere negates it. Input without
            // digits makes long.Parse throw.
            bool lNegative = pValue.Contains("-");

            pValue = Regex.Match(pValue, @"\d+").Value;

            // For "-12.50" the digit run is "12", so the result is -12. A run too long for long
            // throws OverflowException.
            var res = long.Parse(pValue);

            if (lNegative)
                res *= -1;
            return res;
        }

        /// <summary>
        /// StringToDouble('100.21') = 100.21
        /// </summary>
        /// <param name="pDoubleString"></param>
        /// <returns></returns>
        public static double StringToDouble(string pDoubleString)
        {
            try
            {
                pDoubleString = pDoubleString.Replace(",", ".");

                // Parse with the invariant culture instead of relying upon the current culture
                // e.g. "19.19" => 19.19 (and not 1919,00)
                return double.Parse(pDoubleString, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // Null input, and text that still fails after the comma swap, give 0. For example
                // "1.234,5" becomes "1.234.5", which does not parse.
                return 0;
            }
        }


        public static string CharacterToHexadecimal(char pCharacter)
        {
            // Uppercase hex of the UTF-16 code unit with no padding: 'A' gives "41" and '\n' gives
            // "A".
            var lTemp = Convert.ToInt32(pCharacter);
            return lTemp.ToString("X");
        }


        /// <summary>
        /// EnumToStringList(testEnum.GetType()) 
        /// </summary>
        /// <param name="pEnum"></param>
        /// <returns></returns>
        public static List<string> EnumToStringList(Type pEnum)
        {
            // Enum.GetNames lists names ordered by underlying value, and this order decides which
            // name StringToEnum falls back to.
            return Enum.GetNames(pEnum).ToList();
        }


        /// <summary>
        /// generic
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public static T StringToEnum<T>(string pValue) where T : struct, IConvertible
        {
            // Null or empty falls back to the first name from EnumToStringList. For a non-enum T,
            // Enum.GetNames throws ArgumentException before the IsEnum check is reached.
            if (string.IsNullOrEmpty(pValue))
            {
                return StringToEnum<T>(EnumToStringList(typeof(T))[0]);
            }

            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            // Parsing is case-sensitive; numeric text is also accepted, and an unknown name
            // throws.
            return (T)System.Enum.Parse(typeof(T), pValue);
        }



        public static bool IsHexValue(string pHexValue)
        {
            try
            {
                HexadecimalToDecimal(pHexValue);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Convert a type name to its type
        /// </summary>
        /// <param name="pString"></param>
        /// <returns></returns>
        public static Type StringToType(string pString)
        {
            if (string.IsNullOrEmpty(pString))
                return typeof(object);

            // Four friendly names map directly. Anything else goes to Type.GetType, which resolves
            // a full name such as "System.Int32" from the core library or this assembly, and an
            // unresolvable name gives typeof(object).
            switch (pString)
            {
                case "Boolean":
                    return typeof(bool);
                case "Integer":
                    return typeof(int);
                case "String":
                    return typeof(string);
                case "Double":
                    return typeof(double);

                default:
                    Type lRes = Type.GetType(pString);
                    if (lRes != null)
                    {
                        return lRes;
                    }
                    break;

            }

            return typeof(object);
        }


        public static bool IntegerToBoolean(int pInt, int pBoolValue = 1)
        {
            // Only an exact match counts: with the default 1, the value 2 gives false.
            return (pInt == pBoolValue);
        }

        public static byte[] TrimByteArray(byte[] pByteArray, int pLength)
        {
            // The result has exactly pLength bytes: longer input is cut and shorter input is
            // padded with trailing zeros.
            byte[] lArray2 = new byte[pLength];
            for (var lIndex = 0; lIndex < pByteArray.Length && lIndex < pLength; lIndex++)
            {
                lArray2[lIndex] = pByteArray[lIndex];
            }
            return lArray2;
        }



        public static List<bool> DecimalToBitArray(int pNumber)
        {
            // The binary digits are reversed so that index 0 is the lowest bit. 6 gives "110" and
            // so {false, true, true}, 0 gives a single false, and a negative number gives all 32
            // bits of its two's complement.
            string lBinary = Convert.ToString(pNumber, 2);
            var lRes = new List<bool>();
            foreach (var lChar in lBinary)
            {
                lRes.Add((lChar == '1'));
            }
            lRes.Reverse();
            return lRes;
        }

        /// <summary>
        /// Doulbe to Interger (43.1 => 43)
        /// </summary>
        /// <param name="pD"></param>
        /// <returns></returns>
        public static int DoubleToInteger(double pD)
        {
            // The cast truncates toward zero, so -43.9 gives -43.
            return (int)pD;
        }

        /// <summary>
        /// "1x1/2x1/2" => 0,25 etc.
        /// </summary>
        /// <param name="pCaption"></param>
        /// <returns></returns>
        public static double MultiplierCaptionToDouble(string pCaption)
        {
            if (pCaption == null)
                return 0.0;

            var lRes = 0.0;

            // With '/', the parts before the first '/' are multiplied and all later ones divide, e.g.
            // "1x1/2x1/2" gives 1*1/2/1/2 = 0.25. Unparsable parts count as 0.
            if (pCaption.Contains("/")) // multiply and divide
            {
                lRes = 1.0;
                var lSplit = pCaption.Replace("x", " ").Replace("/", " ").Split(' ');
                int lIndex = 0;
                foreach (var lSplit2 in lSplit)
                {
                    var lTemp = StringToDouble(lSplit2);
                    // lIndex counts tokens split on both 'x' and '/'. The first tokens multiply,
                    // up to the number of 'x'-separated parts before the first '/', and all later
                    // tokens divide. For "2x3/4" that limit is 2, giving 2*3/4 = 1.5.
                    if (lIndex < pCaption.Split('/')[0].Split('x').Length)
                        lRes *= lTemp;
                    else
                        lRes /= lTemp;

                    lIndex++;
                }
            }
            else
            {
                // Without '/', a caption containing 'x' is the product of its parts ("2x3" gives
                // 6), and anything else is read as a plain number ("2,5" gives 2.5).
                if (pCaption.Contains("x"))
                {
                    lRes = 1.0;
                    var lSplit = pCaption.Replace("x", " ").Replace("/", " ").Split(' ');
                    foreach (var lSplit2 in lSplit)
                    {
                        var lTemp = StringToDouble(lSplit2);
                        lRes *= lTemp;
                    }
                }
                else
                {
                    return StringToDouble(pCaption);
                }
            }

            return lRes;
        }


        public static decimal MultiplierCaptionToDecimal(string pCaption)
        {
            var lRes = MultiplierCaptionToDouble(pCaption);
            // The double-to-decimal cast throws OverflowException for infinity or NaN, which a 0
            // divisor in the caption produces.
            return (decimal)lRes;
        }



        public static double UnsignedBCDToDouble(int pValueAsInt, int pDecimalPlaces = 2)
        {
            // 12345 with 2 places becomes the text "123,45" and then 123.45; StringToDouble turns
            // the comma back into a dot before parsing.
            return StringToDouble(UnsignedBCDToDouble(pValueAsInt.ToString(CultureInfo.InvariantCulture), pDecimalPlaces));
        }


        public static decimal UnsignedBCDToDecimal(int pValueAsInt, int pDecimalPlaces = 2)
        {
            // Same path with a decimal result: 12345 with 2 places gives 123.45m through
            // StringToDecimal2.
            return StringToDecimal2(UnsignedBCDToDouble(pValueAsInt.ToString(CultureInfo.InvariantCulture), pDecimalPlaces));
        }


        public static int DoubleToUnsignedBCD(double pAsDouble, int pDecimalPlaces = 4)
        {
            // Formats with the current culture, pads to at least two characters with a leading '0'
            // and strips the separator. The result is then padded with trailing zeros or cut to
            // pDecimalPlaces digits. 1.5 gives "15" then "1500" (1500), 7 gives "07" then "0700"
            // (700), and 123.456 is cut to "1234".
            var temp = StringToSize(pAsDouble.ToString(), 2, "0", true).Replace(",", "").Replace(".", "");
            temp = StringToSize(temp, pDecimalPlaces, "0");
            return (int)StringToDecimal(temp);
        }


        /// <summary>
        /// e.g. pString = 100.45
        /// returns 1004
        /// </summary>
        /// <param name="pString"></param>
        /// <param name="pTargetLength"></param>
        /// <returns></returns>
        private static string StringToUnsignedBCD(string pString, int pTargetLength = 4)
        {
            pString = pString.Replace(",", "");
            pString = pString.Replace(".", "");
            pString = StringToSize(pString, pTargetLength, "0");

            return pString;
        }


        public static int DecimalToUnsignedBCD(decimal pAsDecimal, int pTargetPrecision = 2)
        {

            // Math.Round on decimal rounds half to even, so 0.125m with 2 gives 0.12.
            pAsDecimal = Math.Round(pAsDecimal, pTargetPrecision);

            int lDecimalPlaces = CountDecimalPlaces(pAsDecimal);
            int lMissingDecimalPlaces = pTargetPrecision - lDecimalPlaces;
            decimal lDecimalIncrease = (decimal)Math.Pow(10, lMissingDecimalPlaces);
            // The result is the rounded value times 10^pTargetPrecision. Multiplying by 10 to the
            // power of the missing places keeps the existing decimal places, so the digits left
            // after removing the separator have exactly that scale. 12.3m with 2 becomes 123.0,
            // then "1230", which is 1230; 12m becomes 1200.
            pAsDecimal = pAsDecimal * lDecimalIncrease;

            var lStringValue = pAsDecimal.ToString(CultureInfo.InvariantCulture).Replace(",", "").Replace(".", "");
            return (int)StringToDecimal(lStringValue);
        }

        private static int CountDecimalPlaces(decimal pDecimal)
        {
            // decimal.GetBits()[3] holds the scale in bits 16–23, which is byte 2 of
            // BitConverter.GetBytes' output. 12.30m gives 2 and 12m gives 0.
            return BitConverter.GetBytes(decimal.GetBits(pDecimal)[3])[2];
        }

        /// <summary>
        /// Bold upper lines via '~'
        /// </summary>
        /// <param name="pMessage"></param>
        /// <param name="pMaxWidth"></param>
        /// <returns></returns>
        public static string StringToBoldString(string pMessage, int pMaxWidth)
        {
            // After any '~' in the input is removed, every non-whitespace character gets a '~'
            // before it, so "ab c" with width 10 gives "~a~b ~c". A piece is added only while the
            // result plus one stays under pMaxWidth, so the output never exceeds pMaxWidth.
            string lRes = "";
            try
            {
                if (string.IsNullOrEmpty(pMessage))
                    return (pMessage);

                string lNewMessage = pMessage;
                lNewMessage = lNewMessage.Replace("~", "");

                // When the input reaches the width, a last character preceded by a space is
                // swapped with that space, e.g. "ab c" becomes "abc ". Any indexing failure here
                // is caught, and the method then returns an empty string.
                if (pMessage.Length >= pMaxWidth)
                {
                    int lLastIndex = lNewMessage.Length - 1;
                    int lPreLastIndex = lNewMessage.Length - 2;
                    char lLastChar = lNewMessage[lLastIndex];
                  
                    char lPreLastChar = lNewMessage[lPreLastIndex];
                    if (lLastChar != ' ' && lPreLastChar == ' ')
                    {
                        lNewMessage = SwitchChars(lNewMessage, lLastIndex, lPreLastIndex);
                    }
                }

                foreach (var lChar in lNewMessage)
                {
                    string lAdd = "";
                    if (lChar != '~' && !char.IsWhiteSpace(lChar))
                        lAdd += "~";

                    lAdd += lChar.ToString();

                    if (lRes.Length + 1 >= pMaxWidth)
                        break;

                    lRes += lAdd;
                }
            }
            catch (Exception)
            {
            }
            return (lRes);
        }

        private static string SwitchChars(string pInput, int pIndexC1, int pIndexC2)
        {
            var lRes = string.Empty;
            int lLength = pInput.Length;
            // An index past the end returns the text "Cannot switch. Invalid index." instead of
            // throwing, while a negative index throws.
            if (pIndexC1 > lLength - 1 || pIndexC2 > lLength - 1)
            {
                lRes = "Cannot switch. Invalid index.";
            }
            else
            {
                char[] lDigits = pInput.ToCharArray();
                char lTemp = lDigits[pIndexC1];
                lDigits[pIndexC1] = lDigits[pIndexC2];
                lDigits[pIndexC2] = lTemp;

                foreach (char lChar in lDigits)
                {
                    lRes += lChar.ToString();
                }
            }

            return lRes;
        }

        /// <summary>
        /// Removes every '~', undoing the markers from StringToBoldString; null input throws.
        /// </summary>
        public static string UnboldString(string pMessage)
        {
            string lRes = "";
            foreach (var lChar in pMessage)
            {
                if (lChar != '~')
                    lRes += lChar.ToString();
            }
            return (lRes);
        }








        public static string SpanToNowAsString(DateTime pDateTime)
        {

            TimeSpan ts = DateTime.Now - pDateTime;

            double lSec = ts.TotalSeconds;
            double lMin = ts.TotalMinutes;
            double lHours = ts.TotalHours;

            string lRes;
            // Under 60 seconds gives "gerade", more than 60 minutes gives "> 1 St", and the range
            // between gives whole minutes. 90 seconds gives "1 Min" and exactly 60 minutes gives
            // "60 Min". A time in the future makes a negative span and also gives "gerade".
            if (lSec < 60)
            {
                lRes = "gerade";
            }
            else if (lMin > 60)
            {
                lRes = "> 1 St";
            }
            else
            {
                lRes = ((int)lMin).ToString() + (lMin > 1 ? " Min" : " Min");
            }
            return lRes;
        }




        /// <summary>
        /// convert string to long
        /// </summary>
        /// <param name="pAsString"></param>
        /// <returns></returns>
        public static long StringToLong(string pAsString)
        {
            // Null, empty, non-numeric or out-of-range text all give 0.
            try
            {
                if (!string.IsNullOrEmpty(pAsString))
                    return long.Parse(pAsString);

                return 0;
            }
            catch
            {
                return 0;
            }
        }


        public static string ByteListToString(List<byte> pContent)
        {
            return Encoding.UTF8.GetString(pContent.ToArray());
        }

        public static string SpanToString(TimeSpan pDuration)
        {
            string lTempString = "";

            //// 1) hours
            var lHour = (int)pDuration.TotalHours;

            //// 2) minutes
            var lMin = (int)pDuration.TotalMinutes;

            var lSek = Math.Round(pDuration.TotalSeconds, 1);

            var lMilli = (int)Math.Round(pDuration.TotalMilliseconds, 0);

            // Picks the largest unit that is at least 1. 3725 s gives "1 H 2 M" (total hours plus
            // the minutes part), 125 s gives " 2 M 5 S" with a leading space, 1.26 s gives " 1.3
            // S" in the current culture's format, and 0.4 s gives "400 ms". Seconds are rounded
            // before the test, so 0.96 s already counts as " 1 S".
            if (lHour >= 1)
            {
                lTempString += lHour.ToString() + " H";
                lTempString += " " + pDuration.Minutes.ToString() + " M";
                return lTempString;
            }

            if (lMin >= 1)
            {
                //2) minutes
                lTempString += " " + lMin.ToString() + " M";
                lTempString += " " + pDuration.Seconds.ToString() + " S";
                return lTempString;
            }

            if (lSek >= 1)
            {
                // 3) seconds
                lTempString += " " + lSek.ToString() + " S";
                return lTempString;
            }

            // 4) ms
            lTempString = lMilli.ToString() + " ms";

            return lTempString;
        }

        public static string FileSizeToString(long pBytes)
        {
            var sizes = new[] { "B", "KB", "MB", "GB", "TB" };
            double doubleBytes = pBytes;
            var i = 0;
            // Divides by 1024 until the value is below 1024 or the unit is TB, then prints at most
            // two decimals. 1536 gives "1.5 KB" with the current culture's separator, and 0 gives
            // "0 B".
            for (; doubleBytes >= 1024 && i < sizes.Length - 1; i++, doubleBytes /= 1024)
            {

            }
            return $@"{doubleBytes:0.##} {sizes[i]}";
        }

        /// <summary>
        /// basically 
        ///      1) Find Numbers in String
        ///      2) convert them to int
        /// </summary>
        /// <param name="pMeasureName"></param>
        /// <returns></returns>
        public static int ParseNumberFromString(string pMeasureName)
        {
            var lRes = 0;
            if (string.IsNullOrEmpty(pMeasureName))
                return lRes;

            // Only the first digit run counts, so "M12a34" gives 12. No digits, or a run too large
            // for int, gives 0 through the catch.
            var lNumberString = Regex.Match(pMeasureName, @"\d+").Value;
            try
            {
                lRes = int.Parse(lNumberString);
            }
            catch (Exception)
            {

            }
            return lRes;
        }

        public static string BytesToHexadecimal(ByteList byteList)
        {
            // Joins two-digit uppercase hex codes with no separator, so {0x0A, 0xFF} gives "0AFF";
            // null gives an empty string.
            var sb = "";

            if (byteList != null)
            {
                foreach (var lBye in byteList)
                {
                    sb += ByteToHexadecimal(lBye);
                }
            }

            return sb;
        }

        public static List<byte> HexadecimalStringToByteList(this string pAsString)
        {
            // Text with any character outside 0-9, A-F and a-f gives an empty list. Otherwise
            // pairs are read from the start and an odd last digit is dropped, so "0AFF" gives
            // {0x0A, 0xFF} and "0AF" gives {0x0A}.
            if (!CanBeHexString(pAsString))
                return new List<byte>();

            pAsString = pAsString.Replace("-", "");
            var lNumbers = new byte[pAsString.Length / 2];
            for (int i = 0; i < lNumbers.Length; i++)
            {
                lNumbers[i] = Convert.ToByte(pAsString.Substring(i * 2, 2), 16);
            }
            return lNumbers.ToList<byte>();
        }

        private static bool CanBeHexString(string pValue)
        {
            List<char> lC = new List<char>
            {
                'A',
                'B',
                'C',
                'D',
                'E',
                'F',
                'a',
                'b',
                'c',
                'd',
                'e',
                'f',
                '0',
                '1',
                '2',
                '3',
                '4',
                '5',
                '6',
                '7',
                '8',
                '9',
            };
            // An empty string passes, since no character can fail the check.
            foreach (var lChar in pValue)
            {
                if (!lC.Contains(lChar))
                    return false;
            }
            return true;
        }




        public static string HexadecimalStringToBase64String(string pHexaString)
        {
            // Non-hex text becomes an empty array and so an empty Base64 string; "0AFF" gives
            // "Cv8=".
            return Convert.ToBase64String(HexadecimalStringToByteList(pHexaString).ToArray());
        }

        #region STRING / NUMBERS / HELPER


        public static decimal StringToDecimal3(string pAsString)
        {
            if (string.IsNullOrEmpty(pAsString))
                return decimal.Zero;
            decimal lRes = decimal.Zero;

            try
            {
                // A comma becomes a dot and the invariant culture parses it, so the result does
                // not depend on culture; failures give 0.
                pAsString = pAsString.Replace(",", ".");
                lRes = decimal.Parse(pAsString, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {

            }
            return lRes;
        }




        public static string FilterNumbersFromString(string pAsString)
        {
            string lRes = "";
            if (string.IsNullOrEmpty(pAsString))
                return lRes;

            // Keeps every digit wherever it occurs, so "a1b2" gives "12"; char.IsDigit also
            // accepts non-ASCII decimal digits.
            foreach (var lChar in pAsString)
            {
                if (Char.IsDigit(lChar))
                    lRes += lChar.ToString();
            }
            return lRes;
        }

        public static int String2Int(string pAsString)
        {
            try
            {
                // Digits from all runs are joined, so "a1b2" gives 12 here but 1 in
                // ParseNumberFromString. No digits, overflow, or non-ASCII digits that int.Parse
                // rejects all give 0.
                var lTemp = FilterNumbersFromString(pAsString);
                if (!string.IsNullOrEmpty(lTemp))
                {
                    return int.Parse(lTemp);
                }
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static string BytesToHexadecimal(byte[] pRawPublicKey)
        {
            return BytesToHexadecimal(new ByteList(pRawPublicKey));
        }

        public static string ByteArrayToHexadecimalBase64String(byte[] pData)
        {
            ByteList lTemp = new ByteList(pData);
            return lTemp.ToBase64String();
        }

        #endregion

        #region PRECISION = NSDecimalNumber _ EXP 

        public static decimal Int2Decimal(int asInt, int pPrecision)
        {
            // Undoes an implied-decimal integer: 12345 with precision 2 gives 123.45m.
            return ((decimal)asInt) / GetPrecisionFactor(pPrecision);
        }


        public static long Decimal2Integer(decimal pAsInt, int pPrecision)
        {
            // Scales up and casts, which truncates toward zero: 123.456m with precision 2 gives
            // 12345, and -1.239m gives -123.
            return (long)(pAsInt * GetPrecisionFactor(pPrecision));
        }

        private static decimal GetPrecisionFactor(int pPrecision)
        {
            // Math.Pow works in double, so the factor is converted to decimal; precision 0 gives
            // 1.
            return (decimal)Math.Pow(10, pPrecision);
        }
        #endregion











    }
}
