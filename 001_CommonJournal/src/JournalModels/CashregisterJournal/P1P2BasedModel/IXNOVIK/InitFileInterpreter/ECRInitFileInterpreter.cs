/*
 * Reads the first line of an ECR init file and splits it by fixed character positions into an
 * InitFile. ParseInitFile picks the layout by line length. The long layout starts with a
 * 4-character model code, and every later field sits 4 characters further right than in the short
 * layout. Both parsers use the same firmware-version and keyboard-mode rules. Only the long parser
 * sets ECRModel, so a short-layout result keeps ECRModel's default value. Parse failures reach the
 * caller as exceptions.
 */
using System;
using System.IO;
using System.Text;
using Common_Journal.General.Enumerals;
using Helper_Versioning.DataTypes;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.InitFileInterpreter
{
    public static class ECRInitFileInterpreter
    {
        #region general

        public static InitFile ParseInitFile(string pFile)
        {
            // The existence check here throws, whereas ReadLine on its own returns an empty string
            // for a missing file.
            if (!File.Exists(pFile)) throw new ArgumentException("InitFile not found " + pFile);

            var line = ReadLine(pFile, 1);

            // Lines of more than 53 characters take the long layout. The short layout reads up to
            // index 52, so it needs at least 53 characters. An empty file gives an empty line,
            // which goes to the short parser, where Substring throws ArgumentOutOfRangeException.
            if (line.Length>53)
            {
                return ParseLongInitString(line);
            }
            else
            {
                return ParseShortInitString(line);

            }
            
        }

        /// <summary>
        /// Returns line pLine, counting from 1, by reading lines in order. If the file ends first,
        /// the counter stays below pLine and an empty string is returned. For example, pLine 1 on
        /// an empty file leaves nextline at 0 and yields an empty string.
        /// </summary>
        private static string ReadLine(string pFilename, int pLine)
        {
            try
            {
                string linestr = "";
                float nextline = 0;
                if (!File.Exists(pFilename))
                {
                    return linestr;
                }
                StreamReader sr = new StreamReader(pFilename, Encoding.Default);        // stream reader only for Ansi - no unicode legal!
                while (!sr.EndOfStream && nextline < pLine)
                {
                    nextline++;
                    linestr = sr.ReadLine();
                }
                sr.Close();
                if (Convert.ToSingle(nextline) < Convert.ToSingle(pLine))
                {
                    linestr = "";
                }

                return linestr;
            }
            catch (Exception)
            {
                throw;
            }



        }
        #endregion

        #region parse long version

        private static InitFile ParseLongInitString(string pInitString)
        {
            try
            {
                InitFile returnValue = new InitFile();

                // Layout: model 0-3, firmware 4-8, keyboard mode 9, serial 10-17, ECR number
                // 18-21, tax ID 34-44, SD card 45-48, checksum 49-56. Characters 22-33 are not
                // read.
                var modelAsString = pInitString.Substring(0, 4);
                // Q characters are removed from the 5-character firmware field before the version
                // is parsed.
                var firmwareString = pInitString.Substring(4, 5).Replace("Q", "");
                var keyboardMode = pInitString.Substring(9, 1);
                var serial = pInitString.Substring(10, 8);
                var ecrName = pInitString.Substring(18, 4);
                var taxName = pInitString.Substring(34, 11);
                var sdCard = pInitString.Substring(45, 4);
                var checkSum = pInitString.Substring(49, 8);


                returnValue.ECRModel = ModelAsStringToModel(modelAsString);
                // Only S or L gives a flat keyboard; any other character, including a space, maps
                // to Hub.
                returnValue.KeyboardKeyType = keyboardMode == "S" || keyboardMode == "L" ? KeyboardKeyType.Flat : KeyboardKeyType.Hub;
                returnValue.FirmwareVersion = ParseInitFileVersionString(firmwareString);
                returnValue.Serial = serial;
                // int.Parse throws FormatException when the 4 characters are not a number, and the
                // catch passes it on to ParseInitFile's caller.
                returnValue.ECRNumber = int.Parse(ecrName);
                returnValue.TaxID = taxName;
                returnValue.SDCardNumber = int.Parse(sdCard);
                returnValue.Checksum = checkSum;


                return returnValue;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// parses a string like 05.17 w.m. and returns a object of datatype SoftwareVersionNumber.
        /// 05 represents major, 0 represents minor(will be set to 0) and 17 (or .17) will be set as the
        /// patchnumber.
        /// </summary>
        /// <param name="pVersionAsString"></param>
        /// <returns></returns>
        private static SoftwareVersionNumber ParseInitFileVersionString(string pVersionAsString)
        {
            // Major and patch stay 0 when the string is empty or has no dot. If only the patch
            // part fails to parse, the major already parsed is kept, so "05.x" gives 5.0.0. Any
            // part after a second dot is ignored.
            int major = 0;
            int patch = 0;

            if (!string.IsNullOrEmpty(pVersionAsString))
            {
                var seps = pVersionAsString.Split('.');

                if (seps.Length > 1)
                {
                    try
                    {
                        major = int.Parse(seps[0]);
                        patch = int.Parse(seps[1]);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return new SoftwareVersionNumber(major, 0, patch);
        }

        private static ECRModel ModelAsStringToModel(string pModel)
        {
            return ModelStringToEnum(pModel);
        }

        /// <summary>
        /// Converts the given String to an IXNOVIK.Enumerals.ECRModel Value
        /// Following Strings are valid: 0120, 1280, 1880, 1810
        /// </summary>
        /// <returns>an ECRModel, else an ArgumentOutOfRangeException is thrown</returns>
        private static ECRModel ModelStringToEnum(string pModel)
        {
            // Matching is exact and case-sensitive, so a code padded with spaces also throws.
            switch (pModel)
            {
                case "0120":
                    return ECRModel.ECR120;
                case "1280":
                    return ECRModel.ECR1280;
                case "1880":
                    return ECRModel.ECR1880;
                case "1810":
                    return ECRModel.ECR1810;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

        #region parse short version 
        private static InitFile ParseShortInitString(string pInitString)
        {
            try
            {
                InitFile returnValue = new InitFile();

                // Same fields as the long layout but without the leading model code: firmware 0-4,
                // keyboard mode 5, serial 6-13, ECR number 14-17, tax ID 30-40, SD card 41-44,
                // checksum 45-52. Characters 18-29 are not read.
                var firmwareString = pInitString.Substring(0, 5).Replace("Q", "");
                var keyboardMode = pInitString.Substring(5, 1);
                var serial = pInitString.Substring(6, 8);
                var ecrName = pInitString.Substring(14, 4);
                var taxName = pInitString.Substring(30, 11);
                var sdCard = pInitString.Substring(41, 4);
                var checkSum = pInitString.Substring(45, 8);

                var version = ParseInitFileVersionString(firmwareString);
                
                var keyboard = keyboardMode == "S" || keyboardMode == "L" ? KeyboardKeyType.Flat : KeyboardKeyType.Hub;

                returnValue.KeyboardKeyType = keyboard;
                returnValue.FirmwareVersion = version;
                returnValue.Serial = serial;
                returnValue.ECRNumber = int.Parse(ecrName);
                returnValue.TaxID = taxName;
                returnValue.SDCardNumber = int.Parse(sdCard);
                returnValue.Checksum = checkSum;


                return returnValue;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}
