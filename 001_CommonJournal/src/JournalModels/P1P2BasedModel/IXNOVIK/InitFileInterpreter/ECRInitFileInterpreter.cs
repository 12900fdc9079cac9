/*
 * Parses the first line of an ECR init file into an InitFile. The line's length selects one of two
 * fixed-width layouts. The long layout starts with a four-character model code, and the short
 * layout holds the same fields shifted four characters to the left, without a model. Both decode
 * the firmware version, keyboard type, serial, ECR number, tax ID, SD card number and checksum,
 * skipping the characters between the ECR number and the tax ID. Any parse failure reaches the
 * caller as an exception.
 */
using System;
using System.IO;
using System.Text;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.P1P2BasedModel.Element;
using Helper_Versioning.DataTypes;

namespace Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK.InitFileInterpreter
{
    public static class ECRInitFileInterpreter
    {
        public static InitFile ParseInitFile(String pFile)
        {
            if (!File.Exists(pFile))
            {
                throw new ArgumentException("InitFile not found " + pFile);
            }

            String strInitFile = ReadLine(pFile, 1);
            int length = strInitFile.Length;

            // The short layout ends at character 53 and the long one at character 57. A
            // 53-character line therefore parses as short, while a line of 54 to 56 characters
            // takes the long path and fails in Substring.
            if (length > 53)
            {
                return ParseLongInitString(strInitFile);
            }
            else
            {
                return ParseShortInitString(strInitFile);
            }

        }

        /// <summary>
        /// Returns line pLine (1-based), read with the system default encoding, or an empty string
        /// when the file has fewer lines. An empty file thus yields an empty string, and the short
        /// parser then throws on it.
        /// </summary>
        private static string ReadLine(string pFilename, int pLine)
        {
            try
            {
                String strResult = "";
                float fltLine = 0;

                if (File.Exists(pFilename) == true)
                {
                    var objReader = new StreamReader(pFilename, Encoding.Default);
                    while (objReader.EndOfStream == false && (fltLine < pLine))
                    {
                        fltLine++;
                        strResult = objReader.ReadLine();
                    }

                    objReader.Close();

                    if (fltLine < pLine)
                    {
                        strResult = "";
                    }
                }
                return strResult;
            }
            catch (Exception)
            {
                throw;
            }
        }


        static InitFile ParseLongInitString(String pInitString)
        {
            try
            {
                InitFile initFile = new InitFile();
                // Long layout by zero-based offset: model 0-3, firmware 4-8 with any Q removed,
                // keyboard 9, serial 10-17, ECR number 18-21, tax ID 34-44, SD card number 45-48,
                // checksum 49-56.
                String ecrModel = pInitString.Substring(0, 4);
                String firmwareVersion = pInitString.Substring(4, 5).Replace("Q","");
                String keyboardType = pInitString.Substring(9, 1);
                String serial = pInitString.Substring(10, 8);
                String ecrNumberAsString = pInitString.Substring(18, 4);
                String taxId = pInitString.Substring(34, 11);
                String sdCardNumberAsString = pInitString.Substring(45, 4);
                String checksum = pInitString.Substring(49, 8);

                initFile.ECRModel = ModelAsStringToModel(ecrModel);
                // Both S and L map to Slovenian, and any other character gives Unknown.
                initFile.KeyboardType = (keyboardType == "S" ||
                                       keyboardType == "L")
                    ? KeyboardType.Slovenian
                    : KeyboardType.Unknown;

                initFile.FirmwareVersion = ParseInitFileVersionString(firmwareVersion);

                initFile.Serial = serial;
                initFile.ECRNumber = int.Parse(ecrNumberAsString);
                initFile.TaxID = taxId;
                initFile.SDCardNumber = int.Parse(sdCardNumberAsString);
                initFile.Checksum = checksum;

                return initFile;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Takes the first two dot-separated parts as major and sub, with the middle number fixed
        /// at 0; for example, 01.23 gives (1, 0, 23). A string without a dot gives all zeros, and a
        /// failed parse keeps whatever was parsed before the failure.
        /// </summary>
        static SoftwareVersionNumber ParseInitFileVersionString(String pVersionAsString)
        {
            int major = 0, sub = 0;
            if (!String.IsNullOrEmpty(pVersionAsString))
            {
                String[] splits = pVersionAsString.Split(new[] { '.' });
                if (splits.Length > 1)
                {
                    try
                    {
                        major = int.Parse(splits[0]);
                        sub = int.Parse(splits[1]);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            return new SoftwareVersionNumber(major, 0, sub);
        }


        static ECRModel ModelAsStringToModel(String pModel)
        {
            ECRModel result = ModelStringToEnum(pModel);
            return result;
        }

        /// <summary>
        /// Maps exactly four model codes. Any other code throws ArgumentOutOfRangeException, which
        /// passes out of ParseLongInitString.
        /// </summary>
        static ECRModel ModelStringToEnum(String pModel)
        {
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
            }

            throw new ArgumentOutOfRangeException ();
        }

        /// <summary>
        /// Reads the same fields as the long layout, shifted left by four characters and without a
        /// model code, so ECRModel keeps its default value.
        /// </summary>
        static InitFile ParseShortInitString(String pInitString)
        {
            try
            {
                InitFile initfile = new InitFile();
                String firmwareVersion = pInitString.Substring(0, 5).Replace("Q","");
                String keyboardType = pInitString.Substring(5, 1);
                String serial = pInitString.Substring(6, 8);
                String ecrNumberAsString = pInitString.Substring(14, 4);
                String taxId = pInitString.Substring(30, 11);
                String sdCardNumberAsString = pInitString.Substring(41, 4);
                String checksum = pInitString.Substring(45, 8);

                SoftwareVersionNumber firmwareVersion1 = ParseInitFileVersionString(firmwareVersion);

                KeyboardType keyboardType1 = (keyboardType == "S" ||
                                       keyboardType == "L")
                    ? KeyboardType.Slovenian
                    : KeyboardType.Unknown;
                initfile.KeyboardType = keyboardType1;

               initfile.FirmwareVersion = firmwareVersion1;
                initfile.Serial = serial;
                initfile.ECRNumber = int.Parse(ecrNumberAsString);
                initfile.TaxID = taxId;
                initfile.SDCardNumber = int.Parse(sdCardNumberAsString);
                initfile.Checksum = checksum;

                return initfile;
            }
            catch (Exception)
            {

                throw;
            }
        }
    }
}
