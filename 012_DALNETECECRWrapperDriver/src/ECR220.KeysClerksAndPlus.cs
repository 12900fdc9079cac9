/*
 * Translates the register's binary configuration files into DTOs and back. The keyboard file
 * yields department keys, PLU keys and the full key-function layout. The clerk file yields the
 * clerk-system flags and the clerk list, and ClerkSystemConfigurationToByte packs those flags back
 * into one byte. A PLU file is parsed into a PluList or rebuilt from a configuration. Each reader
 * moves a byte pointer over a binary file, either jumping to fixed offsets or reading fields in
 * sequence, so each field's width and order fix where the next one is read, and ReadPlus and
 * WritePlusECR share one record layout and shift tax IDs in opposite directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using log4net;

using MiriRex.DTO;
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.Enum;
using SoftwareSwitches = MiriRex.Enum.SoftwareSwitches;
using Common_Journal.Helper.Converter;
using MiriRex.Helper;

using DALNETEC_ECRWrapper.Driver.Abstract;
using DALNETEC_ECRWrapper.Driver.Helper;




namespace DALNETEC_ECRWrapper.Driver
{
    public partial class ECR220 : AECRWrapper
    {
        //<summary>
        // Reads ver Departments.
        //</summary>
        //<returns></returns>
        private KeyMap ReadDepartmentKeys()
        {
            var keyFile = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.TABLET);

            var departmentKeys = new KeyMap();
            // The keyboard file keeps two parallel 64-byte tables, hardware key numbers from
            // offset 288 and department IDs from offset 352, so entry i of one belongs to entry i
            // of the other; e.g. i = 5 reads the key number at 293 and the department ID at 357.
            for (int i = 0; i < 64; i++)
            {
                // Read hardware key number
                var departmentKey = new KeyboardKey();
                // Each value is located by an absolute offset rather than by sequential reading,
                // so the two reads inside the loop do not depend on where the previous one left
                // the pointer.
                keyFile.SetBytePointerPosition(288 + i);
                var hardwareKeyNumber = (int)keyFile.ReadBytesAsNumber(1, DataFormat.Hexadecimal);

                departmentKey.CoordX = HardwareKeyNumberToCoordinateX(hardwareKeyNumber);
                departmentKey.CoordY = HardwareKeyNumberToCoordinateY(hardwareKeyNumber);

                // Read department ID
                keyFile.SetBytePointerPosition(352 + i);
                // Only the department ID is filled in here; the rest of the Department keeps its
                // defaults.
                long departmentID = keyFile.ReadBytesAsNumber();
                departmentKey.Department = new Department { DepartmentID = departmentID };

                // Add department
                departmentKeys.Add(departmentKey);
            }

            return departmentKeys;
        }

        /// <summary>
        /// Builds 62 PLU keys from the keyboard file in two passes, positions first and then the
        /// two PLU IDs for each key, matched by index.
        /// </summary>
        private KeyMap GetPluKeys()
        {
            var pluKeys = new KeyMap();
            var keyboardFile = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.TABLET);

            // Read possible key positions
            int countPluKeyPositions = 0;
            // The key positions come from a byte table starting at offset 416, one hardware key
            // number per byte; countPluKeyPositions always equals i, so step i reads offset 416 +
            // i.
            for (int i = 0; i < 62; i++)
            {
                keyboardFile.SetBytePointerPosition(416 + countPluKeyPositions);
                var key = new KeyboardKey();
                var hardwareKeyNumber = (int)keyboardFile.ReadBytesAsNumber(1, DataFormat.Hexadecimal);
                key.CoordX = HardwareKeyNumberToCoordinateX(hardwareKeyNumber);
                key.CoordY = HardwareKeyNumberToCoordinateY(hardwareKeyNumber);

                pluKeys.Add(key);
                countPluKeyPositions++;
            }

            // Read plu IDs
            int pluCounter = 0;
            foreach (KeyboardKey keyboardKey in pluKeys)
            {
                // PLU IDs sit in a second table at offset 480 with SIZE_PLU_SYMBOLS bytes per key,
                // in the same order as the positions read above; e.g. the fourth key (pluCounter
                // 3) starts at 480 + 48 = 528.
                int startOffset = 480 + SIZE_PLU_SYMBOLS * pluCounter;
                keyboardFile.SetBytePointerPosition(startOffset);
                for (int innerCounter = 0; innerCounter < 2; innerCounter++)
                {
                    PluDTO plu = new PluDTO();

                    // The first 8 bytes hold the level-1 PLU ID and the next 8 the level-2 ID, so
                    // for the fourth key they are read at 528 and 536.
                    int pluPosition = startOffset + 8 * innerCounter;
                    keyboardFile.SetBytePointerPosition(pluPosition);
                    plu.PluID = keyboardFile.ReadBytesAsNumber(8, DataFormat.NormalASCII);

                    // Only the ID is set on each PluDTO; the other PLU fields stay at their
                    // defaults and are not looked up in a PLU list here.
                    if (innerCounter == 0)
                    {
                        keyboardKey.Plu = plu; // plu
                    }
                    else if (innerCounter == 1)
                    {
                        keyboardKey.PluLevel2 = plu; // plu level 2
                    }
                }
                pluCounter++;
            }
            return pluKeys;
        }

        /// <summary>
        /// Maps a one-byte hardware key number to a column: 0 to 7 give 11, 8 to 22 (15 values)
        /// give 10, and each later band of 16 steps down by one, with anything above 150 giving 1;
        /// e.g. 40 falls in 39 to 54 and gives 8.
        /// </summary>
        private static int HardwareKeyNumberToCoordinateX(int pHardwareKeyNumber)
        {
            if (pHardwareKeyNumber <= 7) return 11;
            if (pHardwareKeyNumber <= 22) return 10;
            if (pHardwareKeyNumber <= 38) return 9;
            if (pHardwareKeyNumber <= 54) return 8;
            if (pHardwareKeyNumber <= 70) return 7;
            if (pHardwareKeyNumber <= 86) return 6;
            if (pHardwareKeyNumber <= 102) return 5;
            if (pHardwareKeyNumber <= 118) return 4;
            if (pHardwareKeyNumber <= 134) return 3;
            if (pHardwareKeyNumber <= 150) return 2;
            return 1;
        }

        private static int HardwareKeyNumberToCoordinateY(int pHardwareKeyNumber)
        {
            // The row comes from the key number modulo 16: remainders 0 to 5 give rows 7 down to 2
            // and every other remainder gives 1; e.g. 17 leaves 1, so intPos is 2 and the row is
            // 6, while 40 leaves 8 and gives 1.
            int intPos = (pHardwareKeyNumber % 16) + 1;
            if (intPos == 1) return 7;
            if (intPos == 2) return 6;
            if (intPos == 3) return 5;
            if (intPos == 4) return 4;
            if (intPos == 5) return 3;
            if (intPos == 6) return 2;
            return 1;
        }

        //<summary>
        // Reads keyboard layout.
        //</summary>
        //<returns></returns>
        private KeyMap ReadKeyDefinitions()
        {
            ECRBinaryConfigurationFile keyFile = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.TABLET);
            // A missing keyboard file throws a bare Exception, so callers get no message or inner
            // cause.
            if (keyFile == null)
            {
                throw new System.Exception();
            }
            // Function codes start at offset 32; the loop below reads them in sequence instead of
            // seeking to each one.
            keyFile.SetBytePointerPosition(32);

            KeyMap keyboardKeys = new KeyMap();
            int countKey = 0;
            // The 77 keys form 11 rows of 7; countKey runs from 1 to 77 and drives both coordinate
            // lookups and the row skip.
            for (int keyIndex = 0; keyIndex < 77; keyIndex++)
            {
                int internalFunctionCode = (int)keyFile.ReadBytesAsNumber(1, DataFormat.Hexadecimal);

                var key = new KeyboardKey();
                countKey++;
                key.Function = new FunctionDTO();
                // Each code is resolved against GetFunctions(), and an unmatched code still yields
                // a key carrying a placeholder function.
                key.Function = this.GetFunctionByInternalFunctionCode(internalFunctionCode);
                
                key.CoordX = this.KeyNumberToCoordX(countKey);
                key.CoordY = this.KeyNumberToCoordY(countKey);

                keyboardKeys.Add(key);

                // After every seventh key the pointer skips 9 bytes, so with one byte per code
                // each row spans 16 bytes and row r begins at 32 + 16r; e.g. key 8 is read from
                // offset 48.
                if (countKey % 7 == 0)
                {
                    keyFile.AddToBytePointer(9);
                }
            }
            return keyboardKeys;
        }

        /// <summary>
        /// Linear search over GetFunctions() for a matching internal code; the first match wins,
        /// and a null list or no match falls through to a placeholder.
        /// </summary>
        private FunctionDTO GetFunctionByInternalFunctionCode(int pInternalFunctionCode)
        {
            var functions = GetFunctions();

            if (functions != null)
            {
                foreach (FunctionDTO function in functions)
                {
                    if (function.InternalFunctionCode == pInternalFunctionCode)
                    {
                        return function;
                    }
                }
            }

            // The placeholder keeps the original code, so an unrecognised function code is
            // preserved rather than dropped when the layout is read.
            return new FunctionDTO { InternalFunctionCode = pInternalFunctionCode, FunctionName = "Unknown Function" };
        }

        private int KeyNumberToCoordX(int pKeyNumber)
        {
            // Integer division groups key numbers 1 to 7, 8 to 14 and so on into rows, and the
            // column counts down from 11: key 1 gives 11, key 8 gives 10, key 77 gives 11 - 10 =
            // 1, following the order in which ReadKeyDefinitions reads codes.
            int subtractAmount = (pKeyNumber - 1) / 7;
            return 11 - subtractAmount;
        }

        /// <summary>
        /// Returns (11 - pCoordX) * 9, the total of the 9-byte gaps ReadKeyDefinitions skips before
        /// the row with that column; e.g. column 9 is the third row and gets 18. Values outside 1
        /// to 11 return 0, the same as column 11.
        /// </summary>
        private int GetOffsetByCoordX(int pCoordX)
        {
            switch (pCoordX)
            {
                case 1:
                    return 10 * 9;
                case 2:
                    return 9 * 9;
                case 3:
                    return 8 * 9;
                case 4:
                    return 7 * 9;
                case 5:
                    return 6 * 9;
                case 6:
                    return 5 * 9;
                case 7:
                    return 4 * 9;
                case 8:
                    return 3 * 9;
                case 9:
                    return 2 * 9;
                case 10:
                    return 1 * 9;
                case 11:
                    return 0 * 9;
                default:
                    return 0;
            }
        }

        private int KeyNumberToCoordY(int pKeyNumber)
        {
            // The table equals 7 - ((pKeyNumber - 1) mod 7): the first key of each group of seven
            // is row 7 and the seventh is row 1; e.g. key 10 gives 5. The dictionary is rebuilt on
            // every call.
            Dictionary<int, int> keyToCoord = new Dictionary<int, int>
            {
                {1, 7},
                {2, 6},
                {3, 5},
                {4, 4},
                {5, 3},
                {6, 2},
                {7, 1},
                
                {8, 7},
                {9, 6},
                {10, 5},
                {11, 4},
                {12, 3},
                {13, 2},
                {14, 1},

                {15, 7},
                {16, 6},
                {17, 5},
                {18, 4},
                {19, 3},
                {20, 2},
                {21, 1},

                {22, 7},
                {23, 6},
                {24, 5},
                {25, 4},
                {26, 3},
                {27, 2},
                {28, 1},
                
                {29, 7},
                {30, 6},
                {31, 5},
                {32, 4},
                {33, 3},
                {34, 2},
                {35, 1},
                
                {36, 7},
                {37, 6},
                {38, 5},
                {39, 4},
                {40, 3},
                {41, 2},
                {42, 1},

                {43, 7},
                {44, 6},
                {45, 5},
                {46, 4},
                {47, 3},
                {48, 2},
                {49, 1},
                
                {50, 7},
                {51, 6},
                {52, 5},
                {53, 4},
                {54, 3},
                {55, 2},
                {56, 1},
                
                {57, 7},
                {58, 6},
                {59, 5},
                {60, 4},
                {61, 3},
                {62, 2},
                {63, 1},

                {64, 7},
                {65, 6},
                {66, 5},
                {67, 4},
                {68, 3},
                {69, 2},
                {70, 1},

                {71, 7},
                {72, 6},
                {73, 5},
                {74, 4},
                {75, 3},
                {76, 2},
                {77, 1},
            };
            // A key number outside 1 to 77 is not in the table, so the indexer throws
            // KeyNotFoundException.
            return keyToCoord[pKeyNumber];
        }

        /// <summary>
        /// Converts a ClerkSystemSettings class to a byte for saving to the txt file.
        /// </summary>
        /// <param name="pClerkSystemSettings"></param>
        /// <returns></returns>
        private byte ClerkSystemConfigurationToByte(ClerkSystemConfiguration pClerkSystemSettings)
        {
            // Starts from zero so every option not set below leaves its bit clear; the layout
            // matches what ParseClerkSystemSettings reads: bit 0 active, bits 1 and 2 the change
            // setting, bit 3 login each transaction, bit 4 auto sign-off.
            byte clerkSystemSettings = 0;

            // Set the clerk system configuration
            if (pClerkSystemSettings.ClerkSystemActivity == ECRConfigurationSwitches.ActiveInactive.Active)
            {
                clerkSystemSettings = BinaryHelper.SetBit(clerkSystemSettings, 0);
            }

            // Only set the clerk changes
            if (pClerkSystemSettings.ClerkChangeSetting == ECRConfigurationSwitches.ClerkChangeSetting.ChangeBetweenTransactions)
            {
                // The change setting takes two bits: bit 1 alone means change between
                // transactions, bit 2 alone change not possible, and both mean manual sign-off;
                // any other setting, including NotDefined, leaves both clear.
                clerkSystemSettings = BinaryHelper.SetBit(clerkSystemSettings, 1);
            }
            else if (pClerkSystemSettings.ClerkChangeSetting == ECRConfigurationSwitches.ClerkChangeSetting.ChangeNotPossible)
            {
                clerkSystemSettings = BinaryHelper.SetBit(clerkSystemSettings, 2);
            }
            else if (pClerkSystemSettings.ClerkChangeSetting == ECRConfigurationSwitches.ClerkChangeSetting.ManualSignOff)
            {
                clerkSystemSettings = BinaryHelper.SetBit(clerkSystemSettings, 1);
                clerkSystemSettings = BinaryHelper.SetBit(clerkSystemSettings, 2);
            }

            // Set the login each transaction value
            if (pClerkSystemSettings.LoginEachTransaction == ECRConfigurationSwitches.YesNo.Yes)
            {
                clerkSystemSettings = BinaryHelper.SetBit(clerkSystemSettings, 3);
            }

            // Set the auto sign off value
            if (pClerkSystemSettings.AutoSignOff == ECRConfigurationSwitches.YesNo.Yes)
            {
                clerkSystemSettings = BinaryHelper.SetBit(clerkSystemSettings, 4);
            }

            // e.g. Active with ManualSignOff and AutoSignOff but no login per transaction sets
            // bits 0, 1, 2 and 4.
            return clerkSystemSettings;
        }

        private ClerkSystemConfiguration ParseClerkSystemSettings()
        {
            ECRBinaryConfigurationFile clerkFile = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.CLERK_SYSTEM);
            // The settings flags live in byte 2 of the clerk file; the five reads below take bits
            // 0 to 4 of that byte.
            clerkFile.SetBytePointerPosition(2);

            bool clerkSystemActivity = clerkFile.ReadBit(0);
            bool changeBetweenTransactions = clerkFile.ReadBit(1);
            bool changeNotPos = clerkFile.ReadBit(2);
            bool loginEachTransaction = clerkFile.ReadBit(3);
            bool autoSignOff = clerkFile.ReadBit(4);


            ClerkSystemConfiguration clerkSystemSettings = new ClerkSystemConfiguration();
            clerkSystemSettings.ClerkSystemActivity = clerkSystemActivity ? ECRConfigurationSwitches.ActiveInactive.Active : ECRConfigurationSwitches.ActiveInactive.Inactive;
            clerkSystemSettings.AutoSignOff = autoSignOff ? ECRConfigurationSwitches.YesNo.Yes : ECRConfigurationSwitches.YesNo.No;
            clerkSystemSettings.LoginEachTransaction = loginEachTransaction ? ECRConfigurationSwitches.YesNo.Yes : ECRConfigurationSwitches.YesNo.No;

            // Decoding mirrors ClerkSystemConfigurationToByte: both change bits give ManualSignOff
            // and neither gives NotDefined, so NotDefined written back yields the same two clear
            // bits.
            if (changeBetweenTransactions && changeNotPos)
            {
                clerkSystemSettings.ClerkChangeSetting = ECRConfigurationSwitches.ClerkChangeSetting.ManualSignOff;
            }
            else if (changeBetweenTransactions)
            {
                clerkSystemSettings.ClerkChangeSetting = ECRConfigurationSwitches.ClerkChangeSetting.ChangeBetweenTransactions;
            }
            else if (changeNotPos)
            {
                clerkSystemSettings.ClerkChangeSetting = ECRConfigurationSwitches.ClerkChangeSetting.ChangeNotPossible;
            }
            else
            {
                clerkSystemSettings.ClerkChangeSetting = ECRConfigurationSwitches.ClerkChangeSetting.NotDefined;
            }


            return clerkSystemSettings;
        }

        private List<ClerkDTO> ParseClerks()
        {
            // The clerk count is read from wherever the pointer stands when the file is returned,
            // before the pointer moves to offset 4, where the clerk records begin.
            ECRBinaryConfigurationFile clerkFile = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.CLERK_SYSTEM);

            // Get the number of available clerks
            int clerkCount = (int)clerkFile.ReadBytesAsNumber(1, DataFormat.Hexadecimal);
            // Go to clerk start
            clerkFile.SetBytePointerPosition(4);

            // Read all available clerks
            List<ClerkDTO> clerks = new List<ClerkDTO>();
            // Each record is read in sequence: an 18-character name, a type number, a skipped
            // byte, a 2-byte PIN, eleven permission bits and another skipped byte; a count of 0
            // returns an empty list.
            for (int counter = 0; counter < clerkCount; counter++)
            {
                string name = clerkFile.ReadByteAsCharacter(18);
                // The type number is cast to ClerkType2 with no range check, so a value outside
                // the enum's members still becomes an enum value.
                int type2 = (int)clerkFile.ReadBytesAsNumber();
                // skip ERROR byte
                clerkFile.NextByte();
                int pin = (int)clerkFile.ReadBytesAsNumber(2, DataFormat.NormalASCII);
                bool conditionClear = clerkFile.ReadBit();
                bool plusMinusOne = clerkFile.ReadBit();
                bool plusMinusTwo = clerkFile.ReadBit();
                bool percentOne = clerkFile.ReadBit();
                bool percentTwo = clerkFile.ReadBit();
                bool returnTicket = clerkFile.ReadBit();
                bool voidTicket = clerkFile.ReadBit();
                bool allVoid = clerkFile.ReadBit();
                bool negativeEntry = clerkFile.ReadBit();
                bool negativeTotal = clerkFile.ReadBit();
                bool po = clerkFile.ReadBit();
                // skip ERROR byte
                clerkFile.NextByte();
                // Create the clerk
                ClerkDTO newClerk = new ClerkDTO
                {
                    Name = name.Trim(),
                    Pin = pin.ToString(),
                    ClerkType2 = (ECRConfigurationSwitches.ClerkType2)type2,
                    ConditionClear = conditionClear ? ECRConfigurationSwitches.OkNotOk.Ok : ECRConfigurationSwitches.OkNotOk.NotOk,
                    PlusMinusOne = plusMinusOne ? ECRConfigurationSwitches.OkNotOk.Ok : ECRConfigurationSwitches.OkNotOk.NotOk,
                    PlusMinusTwo = plusMinusTwo ? ECRConfigurationSwitches.OkNotOk.Ok : ECRConfigurationSwitches.OkNotOk.NotOk,
                    PercentOne = percentOne ? ECRConfigurationSwitches.OkNotOk.Ok : ECRConfigurationSwitches.OkNotOk.NotOk,
                    PercentTwo = percentTwo ? ECRConfigurationSwitches.OkNotOk.Ok : ECRConfigurationSwitches.OkNotOk.NotOk,
                    Return = returnTicket ? ECRConfigurationSwitches.OkNotOk.Ok : ECRConfigurationSwitches.OkNotOk.NotOk,
                    Void = voidTicket ? ECRConfigurationSwitches.OkNotOk.Ok : ECRConfigurationSwitches.OkNotOk.NotOk,
                    AllVoid = allVoid ? ECRConfigurationSwitches.OkNotOk.Ok : ECRConfigurationSwitches.OkNotOk.NotOk,
                    NegativeEntry = negativeEntry ? ECRConfigurationSwitches.OkNotOk.Ok : ECRConfigurationSwitches.OkNotOk.NotOk,
                    NegativeTotal = negativeTotal ? ECRConfigurationSwitches.OkNotOk.Ok : ECRConfigurationSwitches.OkNotOk.NotOk,
                    Po = po ? ECRConfigurationSwitches.OkNotOk.Ok : ECRConfigurationSwitches.OkNotOk.NotOk
                };

                // Pin has passed through an int and so lost any leading zeros; sizing it to four
                // characters with "0" as filler restores a fixed width.
                newClerk.Pin = ConvertHelper.StringToSize(newClerk.Pin, 4, "0", true);

                // Go to next clerk and save it
                newClerk.ClerkID = counter + 1;
                // ClerkID is 1-based by position in the file, e.g. the third record gets 3.
                clerks.Add(newClerk);
            }

            return clerks;
        }

        private static PluList ReadPlus(ECRBinaryFile pPluFile)
        {
            // The first two bytes hold the PLU count in hexadecimal and records follow from offset
            // 2, the same header WritePlusECR writes.
            int pluAmount = (int)pPluFile.ReadBytesAsNumber(2, DataFormat.Hexadecimal);
            pPluFile.SetBytePointerPosition(2);

            PluList plus = new PluList();

            // Fields are read in sequence, so the pointer at the end of one record must sit at the
            // start of the next; the header count, not the file length, decides how many records
            // are read.
            for (int pluCounter = 0; pluCounter < pluAmount; pluCounter++)
            {
                try
                {
                    PluDTO plu = new PluDTO();
                    // Starting at byte 3
                    plu.PluID = pPluFile.ReadBytesAsNumber(8, DataFormat.NormalASCII);
                    // Starting at byte 11
                    plu.Name = pPluFile.ReadByteAsCharacter(18);
                    // Starting at byte 29
                    plu.DepartmentID = pPluFile.ReadBytesAsNumber(); // DepartmentID

                    // The status byte carries the flags at the positions WritePlusECR sets them;
                    // they are read by bit index, and NextByte(1) after the last flag moves past
                    // the byte.
                    plu.PositiveNegative = pPluFile.ReadBit(0) ? ECRConfigurationSwitches.PositiveNegative.Negative : ECRConfigurationSwitches.PositiveNegative.Positive;

                    // Next byte: Reading 3 bits, then jumping over one unused bit
                    bool openPresetValue = pPluFile.ReadBit(1);
                    // When both the open and preset bits are set, Open wins; preset counts only on
                    // its own.
                    if (pPluFile.ReadBit(2) && !openPresetValue)
                    {
                        plu.OpenPreset = ECRConfigurationSwitches.OpenPreset.Preset;
                    }
                    else if (openPresetValue)
                    {
                        plu.OpenPreset = ECRConfigurationSwitches.OpenPreset.Open;
                    }
                    else
                    {
                        plu.OpenPreset = ECRConfigurationSwitches.OpenPreset.No;
                    }
                    plu.OrderRec = pPluFile.ReadBit(3) ? ECRConfigurationSwitches.OrderRec.Yes : ECRConfigurationSwitches.OrderRec.No;
                    // Normal stays when bits 5 and 6 are both clear; bit 5 alone gives
                    // LongInformation, bit 6 alone ShortInformation and both
                    // ShortAndLongInformation.
                    plu.PluType = ECRConfigurationSwitches.PluType.Normal; // init value
                    bool plcLong = pPluFile.ReadBit(5);
                    bool plcShort = pPluFile.ReadBit(6);
                    if (plcLong && !plcShort)
                    {
                        plu.PluType = ECRConfigurationSwitches.PluType.LongInformation;
                    }
                    if (!plcLong && plcShort)
                    {
                        plu.PluType = ECRConfigurationSwitches.PluType.ShortInformation;
                    }
                    else if (plcShort && plcLong)
                    {
                        plu.PluType = ECRConfigurationSwitches.PluType.ShortAndLongInformation;
                    }

                    pPluFile.NextByte(1);


                    // X Bytes - Starting at byte 31
                    plu.Price = (int)pPluFile.ReadBytesAsNumber(4, DataFormat.NormalASCII);
                    // Both prices are read as 4-byte ASCII numbers and cast to int.
                    plu.Price2 = (int)pPluFile.ReadBytesAsNumber(4, DataFormat.NormalASCII);

                    long tax1 = pPluFile.ReadBytesAsNumber();
                    // The file indexes taxes 0 to 3 with 4 meaning no tax, while the DTO uses 0
                    // for no tax and shifts the rest up by one: stored 0 becomes ID 1, stored 3
                    // becomes 4, stored 4 becomes 0. WritePlusECR applies the reverse.
                    if (tax1 == 4)
                    {
                        tax1 = 0;
                    }
                    else
                    {
                        tax1 = tax1 + 1;
                    }
                    plu.StandardTaxrate = TaxrateFactory.GetStandardTaxrateByID((int)tax1);

                    // The take-out tax uses the same shift and is also resolved through
                    // GetStandardTaxrateByID.
                    tax1 = pPluFile.ReadBytesAsNumber();
                    if (tax1 == 4)
                    {
                        tax1 = 0;
                    }
                    else
                    {
                        tax1 = tax1 + 1;
                    }
                    plu.TakeOutTaxrate = TaxrateFactory.GetStandardTaxrateByID((int)tax1);

                    // HaloAsInt, LaloAsInt, OrderCount and the output location are read in the
                    // order WritePlusECR writes them.
                    plu.HaloAsInt = (int)pPluFile.ReadBytesAsNumber();

                    plu.LaloAsInt = (int)pPluFile.ReadBytesAsNumber();

                    plu.OrderCount = (int)pPluFile.ReadBytesAsNumber();

                    // The number is cast to the enum with no range check.
                    plu.BonOutputLocation1280 = (ECRConfigurationSwitches.BonOutputLocation1280)pPluFile.ReadBytesAsNumber();

                    // Two more bytes end each record and are skipped so the next iteration starts
                    // at the next record's ID.
                    pPluFile.NextByte(2);

                    // AddIfNotExists leaves out a PLU the list already holds, so a repeated entry
                    // in the file does not add a second item.
                    plus.AddIfNotExists(plu);

                }
                catch (Exception ex)
                {
                    // A failure in any record is logged and rethrown, so one bad record ends the
                    // whole read and no partial list is returned.
                    Log.Error(ex);
                    throw;
                }
            }

            return plus;
        }

        /// <summary>
        /// Rebuilds the PLU file from pConfig, writes it, and also returns the file object in a
        /// one-item list.
        /// </summary>
        private IEnumerable<ECRBinaryConfigurationFile> WritePlusECR(CashregisterPluConfiguration pConfig)
        {
            // Read plu file of the given data object
            ECRBinaryConfigurationFile pluFile = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.PLU, true);
            pluFile.SetBytePointerPosition(0);
            // The header count comes from pConfig.Plus.Count as two hexadecimal bytes at offset 0,
            // where ReadPlus reads it.
            pluFile.Add(pConfig.Plus.Count, 2, DataFormat.Hexadecimal);
            pluFile.SetBytePointerPosition(2);

            // Parse all plus
            try
            {
                // Sorts the caller's list in place by PluID, so records are written in ascending
                // ID order and pConfig.Plus stays sorted after the call; e.g. IDs 30, 5, 12 are
                // written as 5, 12, 30.
                pConfig.Plus.Sort((pX, pY) =>
                {
                    return pX.PluID.CompareTo(pY.PluID);
                });
                foreach (PluDTO plu in pConfig.Plus)
                {
                    // Write plu ID
                    pluFile.Add(plu.PluID, 8, DataFormat.NormalASCII);

                    // Write plu name
                    pluFile.Add(plu.Name, 18);

                    // The department ID uses Add's no-argument form, just as ReadPlus reads it
                    // with the no-argument ReadBytesAsNumber.
                    pluFile.Add(plu.DepartmentID);

                    // Write status bits (25)
                    byte statusBits = 0;
                    // These bit positions must match the ones ReadPlus tests: 0 is negative, 1 is
                    // open, 2 is preset, 3 is order receipt, 5 is long and 6 is short.
                    if (plu.PositiveNegative == ECRConfigurationSwitches.PositiveNegative.Negative)
                    {
                        statusBits = BinaryHelper.SetBit(statusBits, 0);
                    }
                    if (plu.OpenPreset == ECRConfigurationSwitches.OpenPreset.Open)
                    {
                        statusBits = BinaryHelper.SetBit(statusBits, 1);
                    }else if(plu.OpenPreset == ECRConfigurationSwitches.OpenPreset.Preset)
                    {
                        statusBits = BinaryHelper.SetBit(statusBits, 2);
                    }
                    if (plu.OrderRec == ECRConfigurationSwitches.OrderRec.Yes)
                    {
                        statusBits = BinaryHelper.SetBit(statusBits, 3);
                    }
                   
                    // Normal, or any other type not listed, leaves bits 5 and 6 clear, which
                    // ReadPlus turns back into Normal.
                    switch (plu.PluType)
                    {
                        case ECRConfigurationSwitches.PluType.LongInformation:
                            statusBits = BinaryHelper.SetBit(statusBits, 5);
                            break;
                        case ECRConfigurationSwitches.PluType.ShortAndLongInformation:
                            statusBits = BinaryHelper.SetBit(statusBits, 5);
                            statusBits = BinaryHelper.SetBit(statusBits, 6);
                            break;
                        case ECRConfigurationSwitches.PluType.ShortInformation:
                            statusBits = BinaryHelper.SetBit(statusBits, 6);
                            break;
                        default:
                            break;
                    }

                    // The status byte is written once all flags are set, taking the single byte
                    // ReadPlus steps over with NextByte(1).
                    pluFile.Add(statusBits);

                    // Write plu price
                    pluFile.Add(plu.Price, 4, DataFormat.CentAmount);

                    // Write plu price level 2
                    pluFile.Add(plu.Price2, 4, DataFormat.CentAmount);

                    // Subtract one from the standard taxrate to use the ECR indexing
                    // ID system. The standard taxes are stored as 0, 1, 2, 3 and 4,
                    // but currently DALNETEC assumes that 0 is indicates the lack of a tax.
                    int taxUsed = plu.StandardTaxrate.TaxID;
                    // e.g. TaxID 2 is written as 1 and ReadPlus adds one back to get 2, while
                    // TaxID 0 is written as 4, which ReadPlus turns back into 0.
                    if (taxUsed == 0)
                    {
                        taxUsed = 4;  // If the taxID = 0, this means no tax
                    }
                    else
                    {
                        taxUsed--;  // Convert from DALNETEC ID system to ECR indexing system
                    }
                    pluFile.Add(taxUsed, DataFormat.Decimal);

                    // Asume the same for the take out tax
                    // Subtract one from the standard taxrate to use the ECR indexing
                    // ID system
                    taxUsed = plu.TakeOutTaxrate.TaxID;
                    if (taxUsed == 0)
                    {
                        taxUsed = 4;  // If the taxID = 0, this means no tax
                    }
                    else
                    {
                        taxUsed--;  // Convert from DALNETEC ID system to ECR indexing system
                    }
                    pluFile.Add(taxUsed, DataFormat.Decimal);

                    // HaloAsInt, LaloAsInt and OrderCount follow in the order ReadPlus reads them.
                    pluFile.Add(plu.HaloAsInt, DataFormat.Decimal);
                    pluFile.Add(plu.LaloAsInt, DataFormat.Decimal);
                    pluFile.Add(plu.OrderCount, DataFormat.Decimal);
                    pluFile.Add(plu.OutputLocation1280AsInt, DataFormat.Decimal);
                    pluFile.Add(plu.OutputLocation1280AsInt, DataFormat.Decimal);
                    pluFile.Add(plu.TicketCount, DataFormat.Decimal);
                }
            }
            catch (Exception)
            {
                throw;
            }
            // WriteFile runs only after every record is added; an exception in the loop propagates
            // before this line, so WriteFile is not reached.
            pluFile.WriteFile();
            return new List<ECRBinaryConfigurationFile>
            {
                pluFile
            };
        }

        /// <summary>
        /// Bytes per key in the PLU-ID table read by GetPluKeys: two 8-byte IDs, level 1 then level
        /// 2.
        /// </summary>
        private const int SIZE_PLU_SYMBOLS = 16;
    }
}
