/*
 * Reads the register's keyboard-layout and clerk binary configuration files and turns them into
 * key, department, PLU and clerk objects, and packs clerk system settings back into a flag byte.
 * ReadKeyDefinitions builds the 77-key map of function codes. ReadDepartmentKeys and GetPluKeys
 * read separate assignment tables that identify keys by hardware key number. AddToDefinitions then
 * joins these tables to the map by matching X/Y coordinates. Two numbering schemes meet here:
 * sequential key numbers 1 to 77, laid out in columns of seven with X running from 11 down to 1,
 * and hardware key numbers, which are converted by ranges and a modulo. The readers mostly set the
 * file's byte pointer to a fixed offset before reading each section.
 */
using log4net;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Plu;
using PluDTO = MiriRex.DTO.Configuration.Plu.PluDTO;
using ClerkDTO = MiriRex.DTO.Configuration.Clerk.ClerkDTO;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.Enum;
using static MiriRex.Enum.ECRConfigurationSwitches;
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using System;
using System.Collections.Generic;

namespace DALNETEC_ECRWrapper.Driver
{
    internal partial class ECR1280 : AECRWrapper
    {
        /// <summary>
        /// Searches key numbers 1 to 77 for the first one whose computed coordinates match, so it
        /// is the inverse of KeyNumberToCoordX/Y; for example (11,7) gives 1 and (10,7) gives 8.
        /// Coordinates outside the 11 by 7 grid return 0, which is not a valid key number.
        /// </summary>
        private int CoordToDefinitionPosition(int pCoordX, int pCoordY)
        {
            for (int i = 1; i <= 77; ++i)
            {
                int x = KeyNumberToCoordX(i);
                int y = KeyNumberToCoordY(i);
                if (x == pCoordX && y == pCoordY)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Scans the function list and returns the internal code of the first entry whose external
        /// code matches. When nothing matches, the input is returned unchanged, so an unmapped
        /// external code is treated as already internal.
        /// </summary>
        private int ExternalToInternalFunctionCode(int pFunctionCode)
        {
            foreach (var function in GetFunctions())
            {
                if (function.ExternalFunctionCode == pFunctionCode)
                {
                    return function.InternalFunctionCode;
                }
            }
            return pFunctionCode;
        }

        /// <summary>
        /// A key counts as a PLU key only when its internal function code is 45. Unlike
        /// IsDepartmentKey, no external-to-internal mapping is attempted here.
        /// </summary>
        private bool IsPlukey(KeyboardKey pKey)
        {
            return pKey.Function.InternalFunctionCode == 45;
        }

        /// <summary>
        /// Has a side effect: when the internal code is still 0 but an external code is set, the
        /// internal code is filled in on the key's Function object before the test. The key is then
        /// treated as a department key only if the resulting internal code is 44.
        /// </summary>
        private bool IsDepartmentKey(KeyboardKey pKey)
        {
            if(pKey.Function.InternalFunctionCode == 0)
            {
                if(pKey.Function.ExternalFunctionCode != 0)
                {
                    pKey.Function.InternalFunctionCode = ExternalToInternalFunctionCode(pKey.Function.ExternalFunctionCode);
                }
            }
            return pKey.Function.InternalFunctionCode == 44;
        }

        /// <summary>
        /// Mutates the given key map in place and returns that same instance. The department test
        /// runs first for every key, so its lazy code mapping also happens before the PLU test. A
        /// department is copied only when the table entry at the same coordinates has a non-null
        /// Department. PLU keys take all three PLU levels exactly as they are on the matching table
        /// entry, including nulls. Keys with no table entry at their coordinates are left
        /// untouched.
        /// </summary>
        private KeyMap AddToDefinitions(KeyMap pDefinitions, List<KeyboardKey> pPLUKeys, List<KeyboardKey> pDepartmentKeys)
        {
            foreach (var k in pDefinitions)
            {
                if (IsDepartmentKey(k))
                {
                    var dept = GetKeyByCoords(pDepartmentKeys, k.CoordX, k.CoordY);
                    if (dept != null && dept.Department != null)
                    {
                        k.Department = dept.Department;
                    }
                }
                else if(IsPlukey(k))
                {
                    var plu = GetKeyByCoords(pPLUKeys, k.CoordX, k.CoordY);
                    if(plu != null)
                    {
                        k.Plu = plu.Plu;
                        k.PluLevel2 = plu.PluLevel2;
                        k.PluLevel3 = plu.PluLevel3;
                    }
                }
            }

            return pDefinitions;
        }

        /// <summary>
        /// Returns the first key at the given coordinates, or null when none matches. It is used
        /// for both the department table and the PLU table.
        /// </summary>
        private KeyboardKey GetKeyByCoords(IEnumerable<KeyboardKey> pPLUKeys, int pCoordX, int pCoordY)
        {
            foreach (var key in pPLUKeys)
            {
                if (key.CoordX == pCoordX && key.CoordY == pCoordY)
                {
                    return key;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads 64 department-key entries from two parallel arrays. Bytes 288 to 351 hold one
        /// unsigned hardware key number each, and the department number for entry i starts at byte
        /// 352 + i. For example, entry 0 reads its key at 288 and its department at 352. Each
        /// Department object carries only the ID read here.
        /// </summary>
        private List<KeyboardKey> ReadDepartmentKeys()
        {
            ECRBinaryFile dep = GetBinaryFile(ECRConfigurationFileType.KeyboardLayout);
            var keys = new List<KeyboardKey>();

            for (int i = 0; i < 64; ++i)
            {
                KeyboardKey key = new KeyboardKey();

                dep.SetBytePointerPosition(288 + i);
                int hardwarekeynumber = (int)dep.ReadBytesAsNumber(1, DataFormat.Unsigned);
                key.CoordX = HardwareKeyNumberToCoordX(hardwarekeynumber);
                key.CoordY = HardwareKeyNumberToCoordY(hardwarekeynumber);

                dep.SetBytePointerPosition(352 + i);
                long dept = dep.ReadBytesAsNumber();
                key.Department = new Department();
                key.Department.DepartmentID = dept;

                keys.Add(key);
            }

            return keys;
        }

        /// <summary>
        /// Works in two passes over the layout file. The first pass reads 62 one-byte hardware key
        /// numbers from bytes 416 to 477. The second pass reads, for each key in the same order, a
        /// 16-byte block at 480 + index * 16.
        /// </summary>
        private List<KeyboardKey> GetPluKeys()
        {
            var plukeys = new List<KeyboardKey>();
            ECRBinaryFile plu = GetBinaryFile(ECRConfigurationFileType.KeyboardLayout);

            int keyindex = 0;
            // keyindex and keynumber advance together, so entry n is read from byte 416 + n.
            for (int keynumber = 0; keynumber < 62; ++keynumber)
            {
                plu.SetBytePointerPosition(416 + keyindex);
                KeyboardKey key = new KeyboardKey();

                int hardwarekeynumber = (int)plu.ReadBytesAsNumber(1, DataFormat.Unsigned);
                key.CoordX = HardwareKeyNumberToCoordX(hardwarekeynumber);
                key.CoordY = HardwareKeyNumberToCoordY(hardwarekeynumber);
                plukeys.Add(key);

                ++keyindex;
            }

            int index = 0;
            foreach(var key in plukeys)
            {
                // Each key owns two 8-byte BCD PLU numbers. For example, index 2 reads from 512
                // and from 520.
                int pluposition = 480 + index * 16;
                plu.SetBytePointerPosition(pluposition);

                // j = 0 fills Plu and j = 1 fills PluLevel2. PluLevel3 is not read from this
                // table.
                for(int j = 0; j < 2; ++j)
                {
                    PluDTO p = new PluDTO();

                    int pluread = pluposition + j * 8;
                    plu.SetBytePointerPosition(pluread);
                    p.PluID = plu.ReadBytesAsNumber(8, DataFormat.BCD);

                    if(j == 0)
                    {
                        key.Plu = p;
                    }
                    else if(j == 1)
                    {
                        key.PluLevel2 = p;
                    }
                }
                ++index;
            }

            return plukeys;
        }

        /// <summary>
        /// Converts a hardware key number to an X column by range. Numbers 0 to 7 give 11 and 8 to
        /// 22 give 10. After that, each band of 16 steps X down by one: 23 to 38 gives 9, and so
        /// on. Anything above 150 gives 1. For example, 40 falls in 39 to 54 and gives 8.
        /// </summary>
        private int HardwareKeyNumberToCoordX(int pHardwareKeyNumber)
        {
            if(pHardwareKeyNumber <= 7)
            {
                return 11;
            }
            else if (pHardwareKeyNumber <= 22)
            {
                return 10;
            }
            else if (pHardwareKeyNumber <= 38)
            {
                return 9;
            }
            else if (pHardwareKeyNumber <= 54)
            {
                return 8;
            }
            else if (pHardwareKeyNumber <= 70)
            {
                return 7;
            }
            else if (pHardwareKeyNumber <= 86)
            {
                return 6;
            }
            else if (pHardwareKeyNumber <= 102)
            {
                return 5;
            }
            else if (pHardwareKeyNumber <= 118)
            {
                return 4;
            }
            else if (pHardwareKeyNumber <= 134)
            {
                return 3;
            }
            else if (pHardwareKeyNumber <= 150)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Takes the hardware key number modulo 16 and adds 1. Results 1 to 6 map to Y values 7 to
        /// 2, and every other result (7 to 16) maps to 1. For example, 17 gives 17 % 16 + 1 = 2, so
        /// Y is 6. By contrast, 40 gives 9, so Y is 1.
        /// </summary>
        private int HardwareKeyNumberToCoordY(int pHardwareKeyNumber)
        {
            int y = (pHardwareKeyNumber % 16) + 1;

            if (y == 1)
            {
                return 7;
            }
            else if (y == 2)
            {
                return 6;
            }
            else if (y == 3)
            {
                return 5;
            }
            else if (y == 4)
            {
                return 4;
            }
            else if (y == 5)
            {
                return 3;
            }
            else if (y == 6)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Throws a bare Exception when the layout file is unavailable, so callers get no partial
        /// map. Codes are read one unsigned byte at a time starting at byte 32.
        /// </summary>
        private KeyMap ReadKeyDefinitions()
        {
            ECRBinaryFile def = GetBinaryFile(ECRConfigurationFileType.KeyboardLayout);
            if(def == null)
            {
                throw new Exception();
            }
            def.SetBytePointerPosition(32);
            KeyMap definitions = new KeyMap();

            int index = 0;
            for (int i = 0; i < 77; ++i)
            {
                int internalcode = (int)def.ReadBytesAsNumber(1, DataFormat.Unsigned);
                KeyboardKey key = new KeyboardKey();
                // index is incremented before use, so coordinates are derived from 1-based key
                // numbers as KeyNumberToCoordX/Y require.
                ++index;
                key.Function = new FunctionDTO();

                key.Function = GetFunctionByInternalFunctionCode(internalcode);
                key.CoordX = KeyNumberToCoordX(index);
                key.CoordY = KeyNumberToCoordY(index);

                definitions.Add(key);
                // After every seventh key, 9 bytes are skipped, so each column of seven keys
                // occupies 16 bytes in the file. For example, key 8's code is read at 32 + 7 + 9 =
                // 48.
                if (index % 7 == 0)
                {
                    def.AddToBytePointer(9);
                }
            }

            return definitions;
        }

        /// <summary>
        /// Returns the matching entry from GetFunctions, or a new placeholder named "Unknown
        /// Function" that keeps the requested code. The placeholder is used when the list is null
        /// or has no match, so the result is never null.
        /// </summary>
        private FunctionDTO GetFunctionByInternalFunctionCode(int pInternalFunctionCode)
        {
            var functions = GetFunctions();
            if(functions != null)
            {
                foreach (var function in functions)
                {
                    if (function.InternalFunctionCode == pInternalFunctionCode)
                    {
                        return function;
                    }
                }
            }

            return new FunctionDTO
            {
                InternalFunctionCode = pInternalFunctionCode,
                FunctionName = "Unknown Function"
            };
        }

        /// <summary>
        /// Keys are grouped in sevens, with X counting down from 11. Keys 1 to 7 give 11, 8 to 14
        /// give 10, and 71 to 77 give 1. For example, 15 gives 11 - 14 / 7 = 9.
        /// </summary>
        private int KeyNumberToCoordX(int pKeyNumber)
        {
            int coordx = (pKeyNumber - 1) / 7;
            return 11 - coordx;
        }

        /// <summary>
        /// Returns (11 - X) * 9, so X = 11 gives 0 and X = 1 gives 90. Any value outside 1 to 11
        /// also falls back to 0.
        /// </summary>
        private int GetOffsetByCoordX(int pCoordX)
        {
            switch (pCoordX)
            {
                case 1:
                    {
                        return 90;
                    }
                case 2:
                    {
                        return 81;
                    }
                case 3:
                    {
                        return 72;
                    }
                case 4:
                    {
                        return 63;
                    }
                case 5:
                    {
                        return 54;
                    }
                case 6:
                    {
                        return 45;
                    }
                case 7:
                    {
                        return 36;
                    }
                case 8:
                    {
                        return 27;
                    }
                case 9:
                    {
                        return 18;
                    }
                case 10:
                    {
                        return 9;
                    }
                case 11:
                    {
                        return 0;
                    }
                default:
                    {
                        return 0;
                    }
            }
        }

        private int KeyNumberToCoordY(int pKeyNumber)
        {
            // Equivalent to 7 - (n - 1) % 7 for n in 1 to 77, with Y counting down within each
            // column. The dictionary is rebuilt on every call, and a key number outside 1 to 77
            // makes the indexer throw KeyNotFoundException.
            Dictionary<int, int> coordY = new Dictionary<int, int>{
                // 1st column  
                { 1, 7 }, 
                { 2, 6 }, 
                { 3, 5 }, 
                { 4, 4 }, 
                { 5, 3 }, 
                { 6, 2 }, 
                { 7, 1 },

                // 2nd column 
                { 8, 7 },
                { 9, 6 }, 
                { 10, 5 }, 
                { 11, 4 }, 
                { 12, 3 }, 
                { 13, 2 }, 
                { 14, 1 },

                // 3rd column
                { 15, 7 }, 
                { 16, 6 }, 
                { 17, 5 }, 
                { 18, 4 }, 
                { 19, 3 }, 
                { 20, 2 }, 
                { 21, 1 },

                // 4th column 
                { 22, 7 }, 
                { 23, 6 }, 
                { 24, 5 }, 
                { 25, 4 }, 
                { 26, 3 }, 
                { 27, 2 }, 
                { 28, 1 },

                // 5th column 
                { 29, 7 }, 
                { 30, 6 }, 
                { 31, 5 }, 
                { 32, 4 }, 
                { 33, 3 }, 
                { 34, 2 }, 
                { 35, 1 },

                // 6th column 
                { 36, 7 }, 
                { 37, 6 }, 
                { 38, 5 }, 
                { 39, 4 }, 
                { 40, 3 }, 
                { 41, 2 }, 
                { 42, 1 },

                // 7th column 
                { 43, 7 }, 
                { 44, 6 }, 
                { 45, 5 }, 
                { 46, 4 }, 
                { 47, 3 }, 
                { 48, 2 }, 
                { 49, 1 },

                // 8th column 
                { 50, 7 }, 
                { 51, 6 }, 
                { 52, 5 }, 
                { 53, 4 }, 
                { 54, 3 }, 
                { 55, 2 }, 
                { 56, 1 },

                // 9th column 
                { 57, 7 }, 
                { 58, 6 }, 
                { 59, 5 }, 
                { 60, 4 }, 
                { 61, 3 },
                { 62, 2 },
                { 63, 1 },

                // 10th column
                { 64, 7 },
                { 65, 6 },
                { 66, 5 },
                { 67, 4 },
                { 68, 3 },
                { 69, 2 },
                { 70, 1 },

                // 11th column
                { 71, 7 },
                { 72, 6 },
                { 73, 5 },
                { 74, 4 },
                { 75, 3 },
                { 76, 2 },
                { 77, 1 }

            };
            return coordY[pKeyNumber];
        }

        /// <summary>
        /// Packs the settings into one byte in the same bit layout that ParseClerkSystemSettings
        /// reads. Bit 0 is activity. Bits 1 and 2 encode the change setting: Undo sets 1, OverWrite
        /// sets 2, OverWriteUndo sets both, and any other value sets neither. Bit 3 is login per
        /// transaction and bit 4 is auto sign-off. For example, Active with OverWrite and
        /// AutoSignOff sets bits 0, 2 and 4.
        /// </summary>
        private Byte ClerkSystemConfigurationToByte(ClerkSystemConfiguration pClerkSystemSettings)
        {
            Byte b = 0;

            if (pClerkSystemSettings.ClerkSystemActivity == ActiveInactive.Active)
            {
                b = BinaryHelper.SetBit(b, 0);
            }
            if (pClerkSystemSettings.ClerkChangeSetting == ClerkChangeSetting.Undo)
            {
                b = BinaryHelper.SetBit(b, 1);
            }
            else if (pClerkSystemSettings.ClerkChangeSetting == ClerkChangeSetting.OverWrite)
            {
                b = BinaryHelper.SetBit(b, 2);
            }
            else if (pClerkSystemSettings.ClerkChangeSetting == ClerkChangeSetting.OverWriteUndo)
            {
                b = BinaryHelper.SetBit(b, 1);
                b = BinaryHelper.SetBit(b, 2);
            }
            if (pClerkSystemSettings.LoginEachTransaction == YesNo.Yes)
            {
                b = BinaryHelper.SetBit(b, 3);
            }
            if (pClerkSystemSettings.AutoSignOff == YesNo.Yes)
            {
                b = BinaryHelper.SetBit(b, 4);
            }

            return b;
        }

        /// <summary>
        /// Reads five flag bits of the clerk file's byte at offset 2, mirroring
        /// ClerkSystemConfigurationToByte.
        /// </summary>
        private ClerkSystemConfiguration ParseClerkSystemSettings()
        {
            ECRBinaryConfigurationFile cfg = GetBinaryFile(ECRConfigurationFileType.Clerk);
            cfg.SetBytePointerPosition(2);

            bool isClerkActive = cfg.ReadBit(0);

            bool clerkChangeSettingUndo = cfg.ReadBit(1);
            bool clerkChangeSettingOverwrite = cfg.ReadBit(2);

            bool loginEachTransaction = cfg.ReadBit(3);
            bool autoSignOff = cfg.ReadBit(4);

            ClerkSystemConfiguration clerkSystemSettings = new ClerkSystemConfiguration();
            clerkSystemSettings.ClerkSystemActivity = isClerkActive ? ActiveInactive.Active : ActiveInactive.Inactive;
            clerkSystemSettings.AutoSignOff = autoSignOff ? YesNo.Yes : YesNo.No;
            clerkSystemSettings.LoginEachTransaction = loginEachTransaction ? YesNo.Yes : YesNo.No;

            // The combined case must be tested first. Both bits set means OverWriteUndo, and
            // neither bit set means Overwrite_Undo_Off.
            if (clerkChangeSettingUndo && clerkChangeSettingOverwrite)
            {
                clerkSystemSettings.ClerkChangeSetting = ClerkChangeSetting.OverWriteUndo;
            }
            else if (clerkChangeSettingUndo)
            {
                clerkSystemSettings.ClerkChangeSetting = ClerkChangeSetting.Undo;
            }
            else if (clerkChangeSettingOverwrite)
            {
                clerkSystemSettings.ClerkChangeSetting = ClerkChangeSetting.OverWrite;
            }
            else
            {
                clerkSystemSettings.ClerkChangeSetting = ClerkChangeSetting.Overwrite_Undo_Off;
            }

            return clerkSystemSettings;
        }

        private List<ClerkDTO> ParseClerks()
        {
            ECRBinaryConfigurationFile clerk = GetBinaryFile(ECRConfigurationFileType.Clerk);
            // The clerk count is read before any positioning, so it comes from wherever the file's
            // pointer currently stands. Records are then read sequentially from byte 4.
            int numberOfClerks = (int)clerk.ReadBytesAsNumber(1, DataFormat.Unsigned);

            clerk.SetBytePointerPosition(4);

            List<ClerkDTO> clerks = new List<ClerkDTO>();
            for (int i = 0; i < numberOfClerks; ++i)
            {
                // Each record holds an 18-character name, a type number, a 2-byte BCD PIN and a
                // run of eleven permission bits.
                String name = clerk.ReadByteAsCharacter(18);
                int type = (int)clerk.ReadBytesAsNumber();
                clerk.NextByte();
                int pin = (int)clerk.ReadBytesAsNumber(2, DataFormat.BCD);

                // The eleven permission flags are consumed in this fixed order by successive
                // ReadBit calls. Reordering these lines would attach each bit to the wrong
                // permission.
                bool conditionclear = clerk.ReadBit();
                bool p1 = clerk.ReadBit();
                bool p2 = clerk.ReadBit();
                bool pc1 = clerk.ReadBit();
                bool pc2 = clerk.ReadBit();
                bool ret = clerk.ReadBit();
                bool vd = clerk.ReadBit();
                bool av = clerk.ReadBit();
                bool ng = clerk.ReadBit();
                bool nt = clerk.ReadBit();
                bool po = clerk.ReadBit();
                clerk.NextByte();

                ClerkDTO c = new ClerkDTO();
                // The name is trimmed because it is stored as a fixed 18-character field.
                c.Name = name.Trim();
                // The PIN passes through int, so leading zeros from the BCD field are lost.
                // StringToSize then sizes the text to four characters.
                c.Pin = pin.ToString();
                c.Pin = ConvertHelper.StringToSize(c.Pin, 4);
                // The raw type number is cast straight to ClerkType2 without validation.
                c.ClerkType2 = (ClerkType2)type;
                c.ConditionClear = conditionclear ? OkNotOk.OK : OkNotOk.NotOK;
                c.PlusMinusOne = p1 ? OkNotOk.OK : OkNotOk.NotOK;
                c.PlusMinusTwo = p2 ? OkNotOk.OK : OkNotOk.NotOK;
                c.PercentOne = pc1 ? OkNotOk.OK : OkNotOk.NotOK;
                c.PercentTwo = pc2 ? OkNotOk.OK : OkNotOk.NotOK;
                c.Return = ret ? OkNotOk.OK : OkNotOk.NotOK;
                c.Void = vd ? OkNotOk.OK : OkNotOk.NotOK;
                c.AllVoid = av ? OkNotOk.OK : OkNotOk.NotOK;
                c.NegativeEntry = ng ? OkNotOk.OK : OkNotOk.NotOK;
                c.NegativeTotal = nt ? OkNotOk.OK : OkNotOk.NotOK;
                c.Po = po ? OkNotOk.OK : OkNotOk.NotOK;
                // Clerk IDs are 1-based record positions, not values read from the file.
                c.ClerkID = i+1;

                clerks.Add(c);
            }
            return clerks;

        }

        /// <summary>
        /// Compares by PluID only and returns true on the first match. An empty sequence gives
        /// false.
        /// </summary>
        private static bool PluNumberAlreadyExists(IEnumerable<PluDTO> pPLUS, PluDTO pCurrentPlu)
        {
            foreach (PluDTO plu in pPLUS)
            {
                if (plu.PluID == pCurrentPlu.PluID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first PLU in the configuration with the given ID, or null if none has it.
        /// </summary>
        private PluDTO GetPluByID(long pPluID, CashregisterPluConfiguration pPluConfig)
        {
            foreach (PluDTO plu in pPluConfig.Plus)
            {
                if (plu.PluID == pPluID)
                {
                    return plu;
                }
            }
            return null;
        }
    }
}
