/*
 * Moves department, department-group and caption settings into fixed byte offsets of an ECR binary
 * configuration file and reads the captions back. It also holds the lookups the keyboard code
 * relies on: keys, functions, PLUs, departments, COM port codes, and key-number to hardware-number
 * and coordinate conversions. Each write method sets the byte pointer to a fixed offset and then
 * lays out fields with consecutive Add calls, so the order of the Add calls is the file layout.
 * Caption reading and writing share the mCaptionMapping list, whose order gives each caption type
 * its slot. The hub key conversions use the mKeyNumberToHardwareKeyMappingTable field.
 */
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.Functions;
using static MiriRex.Enum.ECRConfigurationSwitches;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using System;
using System.Collections.Generic;

namespace DALNETEC_ECRWrapper.Driver
{
    internal partial class ECR1810 : AECRWrapper
    {
        /// <summary>
        /// Writes the department configuration from the form <b>pDepartmentConfiguration</b> in <b>pFile</b>
        /// and
        /// returns the <b>pFile</b>
        /// </summary>
        /// <param name="pDepartmentConfiguration"></param>
        /// <param name="pFile"></param>
        /// <returns></returns>
        private ECRBinaryConfigurationFile WriteDepartments(CashregisterDepartmerntConfiguration pDepartmentConfiguration, ECRBinaryConfigurationFile pFile)
        {
            // The department count goes at offset 0, ahead of the records, so the reader knows how
            // many records follow.
            pFile.SetBytePointerPosition(0);
            pFile.Add(pDepartmentConfiguration.Departments.Count, DataFormat.NBytesForNBitInteger);
            // Department records start at offset 182, and every department is written at the same
            // fixed size. Within a record the fields go in this order: an 18-wide name, a flag
            // byte, the group ID, a 4-wide price, two tax IDs, then HaloAsInt and LaloAsInt.
            // Moving or resizing any Add shifts every later field and record.
            pFile.SetBytePointerPosition(182);

            for (int i = 0; i < pDepartmentConfiguration.Departments.Count; i++)
            {
                Department department = pDepartmentConfiguration.Departments[i];
                pFile.Add(department.Name, 18);

                // The flag byte starts at zero and gets one bit per option. For example, a
                // department that is Single and Hash but Positive gets bits 0 and 2 set and bit 1
                // left clear.
                byte desc = 0;

                if (department.NormalSingle == NormalSingle.Single)
                {
                    //NormalSingle is Single so the first bit needs to be set
                    desc = BinaryHelper.SetBit(desc, 0);
                }

                if (department.PositiveNegative == PositiveNegative.Negative)
                {
                    //IsNegative (PositiveNegative is Negative) so the second bit needs to be set
                    desc = BinaryHelper.SetBit(desc, 1);
                }

                if (department.Hash == YesNo.Yes)
                {
                    //Hash is YES so the third bit needs to be set
                    desc = BinaryHelper.SetBit(desc, 2);
                }

                //Write the byte back in the file.
                pFile.Add(desc);

                // Taxrate and TakeOutTaxrate must both be non-null, because their TaxID is read
                // directly.
                pFile.Add(department.DepartmentGroupID, DataFormat.MSB2BytesForInteger);
                // The price is written as a 4-wide ECR-compatible string, not as a binary integer
                // like the fields around it.
                pFile.Add(department.Price, 4, DataFormat.ECRCompatibleString);
                pFile.Add(department.Taxrate.TaxID, DataFormat.MSB2BytesForInteger);
                pFile.Add(department.TakeOutTaxrate.TaxID, DataFormat.MSB2BytesForInteger);
                pFile.Add(department.HaloAsInt, DataFormat.MSB2BytesForInteger);
                pFile.Add(department.LaloAsInt, DataFormat.MSB2BytesForInteger);
            }
            return pFile;
        }

        /// <summary>
        /// Writes the DepartmentGroups in <b>pDepartmentConfiguration</b> into <b>pFile</b>
        /// Returns the passed <b>pFile</b>
        /// </summary>
        /// <param name="pDepartmentConfiguration"></param>
        /// <param name="pFile"></param>
        /// <returns></returns>
        private static ECRBinaryConfigurationFile WriteDepartmentGroups(CashregisterDepartmerntConfiguration pDepartmentConfiguration, ECRBinaryConfigurationFile pFile)
        {
            // Group records start at offset 2 and no group count is written here. A null group
            // list leaves the file content untouched.
            pFile.SetBytePointerPosition(2);
            if (pDepartmentConfiguration.DepartmentGroups != null)
            {
                // Each group record is an 18-wide name, the output location, and then one skipped
                // byte.
                foreach (DepartmentGroup departmentGroup in pDepartmentConfiguration.DepartmentGroups)
                {
                    //Write the name.
                    pFile.Add(departmentGroup.Name, 18);
                    //Write the paperprinter
                    pFile.Add(departmentGroup.OutputLocation1280AsInt, DataFormat.MSB2BytesForInteger);
                    // This skipped byte is part of every group record. Removing it would shift
                    // every later group by one more byte for each group written before it.
                    pFile.NextByte();
                }
            }
            return pFile;
        }

        /// <summary>
        /// Marks only the first PLU whose ID matches as a clerk-report PLU, then stops. If no PLU
        /// matches, nothing changes, and duplicates after the first stay untouched.
        /// </summary>
        private void SetClerkReport(int pPLUID, IEnumerable<PluDTO> pPlus)
        {
            foreach (PluDTO lPlu in pPlus)
            {
                if (pPLUID == lPlu.PluID)
                {
                    lPlu.IsClerkReportPlu = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the internal function code of the first reserved key with this number that has a
        /// Function. If no such key exists, it returns 0, so 0 means both "not reserved" and
        /// "reserved without a function".
        /// </summary>
        private int GetInternalFunctionCodeOfFixedPositionByPosition(CashRegister pRegister, int pCurrentKeyNumber)
        {
            foreach (var key in GetKeyboardLayoutMetadata(pRegister).ReservedKeys)
            {
                if (key.KeyNumber == pCurrentKeyNumber && key.Function != null)
                {
                    return key.Function.InternalFunctionCode;
                }
            }
            return 0;
        }

        /// <summary>
        /// Unlike the method above, a reserved key counts here even when its Function is null.
        /// </summary>
        private bool IsFixedPositionKey(CashRegister pRegister, int pCurrentKeyNumber)
        {
            foreach (var key in GetKeyboardLayoutMetadata(pRegister).ReservedKeys)
            {
                if (key.KeyNumber == pCurrentKeyNumber)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Key number 0 can never match, so asking for 0 always throws. This variant throws when
        /// nothing is found, while the KeyMap overload below returns null.
        /// </summary>
        private KeyboardKey GetKeyBykeyNumber(IEnumerable<KeyboardKey> pKeys, int pKeyNumber)
        {
            foreach (var key in pKeys)
            {
                if (key.KeyNumber != 0 && key.KeyNumber == pKeyNumber)
                {
                    return key;
                }
            }
            throw new Exception("KeyNot found: " + pKeyNumber);
        }

        /// <summary>
        /// 48 is the department code; IsDepartmentKey compares against the same literal.
        /// </summary>
        private int GetDepartmentInternalFunctionCode()
        {
            return 48;
        }

        /// <summary>
        /// 49 is the PLU code; IsPlukey compares against the same literal.
        /// </summary>
        private int GetPluInternalFunctionCode()
        {
            return 49;
        }

        /// <summary>
        /// A match yields a new FunctionDTO copied from the list entry, so the caller cannot change
        /// the list through it. With no match, the passed object itself is renamed "Unknown
        /// Function" and returned, so the caller's instance is changed.
        /// </summary>
        private FunctionDTO GetFunctionByCode(FunctionDTO pFunction, IEnumerable<FunctionDTO> pFunctions)
        {
            foreach (FunctionDTO function in pFunctions)
            {
                if (function.InternalFunctionCode == pFunction.InternalFunctionCode)
                {
                    return new FunctionDTO(function);
                }
            }
            pFunction.FunctionName = "Unknown Function";
            return pFunction;
        }

        /// <summary>
        /// Returns the first PLU with the given ID, or null if there is none. Plus must be
        /// non-null.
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

        /// <summary>
        /// A null configuration or an ID that is not found both give null.
        /// </summary>
        private Department GetDepartmentByID(long pDepartmentID, CashregisterDepartmerntConfiguration pDepartmentConfig)
        {
            if (pDepartmentConfig != null)
            {
                foreach (var department in pDepartmentConfig.Departments)
                {
                    if (department.DepartmentID == pDepartmentID)
                    {
                        return department;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Copies assignments onto the keys of pKeyMap from the keys with the same number in the
        /// other two maps. Department keys take Department, and PLU keys take Plu, PluLevel2 and
        /// PluLevel3. The passed map is changed in place and returned.
        /// </summary>
        private KeyMap AddToDefinitions(KeyMap pKeyMap, KeyMap pPLUKeys, KeyMap pDepartmentKeys)
        {
            try
            {
                foreach (KeyboardKey key in pKeyMap)
                {
                    // IsDepartmentKey runs first for every key and may turn an external code into
                    // the internal one. IsPlukey, tested next, therefore sees the converted code.
                    if (IsDepartmentKey(key))
                    {
                        KeyboardKey lDepartmentKey;
                        try
                        {
                            // If the lookup throws, for example when foreach hits a null
                            // pDepartmentKeys, the key is skipped and left unchanged instead of
                            // the whole call failing.
                            lDepartmentKey = GetKeyByKeyNumber(pDepartmentKeys, key.KeyNumber);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        // A null result means no department key with this number exists, so the
                        // key keeps its current Department.
                        if (lDepartmentKey != null)
                        {
                            key.Department = lDepartmentKey.Department;
                        }
                    }
                    else if (IsPlukey(key))
                    {
                        KeyboardKey lKey;
                        try
                        {
                            // A failing PLU lookup skips this key in the same way as a failing
                            // department lookup.
                            lKey = GetKeyByKeyNumber(pPLUKeys, key.KeyNumber);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        if (lKey != null)
                        {
                            key.Plu = lKey.Plu;
                            key.PluLevel2 = lKey.PluLevel2;
                            key.PluLevel3 = lKey.PluLevel3;
                        }
                    }
                }
                return pKeyMap;
            }
            catch (Exception e)
            {
                // Any other failure, such as a key whose Function is null, is logged and rethrown
                // with its original stack.
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the first key whose number matches, or null when none does. Unlike
        /// GetKeyBykeyNumber, key number 0 can match here.
        /// </summary>
        private KeyboardKey GetKeyByKeyNumber(KeyMap pHaystack, int pNeedle)
        {
            foreach (KeyboardKey keyboardKey in pHaystack)
            {
                if (keyboardKey.KeyNumber == pNeedle)
                {
                    return keyboardKey;
                }
            }
            return null;
        }

        private bool IsPlukey(KeyboardKey pKey)
        {
            // 49 matches GetPluInternalFunctionCode. External codes are not converted here, so a
            // key still holding only an external code is recognised only after IsDepartmentKey has
            // converted it.
            return pKey.Function.InternalFunctionCode == 49;
        }

        private bool IsDepartmentKey(KeyboardKey pKey)
        {
            // This check has a side effect. When only the external code is set, the converted
            // internal code is written back into the key's Function. If no function matches,
            // ExternalToInternalFunctionCode returns the external code unchanged, and that value
            // becomes the internal code.
            if (pKey.Function.InternalFunctionCode == 0 && pKey.Function.ExternalFunctionCode != 0)
            {
                pKey.Function.InternalFunctionCode = ExternalToInternalFunctionCode(pKey.Function.ExternalFunctionCode);
            }
            return pKey.Function.InternalFunctionCode == 48;
        }

        private string PreparePassword(string pPass)
        {
            // The password is sized to 4 characters with "0" as the fill character before it is
            // stored.
            return ConvertHelper.StringToSize(pPass, 4, "0", true);
        }

        private int ComportToNumber(ComportDevice1810 pDevice)
        {
            // COM_1 to COM_6 map to 0, 1, 3, 4, 6 and 7, so 2 and 5 are never produced. Any other
            // enum value throws.
            switch (pDevice)
            {
                case ComportDevice1810.COM_1:
                    return 0;
                case ComportDevice1810.COM_2:
                    return 1;
                case ComportDevice1810.COM_3:
                    return 3;
                case ComportDevice1810.COM_4:
                    return 4;
                case ComportDevice1810.COM_5:
                    return 6;
                case ComportDevice1810.COM_6:
                    return 7;
                default:
                    throw new Exception("Unknown ComportSetting");
            }
        }

        private ComportDevice1810 NumberToComport(int pComport1Value)
        {
            // This is the exact inverse of ComportToNumber; for example, COM_5 becomes 6 and 6
            // becomes COM_5 again. The values 2 and 5, and anything above 7, throw.
            switch (pComport1Value)
            {
                case 0:
                    return ComportDevice1810.COM_1;
                case 1:
                    return ComportDevice1810.COM_2;
                case 3:
                    return ComportDevice1810.COM_3;
                case 4:
                    return ComportDevice1810.COM_4;
                case 6:
                    return ComportDevice1810.COM_5;
                case 7:
                    return ComportDevice1810.COM_6;
                default:
                    throw new Exception("Unknown ComportSetting");
            }
        }

        /// <summary>
        /// Returns the instance from GetFunctions itself, not a copy as GetFunctionByCode does, or
        /// null when no internal code matches.
        /// </summary>
        private FunctionDTO GetFunctionByInternalCode(int pInternalFunctionNuber)
        {
            foreach (FunctionDTO function in GetFunctions())
            {
                if (function.InternalFunctionCode == pInternalFunctionNuber)
                {
                    return function;
                }
            }
            return null;
        }

        private int HardwareKeyMappingNumberTokeyNumberFlat(int pHardwareKeyNumber)
        {
            // The row comes from the hardware number in blocks of 16, and the key number is the
            // hardware number minus (row − 2). For example, hardware 40 is in row 3 and gives key
            // 39, while hardware 5 is in row 1 and gives key 6.
            var lYCoord = HardwareKeyNumberToYCoord(pHardwareKeyNumber);
            return pHardwareKeyNumber - (lYCoord - 2);
        }

        private int HardwareKeyNumberToYCoord(int pHardwareKeyNumber)
        {
            // Rows go in steps of 16: 0–15 is row 1, 16–31 row 2, and so on up to 96–111 as row 7.
            // Every number of 112 or more, and every negative number, ends up in row 7 or row 1
            // accordingly.
            if (pHardwareKeyNumber < 16) return 1;
            if (pHardwareKeyNumber < 32) return 2;
            if (pHardwareKeyNumber < 48) return 3;
            if (pHardwareKeyNumber < 64) return 4;
            if (pHardwareKeyNumber < 80) return 5;
            if (pHardwareKeyNumber < 96) return 6;
            if (pHardwareKeyNumber < 112) return 7;
            return 8;
        }

        private int KeyNumberToHardwareKeyMappingNumberFlat(KeyboardKey pKey)
        {
            // This is the flat-layout mapping in the other direction, and it uses the key's own
            // CoordY. For example, key 39 with CoordY 3 gives 39 + 1 = 40, and key 6 with CoordY 1
            // gives 5.
            return pKey.KeyNumber + (pKey.CoordY - 2);
        }

        private int KeyNumberToHardwareKeyMappingNumberHub(KeyboardKey pKey)
        {
            // Hub layouts use a lookup table instead of arithmetic, and a key number missing from
            // the table throws.
            if (!mKeyNumberToHardwareKeyMappingTable.ContainsKey(pKey.KeyNumber))
            {
                throw new Exception("keynumber not found: " + pKey.KeyNumber);
            }
            return mKeyNumberToHardwareKeyMappingTable[pKey.KeyNumber];
        }

        private int KeyNumberToCoordXHub(int pKeyNumber)
        {
            // The dictionary is rebuilt on every call and covers key numbers 0 to 90. Add throws
            // on a duplicate key, so when editing, each key number must appear exactly once.
            var lKeyNumberToCoordX = new Dictionary<int, int>();

            lKeyNumberToCoordX.Add(0, 1);
            lKeyNumberToCoordX.Add(1, 2);
            lKeyNumberToCoordX.Add(2, 3);
            lKeyNumberToCoordX.Add(3, 4);
            lKeyNumberToCoordX.Add(4, 5);
            lKeyNumberToCoordX.Add(5, 6);
            lKeyNumberToCoordX.Add(6, 7);
            lKeyNumberToCoordX.Add(7, 8);
            lKeyNumberToCoordX.Add(8, 9);
            lKeyNumberToCoordX.Add(9, 10);
            lKeyNumberToCoordX.Add(10, 11);
            lKeyNumberToCoordX.Add(11, 12);
            lKeyNumberToCoordX.Add(12, 13);
            lKeyNumberToCoordX.Add(13, 14);
            lKeyNumberToCoordX.Add(14, 15);

            // Row 2 (keys 15–28) skips column 4; for example, key 18 is column 5, row 2.
            lKeyNumberToCoordX.Add(15, 1);
            lKeyNumberToCoordX.Add(16, 2);
            lKeyNumberToCoordX.Add(17, 3);
            lKeyNumberToCoordX.Add(18, 5);
            lKeyNumberToCoordX.Add(19, 6);
            lKeyNumberToCoordX.Add(20, 7);
            lKeyNumberToCoordX.Add(21, 8);
            lKeyNumberToCoordX.Add(22, 9);
            lKeyNumberToCoordX.Add(23, 10);
            lKeyNumberToCoordX.Add(24, 11);
            lKeyNumberToCoordX.Add(25, 12);
            lKeyNumberToCoordX.Add(26, 13);
            lKeyNumberToCoordX.Add(27, 14);
            lKeyNumberToCoordX.Add(28, 15);

            // Rows 3 and 4 (keys 29–52) use columns 1, 2 and 6 to 15. Rows 5 and 6 (keys 53–68)
            // use only columns 6 to 13.
            lKeyNumberToCoordX.Add(29, 1);
            lKeyNumberToCoordX.Add(30, 2);
            lKeyNumberToCoordX.Add(31, 6);
            lKeyNumberToCoordX.Add(32, 7);
            lKeyNumberToCoordX.Add(33, 8);
            lKeyNumberToCoordX.Add(34, 9);
            lKeyNumberToCoordX.Add(35, 10);
            lKeyNumberToCoordX.Add(36, 11);
            lKeyNumberToCoordX.Add(37, 12);
            lKeyNumberToCoordX.Add(38, 13);
            lKeyNumberToCoordX.Add(39, 14);
            lKeyNumberToCoordX.Add(40, 15);

            lKeyNumberToCoordX.Add(41, 1);
            lKeyNumberToCoordX.Add(42, 2);
            lKeyNumberToCoordX.Add(43, 6);
            lKeyNumberToCoordX.Add(44, 7);
            lKeyNumberToCoordX.Add(45, 8);
            lKeyNumberToCoordX.Add(46, 9);
            lKeyNumberToCoordX.Add(47, 10);
            lKeyNumberToCoordX.Add(48, 11);
            lKeyNumberToCoordX.Add(49, 12);
            lKeyNumberToCoordX.Add(50, 13);
            lKeyNumberToCoordX.Add(51, 14);
            lKeyNumberToCoordX.Add(52, 15);

            lKeyNumberToCoordX.Add(53, 6);
            lKeyNumberToCoordX.Add(54, 7);
            lKeyNumberToCoordX.Add(55, 8);
            lKeyNumberToCoordX.Add(56, 9);
            lKeyNumberToCoordX.Add(57, 10);
            lKeyNumberToCoordX.Add(58, 11);
            lKeyNumberToCoordX.Add(59, 12);
            lKeyNumberToCoordX.Add(60, 13);

            lKeyNumberToCoordX.Add(61, 6);
            lKeyNumberToCoordX.Add(62, 7);
            lKeyNumberToCoordX.Add(63, 8);
            lKeyNumberToCoordX.Add(64, 9);
            lKeyNumberToCoordX.Add(65, 10);
            lKeyNumberToCoordX.Add(66, 11);
            lKeyNumberToCoordX.Add(67, 12);
            lKeyNumberToCoordX.Add(68, 13);

            // Keys 69–90 fill the gaps on the left (columns 1–5) and the right (columns 14–15).
            // For example, key 75 is column 4, row 4, and key 90 is column 15, row 6.
            lKeyNumberToCoordX.Add(69, 1);
            lKeyNumberToCoordX.Add(70, 4);
            lKeyNumberToCoordX.Add(71, 5);
            lKeyNumberToCoordX.Add(72, 4);
            lKeyNumberToCoordX.Add(73, 3);
            lKeyNumberToCoordX.Add(74, 5);
            lKeyNumberToCoordX.Add(75, 4);
            lKeyNumberToCoordX.Add(76, 3);
            lKeyNumberToCoordX.Add(77, 5);
            lKeyNumberToCoordX.Add(78, 4);
            lKeyNumberToCoordX.Add(79, 3);
            lKeyNumberToCoordX.Add(80, 5);
            lKeyNumberToCoordX.Add(81, 4);
            lKeyNumberToCoordX.Add(82, 3);
            lKeyNumberToCoordX.Add(83, 2);
            lKeyNumberToCoordX.Add(84, 1);
            lKeyNumberToCoordX.Add(85, 2);
            lKeyNumberToCoordX.Add(86, 1);

            lKeyNumberToCoordX.Add(87, 14);
            lKeyNumberToCoordX.Add(88, 14);
            lKeyNumberToCoordX.Add(89, 15);
            lKeyNumberToCoordX.Add(90, 15);

            if (lKeyNumberToCoordX.ContainsKey(pKeyNumber))
            {
                return lKeyNumberToCoordX[pKeyNumber];
            }
            // Any number outside 0–90 throws.
            throw new Exception("Keynumber unknown: " + pKeyNumber);
        }

        private int KeyNumberToCoordYHub(int pKeyNumber)
        {
            // The rows are 0–14 in row 1, 15–28 in row 2, 29–40 in row 3, 41–52 in row 4, 53–60 in
            // row 5 and 61–68 in row 6. Keys 69–90 are placed individually, and each pairs with
            // the same number in the column table.
            var lKeyNumberToCoordY = new Dictionary<int, int>();
            lKeyNumberToCoordY.Add(0, 1);
            lKeyNumberToCoordY.Add(1, 1);
            lKeyNumberToCoordY.Add(2, 1);
            lKeyNumberToCoordY.Add(3, 1);
            lKeyNumberToCoordY.Add(4, 1);
            lKeyNumberToCoordY.Add(5, 1);
            lKeyNumberToCoordY.Add(6, 1);
            lKeyNumberToCoordY.Add(7, 1);
            lKeyNumberToCoordY.Add(8, 1);
            lKeyNumberToCoordY.Add(9, 1);
            lKeyNumberToCoordY.Add(10, 1);
            lKeyNumberToCoordY.Add(11, 1);
            lKeyNumberToCoordY.Add(12, 1);
            lKeyNumberToCoordY.Add(13, 1);
            lKeyNumberToCoordY.Add(14, 1);

            lKeyNumberToCoordY.Add(15, 2);
            lKeyNumberToCoordY.Add(16, 2);
            lKeyNumberToCoordY.Add(17, 2);
            lKeyNumberToCoordY.Add(18, 2);
            lKeyNumberToCoordY.Add(19, 2);
            lKeyNumberToCoordY.Add(20, 2);
            lKeyNumberToCoordY.Add(21, 2);
            lKeyNumberToCoordY.Add(22, 2);
            lKeyNumberToCoordY.Add(23, 2);
            lKeyNumberToCoordY.Add(24, 2);
            lKeyNumberToCoordY.Add(25, 2);
            lKeyNumberToCoordY.Add(26, 2);
            lKeyNumberToCoordY.Add(27, 2);
            lKeyNumberToCoordY.Add(28, 2);

            lKeyNumberToCoordY.Add(29, 3);
            lKeyNumberToCoordY.Add(30, 3);
            lKeyNumberToCoordY.Add(31, 3);
            lKeyNumberToCoordY.Add(32, 3);
            lKeyNumberToCoordY.Add(33, 3);
            lKeyNumberToCoordY.Add(34, 3);
            lKeyNumberToCoordY.Add(35, 3);
            lKeyNumberToCoordY.Add(36, 3);
            lKeyNumberToCoordY.Add(37, 3);
            lKeyNumberToCoordY.Add(38, 3);
            lKeyNumberToCoordY.Add(39, 3);
            lKeyNumberToCoordY.Add(40, 3);

            lKeyNumberToCoordY.Add(41, 4);
            lKeyNumberToCoordY.Add(42, 4);
            lKeyNumberToCoordY.Add(43, 4);
            lKeyNumberToCoordY.Add(44, 4);
            lKeyNumberToCoordY.Add(45, 4);
            lKeyNumberToCoordY.Add(46, 4);
            lKeyNumberToCoordY.Add(47, 4);
            lKeyNumberToCoordY.Add(48, 4);
            lKeyNumberToCoordY.Add(49, 4);
            lKeyNumberToCoordY.Add(50, 4);
            lKeyNumberToCoordY.Add(51, 4);
            lKeyNumberToCoordY.Add(52, 4);

            lKeyNumberToCoordY.Add(53, 5);
            lKeyNumberToCoordY.Add(54, 5);
            lKeyNumberToCoordY.Add(55, 5);
            lKeyNumberToCoordY.Add(56, 5);
            lKeyNumberToCoordY.Add(57, 5);
            lKeyNumberToCoordY.Add(58, 5);
            lKeyNumberToCoordY.Add(59, 5);
            lKeyNumberToCoordY.Add(60, 5);

            lKeyNumberToCoordY.Add(61, 6);
            lKeyNumberToCoordY.Add(62, 6);
            lKeyNumberToCoordY.Add(63, 6);
            lKeyNumberToCoordY.Add(64, 6);
            lKeyNumberToCoordY.Add(65, 6);
            lKeyNumberToCoordY.Add(66, 6);
            lKeyNumberToCoordY.Add(67, 6);
            lKeyNumberToCoordY.Add(68, 6);

            lKeyNumberToCoordY.Add(69, 1);
            lKeyNumberToCoordY.Add(70, 2);
            lKeyNumberToCoordY.Add(71, 3);
            lKeyNumberToCoordY.Add(72, 3);
            lKeyNumberToCoordY.Add(73, 3);
            lKeyNumberToCoordY.Add(74, 4);
            lKeyNumberToCoordY.Add(75, 4);
            lKeyNumberToCoordY.Add(76, 4);
            lKeyNumberToCoordY.Add(77, 5);
            lKeyNumberToCoordY.Add(78, 5);
            lKeyNumberToCoordY.Add(79, 5);
            lKeyNumberToCoordY.Add(80, 6);
            lKeyNumberToCoordY.Add(81, 6);
            lKeyNumberToCoordY.Add(82, 6);
            lKeyNumberToCoordY.Add(83, 5);
            lKeyNumberToCoordY.Add(84, 5);
            lKeyNumberToCoordY.Add(85, 6);
            lKeyNumberToCoordY.Add(86, 6);

            lKeyNumberToCoordY.Add(87, 5);
            lKeyNumberToCoordY.Add(88, 6);
            lKeyNumberToCoordY.Add(89, 5);
            lKeyNumberToCoordY.Add(90, 6);


            if (lKeyNumberToCoordY.ContainsKey(pKeyNumber))
            {
                return lKeyNumberToCoordY[pKeyNumber];
            }
            throw new Exception("keynumber not found: " + pKeyNumber);
        }

        private int ExternalToInternalFunctionCode(int pFunctionCode)
        {
            foreach (FunctionDTO function in GetFunctions())
            {
                if (function.ExternalFunctionCode == pFunctionCode)
                {
                    return function.InternalFunctionCode;
                }
            }
            // If no function has this external code, the code itself is returned as the internal
            // code.
            return pFunctionCode;
        }

        private int GetPositionByType(Caption pType, CaptionType pCaptionType)
        {
            // The position is the index of the first matching entry in mCaptionMapping. Big
            // captions come after the 213 small ones in that list, so 213 is subtracted for them.
            // For example, mapping index 215 of a Big caption gives position 2. A type missing
            // from the mapping throws.
            int lCounter = 0;
            foreach (Caption item in mCaptionMapping)
            {
                if (item == pType)
                {
                    int lResult = lCounter;
                    if (pCaptionType == CaptionType.Big)
                    {
                        lResult = lResult - 213;
                    }
                    return lResult;
                }
                lCounter++;
            }
            throw new Exception("Unknown CaptionType: " + pType.ToString());
        }

        private ECRBinaryConfigurationFile WriteTextConfiguration(TextConfigurationDTO pConfig, ECRBinaryConfigurationFile pFile)
        {
            // A null configuration or a null caption list leaves the file unchanged.
            if (pConfig == null) return pFile;
            if (pConfig.Captions == null) return pFile;
            foreach (ECRCaptionDTO caption in pConfig.Captions)
            {
                // A small caption occupies 12 bytes from 4889 + position × 12; for example,
                // position 3 lands at 4925. Any CaptionType other than Small is written as Big.
                if (caption.CaptionType == CaptionType.Small)
                {
                    var lCpt = GetPositionByType(caption.Type, CaptionType.Small);
                    var lPosition = 4889 + (lCpt * 12);
                    pFile.SetBytePointerPosition(lPosition);
                    pFile.Add(caption.Caption, 12);
                }
                else
                {
                    var lCpt = GetPositionByType(caption.Type, CaptionType.Big);
                    // A big caption occupies 24 bytes from 7445 + position × 24. 7445 is exactly
                    // 4889 + 213 × 12, so the big block follows directly after the 213 small
                    // slots; for example, position 2 lands at 7493.
                    var lPosition = 7445 + (lCpt * 24);
                    pFile.SetBytePointerPosition(lPosition);
                    pFile.Add(caption.Caption, 24);
                }
            }
            return pFile;
        }

        private Caption GetCaptionByOrderNumber(int pOrderNumber)
        {
            // Order numbers beyond the end of the mapping give unknowncaption instead of throwing.
            if (mCaptionMapping.Count >= pOrderNumber + 1)
            {
                return mCaptionMapping[pOrderNumber];
            }
            return Caption.unknowncaption;
        }

        private TextConfigurationDTO ReadTextConfiguration(ECRBinaryFile pSModefile)
        {
            List<ECRCaptionDTO> lCaptions = new List<ECRCaptionDTO>();

            //Readposition for smaller texts
            pSModefile.SetBytePointerPosition(4889);
            // The counter is not reset between the two loops. Small captions take mapping entries
            // 0–212 and big captions take 213–250, matching the 213 subtracted in
            // GetPositionByType.
            int iCaptionType = 0;
            for (int i = 0; i < 213; i++)
            {

                ECRCaptionDTO lCaption = new ECRCaptionDTO();
                lCaption.Caption = pSModefile.ReadByteAsCharacter(12, false, true);
                lCaption.CaptionType = CaptionType.Small;
                lCaption.Type = GetCaptionByOrderNumber(iCaptionType);
                lCaptions.Add(lCaption);
                iCaptionType++;
            }

            // There is no repositioning before this loop; the big block is read as 38 entries of
            // 24 bytes, and the write side places it at 7445.
            for (int i = 0; i < 38; i++)
            {
                ECRCaptionDTO lCaption = new ECRCaptionDTO();
                lCaption.Caption = pSModefile.ReadByteAsCharacter(24, false, true);
                lCaption.CaptionType = CaptionType.Big;
                lCaption.Type = GetCaptionByOrderNumber(iCaptionType);
                lCaptions.Add(lCaption);
                iCaptionType++;
            }

            TextConfigurationDTO lTextConfig = new TextConfigurationDTO()
            {
                Captions = lCaptions
            };

            return lTextConfig;
        }

        /// <summary>
        /// Pads the list in place with PluID 0 entries up to pMaxPlusInList and returns the same
        /// list. A list that is already that long or longer is returned untouched, not trimmed.
        /// </summary>
        private List<PluDTO> FillListWithEmptyElements(int pMaxPlusInList, List<PluDTO> pList)
        {
            if (pList.Count >= pMaxPlusInList)
            {
                return pList;
            }
            for (int i = pList.Count; i < pMaxPlusInList; i++)
            {
                pList.Add(new PluDTO()
                {
                    PluID = 0L
                });
            }
            return pList;
        }
        
        /// <summary>
        /// This overload pads pop-up function lists in place with empty entries up to pMaxLists.
        /// Longer lists are returned unchanged.
        /// </summary>
        private List<PopUpFunctionListDTO> FillPopUpPluListList(int pMaxLists, List<PopUpFunctionListDTO> pPopUpFunctionLists)
        {
            if (pPopUpFunctionLists.Count >= pMaxLists)
            {
                return pPopUpFunctionLists;
            }
            for (int i = pPopUpFunctionLists.Count; i < pMaxLists; i++)
            {
                pPopUpFunctionLists.Add(new PopUpFunctionListDTO());
            }
            return pPopUpFunctionLists;
        }

        /// <summary>
        /// This overload pads pop-up PLU lists in place with empty entries up to pMaxLists. Longer
        /// lists are returned unchanged.
        /// </summary>
        private List<PopUpPluListDTO> FillPopUpPluListList(int pMaxLists, List<PopUpPluListDTO> pList)
        {
            if (pList.Count >= pMaxLists)
            {
                return pList;
            }
            for (int i = pList.Count; i < pMaxLists; i++)
            {
                pList.Add(new PopUpPluListDTO());
            }
            return pList;
        }

        private List<FunctionDTO> FillListWithEmptyElements(int pMaxElementsInList, List<FunctionDTO> pFunctions)
        {
            // A null list is replaced by a new one. The caller must therefore use the return
            // value, because its own reference stays null.
            if (pFunctions == null)
            {
                pFunctions = new List<FunctionDTO>();
            }

            if (pFunctions.Count >= pMaxElementsInList)
            {
                return pFunctions;
            }

            // Padding entries carry InternalFunctionCode 0. For example, a list of 2 with a
            // maximum of 5 gets three such entries.
            while (pFunctions.Count < pMaxElementsInList)
            {
                pFunctions.Add(new FunctionDTO()
                {
                    InternalFunctionCode = 0
                });
            }
            return pFunctions;
        }
    }
}
